using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Ships.Tests
{
	public class CombatTests
	{
		// The hangar's ship, kept in the save; Continue → Skirmish takes the game to the hangar in that mode, and the
		// combat scene is loaded from there.
		static readonly string[] ToCombat = { "click Continue", "click Схватка", "wait 2", "load Combat", "wait 3" };

		// The wave stands in four columns (x = -6, -2, 2, 6); the ship starts at x = 0. Space starts the paused battle,
		// J fires the first gun, A and D move.
		static readonly string[] SweepTheWave =
		{
			"press Space", "hold J", "hold A", "wait 1", "release A", "wait 3",
			"hold D", "wait 0.65", "release D", "wait 3",
			"hold D", "wait 0.65", "release D", "wait 3",
			"hold D", "wait 0.65", "release D", "wait 3", "release J",
		};

		/// <summary>The hangar's result: the ship fitted with the Crusader fighter and the Condemnation gun.</summary>
		static void FitShip(PlayerRun player, GunNames secondGun = GunNames.Null, ShieldNames shield = ShieldNames.Null, SpellNames spell = SpellNames.Null, TacticNames tactic = TacticNames.Null)
		{
			SaveManager saves = player.Saves();
			ShipData ship = saves.Load<ShipData>(player.SavePath, SaveManager.SKIRMISH_SHIP_TAG);
			ship.fighter = FighterNames.Crusader;
			ship.firstGun = GunNames.Condemnation;
			ship.secondGun = secondGun;
			ship.shield = shield;
			ship.spell = spell;
			ship.tactic = tactic;
			saves.Save(ship, player.SavePath, SaveManager.SKIRMISH_SHIP_TAG);
			// The hangar the Continue passes through keeps this ship and the saved wave, the first, rolling nothing new.
			AdditionalData combat = saves.Load<AdditionalData>(player.SavePath, SaveManager.SKIRMISH_PROGRESS_TAG);
			combat.shouldGenerateNew = false;
			saves.Save(combat, player.SavePath, SaveManager.SKIRMISH_PROGRESS_TAG);
		}

		static AdditionalData SavedSkirmish(PlayerRun player)
		{
			return player.Saves().Load<AdditionalData>(player.SavePath, SaveManager.SKIRMISH_PROGRESS_TAG);
		}

		static string[] Commands(params string[][] parts)
		{
			return parts.SelectMany(p => p).ToArray();
		}

		[Fact]
		public void ClearingTheWaveByTypedPlayWinsAndCountsTheWinAndTheDialogGoesToTheHangar()
		{
			using (PlayerRun player = new PlayerRun())
			{
				FitShip(player);
				string output = player.Run(Commands(ToCombat, new[] { "screen" }, SweepTheWave, new[] { "wait 4", "screen",
					"click Canvas/HorizontalModal/Buttons/ModalButton(Clone)", "wait 3", "screen" }));
				string start = output.Substring(output.IndexOf("--- screen (Combat)"));
				Assert.Equal(4, start.Substring(0, start.IndexOf("\n---")).Split('\n').Count(l => l.StartsWith("sprite   EnemyFormation/")));
				Assert.Contains("Add fighter: Crusader", output);
				Assert.Contains("Add first gun: Condemnation", output);
				string end = output.Substring(output.IndexOf("--- screen", output.IndexOf("--- screen (Combat)") + 1));
				Assert.DoesNotContain("sprite   EnemyFormation/", end);
				Assert.Contains("text     Canvas/HorizontalModal/Caption \"Победа\"", end);
				Assert.Contains("ModalButton(Clone) \"В ангар\"", end);
				// The emptied formation sends the win once: the button's wait ends and the hangar loads.
				Assert.Contains("--- screen (Constructor)", output.Substring(output.LastIndexOf("--- screen")));
				Assert.Equal(1, SavedSkirmish(player).winCount);
			}
		}

		[Fact]
		public void TheHangarsTestWaveButtonStartsTheCombatOnThatWave()
		{
			using (PlayerRun player = new PlayerRun())
			{
				FitShip(player);
				// The hangar has a button per wave of WaveSettings; Escort (not the saved wave, Patrol) has Strength and Knave.
				string output = player.Run("click Continue", "click Схватка", "wait 2", "screen", "click Escort", "wait 3", "screen",
					"press Space", "hold LeftShift", "hold W", "press L", "release W", "release LeftShift", "wait 4", "screen");
				Assert.Contains("TestWaves/WaveButton(Clone) \"Escort\"", output);
				string combat = output.Substring(output.IndexOf("--- screen (Combat)"));
				Assert.Contains("sprite   EnemyFormation/Knave(Clone)", combat);
				Assert.Contains("sprite   EnemyFormation/Strength(Clone)", combat);
				// A loss in an enemy test is not counted as the skirmish's (a skirmish battle counts it).
				Assert.Contains("Caption \"Поражение\"", PlayerRun.LastScreen(output));
				Assert.Equal(0, SavedSkirmish(player).loseCount);
			}
		}

		[Fact]
		public void HoveringAnEnemyShowsItsPopup()
		{
			using (PlayerRun player = new PlayerRun())
			{
				FitShip(player);
				// The enemy's own label shows after the publisher's delay; the pointer on the enemy shows the popup, in Russian.
				string output = player.Run(Commands(ToCombat, new[] { "screen", "hover EnemyFormation/Knave(Clone)/Description", "wait 1", "screen",
					"hover EnemyFormation/Knave(Clone)", "wait 0.5", "screen" }));
				string[] screens = output.Split(new[] { "--- screen (Combat)" }, StringSplitOptions.None);
				Assert.DoesNotContain("/Description/Label/Name", screens[1]);
				Assert.Contains("Knave(Clone)/Description/Label/Name \"Паж\"", screens[2]);
				Assert.Contains("Canvas/PopupDescription/name/textUI \"Паж\"", screens[3]);
				Assert.Contains("Canvas/PopupDescription/description/textUI \"Оставляет Силу\"", screens[3]);
				Assert.Matches("Canvas/PopupDescription/color/textUI \"[А-Яа-яё]+: на него", screens[3]);
				Assert.Matches("Canvas/PopupDescription/info/textUI \"Здоровье: \\d+\\\\nУрон: [\\d.]+\"", screens[3]);
			}
		}

		[Fact]
		public void RemorseExplodesTheWaveAfterItsHitsAndTheBattleIsWonOnce()
		{
			using (PlayerRun player = new PlayerRun())
			{
				string[] screens = PlayerRun.Screens(player.Run("click NewGame", "click Схватка", "click Приключение", "wait 2",
					"drag Shields/CellRemorse/Remorse ShieldSlot", "click Constructor/Canvas/StartCombat", "wait 3", "press Space", "wait 25", "screen",
					"click Canvas/HorizontalModal/Buttons/ModalButton(Clone)", "wait 3", "screen"));
				Assert.Contains("text     Canvas/HUD/Buffs/RemorseCounter/Count \"5\"", screens[0]);
				Assert.Contains("text     Canvas/HorizontalModal/Caption \"Победа\"", screens[0]);
				// One dialog: its button leads to the hangar at once, which counts one win.
				Assert.StartsWith(" (Constructor)", screens[1]);
				Assert.Contains("text     Constructor/Canvas/WinLose/Wins \"1\"", screens[1]);
			}
		}

		[Fact]
		public void AnEnemyReachingTheBottomBorderLosesOnceAndTheRestartReloadsTheBattle()
		{
			using (PlayerRun player = new PlayerRun())
			{
				FitShip(player);
				string[] screens = PlayerRun.Screens(player.Run(Commands(ToCombat, new[] { "press Space", "wait 27", "screen", "click Заново", "wait 4", "screen" })));
				Assert.Contains("text     Canvas/HorizontalModal/Caption \"Поражение\"", screens[0]);
				Assert.Contains("ModalButton(Clone) \"В ангар\"", screens[0]);
				Assert.Contains("ModalButton(Clone) \"Заново\"", screens[0]);
				// The enemies that reach the border after the first send no loss of their own: one is counted, and the
				// restart, which no second loss stops, reloads the battle.
				Assert.Equal(1, SavedSkirmish(player).loseCount);
				Assert.StartsWith(" (Combat)", screens[1]);
				Assert.DoesNotContain("HorizontalModal", screens[1]);
				Assert.Contains("PauseCanvas/Hint", screens[1]);
			}
		}

		[Fact]
		public void TheRosaryOrbsCircleTheShipPastTheBottomBorder()
		{
			using (PlayerRun player = new PlayerRun())
			{
				FitShip(player, shield: ShieldNames.Rosary);
				// The ring turns a quarter a second: in 5 s each orb has passed under the ship, by the bottom border, and over it,
				// through the gun's shots.
				string screen = PlayerRun.LastScreen(player.Run(Commands(ToCombat, new[] { "press Space", "hold J", "wait 5", "screen" })));
				Assert.Equal(4, screen.Split('\n').Count(l => l.StartsWith("sprite   Starfield/PlayerShip(Clone)/Rosary/RosaryBead(Clone)")));
			}
		}
	
		[Fact]
		public void TheWinKeysOpenTheResultDialogWhoseButtonGoesToTheHangar()
		{
			using (PlayerRun player = new PlayerRun())
			{
				FitShip(player);
				string output = player.Run(Commands(ToCombat, new[] { "press Space", "hold LeftShift", "hold W", "press N", "release W", "release LeftShift", "wait 4", "screen",
					"click Canvas/HorizontalModal/Buttons/ModalButton(Clone)", "wait 3", "screen" }));
				string dialog = output.Substring(output.IndexOf("--- screen (Combat)"));
				Assert.Contains("Caption \"Победа\"", dialog);
				Assert.Contains("--- screen (Constructor)", output);
				Assert.Equal(1, SavedSkirmish(player).winCount);
			}
		}

		[Fact]
		public void TheLoseKeysOpenTheResultDialogWhoseRestartReloadsTheBattle()
		{
			using (PlayerRun player = new PlayerRun())
			{
				FitShip(player);
				string output = player.Run(Commands(ToCombat, new[] { "press Space", "hold LeftShift", "hold W", "press L", "release W", "release LeftShift", "wait 4", "screen",
					"click Заново", "wait 4", "screen" }));
				string[] screens = output.Split(new[] { "--- screen" }, StringSplitOptions.None);
				Assert.Contains("Caption \"Поражение\"", screens[1]);
				Assert.StartsWith(" (Combat)", screens[2]);
				Assert.DoesNotContain("HorizontalModal", screens[2]);
				Assert.Contains("PauseCanvas/Hint", screens[2]);
				Assert.Equal(2, output.Split(new[] { "Add fighter: Crusader" }, StringSplitOptions.None).Length - 1);
			}
		}

		[Fact]
		public void SpaceTogglesThePauseAndLeftControlTheSpeed()
		{
			using (PlayerRun player = new PlayerRun())
			{
				FitShip(player);
				string[] screens = player.Run(Commands(ToCombat, new[] { "screen", "press Space", "screen", "press LeftControl", "screen",
					"press LeftControl", "screen", "press Space", "screen" })).Split(new[] { "--- screen" }, StringSplitOptions.None);
				// The battle starts paused, with the hint; Space starts it.
				Assert.Contains("PauseCanvas/Hint", screens[1]);
				Assert.DoesNotContain("PauseCanvas", screens[2]);
				Assert.Contains("HUD/Speed TripleSpeed", screens[3]);
				Assert.Contains("HUD/Speed NormalSpeed", screens[4]);
				Assert.Contains("PauseCanvas/PauseText \"Пауза\"", screens[5]);
			}
		}

		[Fact]
		public void EscapeOpensThePauseMenuWhoseHangarButtonCountsALoss()
		{
			using (PlayerRun player = new PlayerRun())
			{
				FitShip(player);
				string[] screens = player.Run(Commands(ToCombat, new[] { "press Space", "wait 1", "press Escape", "wait 0.1", "screen",
					"click Resume", "wait 0.1", "screen", "press Escape", "wait 0.1", "click Hangar", "wait 3", "screen" })).Split(new[] { "--- screen" }, StringSplitOptions.None);
				Assert.Contains("EscMenuScreen/Buttons/Resume \"Продолжить бой\"", screens[1]);
				Assert.Contains("EscMenuScreen/Buttons/Hangar \"В ангар\"", screens[1]);
				Assert.Contains("PauseCanvas/PauseText \"Пауза\"", screens[1]);
				Assert.DoesNotContain("EscMenuScreen", screens[2]);
				Assert.StartsWith(" (Constructor)", screens[3]);
				Assert.Equal(1, SavedSkirmish(player).loseCount);
			}
		}

		[Fact]
		public void WarpNineBattlesFollowEachOtherThroughNextThenTheMainMenu()
		{
			using (PlayerRun player = new PlayerRun())
			{
				string[] winAndGoOn = { "press Space", "hold LeftShift", "hold W", "press N", "release W", "release LeftShift", "wait 4", "screen",
					"click Canvas/HorizontalModal/Buttons/ModalButton(Clone)", "wait 4" };
				string output = player.Run(Commands(new[] { "click NewGame", "click \"Warp Nine\"", "click История", "wait 4" }, winAndGoOn, winAndGoOn, winAndGoOn, new[] { "screen" }));
				string[] screens = output.Split(new[] { "--- screen" }, StringSplitOptions.None);
				Assert.Equal(3, output.Split(new[] { "LoadWarpBattleCommand: Execute" }, StringSplitOptions.None).Length - 1);
				Assert.Contains("ModalButton(Clone) \"Дальше\"", screens[1]);
				Assert.Contains("ModalButton(Clone) \"Дальше\"", screens[2]);
				// The two wins that go on complete WARP_DIPLOMA_ACH, and its popup shows.
				Assert.Contains("text     Canvas/AchievementDescription/Panel/Header \"Варп-диплом\"", screens[2]);
				Assert.Contains("ModalButton(Clone) \"Главное меню\"", screens[3]);
				Assert.StartsWith(" (MainMenu)", screens[4]);
			}
		}

		/// <summary>Warp Nine fits items drawn from the whole of each list, and the hangar offers them all. The hangar keeps
		/// one second item: ten ships, each with one of every kind and one second item, hold every item between them, and
		/// each is built, fights, fires both guns and casts both spells.</summary>
		[Theory]
		[InlineData(0)]
		[InlineData(1)]
		[InlineData(2)]
		[InlineData(3)]
		[InlineData(4)]
		[InlineData(5)]
		[InlineData(6)]
		[InlineData(7)]
		[InlineData(8)]
		[InlineData(9)]
		public void EveryItemIsBuiltIntoTheShipAndFights(int loadout)
		{
			T Pick<T>(int index) where T : struct, Enum
			{
				T[] items = Enum.GetValues(typeof(T)).Cast<T>().Where(item => Convert.ToInt32(item) != 0).ToArray();
				return items[index % items.Length];
			}
			using (PlayerRun player = new PlayerRun())
			{
				// Ten of each kind are first items; the last two guns, spells and tactics come in as second items.
				int second = 10 + loadout % 2;
				FitShip(player, loadout < 2 ? Pick<GunNames>(second) : GunNames.Null, Pick<ShieldNames>(loadout), Pick<SpellNames>(loadout), Pick<TacticNames>(loadout));
				SaveManager saves = player.Saves();
				ShipData ship = saves.Load<ShipData>(player.SavePath, SaveManager.SKIRMISH_SHIP_TAG);
				ship.fighter = Pick<FighterNames>(loadout);
				ship.firstGun = Pick<GunNames>(loadout);
				ship.secondSpell = loadout / 2 == 1 ? Pick<SpellNames>(second) : SpellNames.Null;
				ship.secondTactic = loadout / 2 == 2 ? Pick<TacticNames>(second) : TacticNames.Null;
				ship.secondShield = loadout >= 6 ? Pick<ShieldNames>(loadout + 1) : ShieldNames.Null;
				saves.Save(ship, player.SavePath, SaveManager.SKIRMISH_SHIP_TAG);
				string output = player.Run(Commands(ToCombat, new[] { "press Space", "hold J", "press E", "press Q", "wait 1", "press F", "wait 1", "release J", "wait 2", "screen" }));
				Assert.Contains("Add fighter: " + ship.fighter, output);
				Assert.Contains("Add first gun: " + ship.firstGun + "\n", output);
				Assert.Contains("Add second gun: " + ship.secondGun + "\n", output);
				Assert.Contains("Add second spell: " + ship.secondSpell + "\n", output);
				Assert.Contains("Add second tactic: " + ship.secondTactic + "\n", output);
				Assert.Contains("Add second shield: " + ship.secondShield + "\n", output);
				Assert.Contains("--- screen (Combat)", output);
				Assert.DoesNotContain("Exception", output);
				Assert.DoesNotContain("Error:", output);
			}
		}

		[Fact]
		public void FSwitchesTheActiveGunAndTheFireKeyThenFiresTheSecond()
		{
			using (PlayerRun player = new PlayerRun())
			{
				FitShip(player, GunNames.Parable);
				string output = player.Run(Commands(ToCombat, new[] { "press Space", "screen", "press F", "hold J", "wait 0.1", "release J", "screen" }));
				string[] screens = output.Split(new[] { "--- screen" }, StringSplitOptions.None);
				Assert.Contains("Add second gun: Parable", output);
				Assert.Contains("HotKeys/ActiveGun MainGun", screens[1]);
				Assert.Contains("Energy/Current \"100\"", screens[1]);
				Assert.Contains("HotKeys/ActiveGun AlterGun", screens[2]);
				// The second gun's main shot costs 2 energy (the first gun's, 1).
				Assert.Contains("Energy/Current \"98\"", screens[2]);
			}
		}

		[Fact]
		public void ECastsTheSpellForSpiritAndTheShieldTakesEnemyShotsOnSpirit()
		{
			using (PlayerRun player = new PlayerRun())
			{
				FitShip(player, shield: ShieldNames.Grace, spell: SpellNames.Dogma);
				string output = player.Run(Commands(ToCombat, new[] { "press Space", "press E", "wait 0.1", "screen",
					"hold A", "wait 0.33", "release A", "wait 8", "screen" }));
				string[] screens = output.Split(new[] { "--- screen" }, StringSplitOptions.None);
				Assert.Contains("Add first shield: Grace", output);
				Assert.Contains("Add first spell: Dogma", output);
				// Dogma costs 20 spirit.
				Assert.Contains("Spirit/Current \"80\"", screens[1]);
				// Under the enemy at x = -2 its shots hit the ship: Grace turns each into 10 spirit, the structure stays whole.
				Assert.Contains("Structure/Current \"100\"", screens[2]);
				Assert.DoesNotContain("Spirit/Current \"80\"", screens[2]);
			}
		}

		[Fact]
		public void TheBossWaveBringsTheEmpressWhoCallsInDronesFromTheDroneSet()
		{
			using (PlayerRun player = new PlayerRun())
			{
				FitShip(player);
				// The wave the hangar rolled is kept in the save: the third, the boss wave.
				AdditionalData combat = SavedSkirmish(player);
				combat.generatedWave = 2;
				player.Saves().Save(combat, player.SavePath, SaveManager.SKIRMISH_PROGRESS_TAG);
				string[] screens = player.Run(Commands(ToCombat, new[] { "screen", "press Space", "wait 6", "screen" })).Split(new[] { "--- screen" }, StringSplitOptions.None);
				Func<string, int> count = screen => screen.Split('\n').Count(l => l.StartsWith("sprite   EnemyFormation/"));
				Assert.Contains("sprite   EnemyFormation/Empress(Clone) Empress", screens[1]);
				Assert.True(count(screens[1]) >= 4);
				Assert.True(count(screens[2]) > count(screens[1]));
			}
		}

		[Fact]
		public void WithTheBurntSoulTacticTheSpellIsPaidWithStructureOnceSpiritRunsOut()
		{
			using (PlayerRun player = new PlayerRun())
			{
				FitShip(player, spell: SpellNames.Dogma, tactic: TacticNames.BurntSoul);
				string[] casts = Enumerable.Repeat(new[] { "press E", "wait 1.2" }, 6).SelectMany(c => c).ToArray();
				string output = player.Run(Commands(ToCombat, new[] { "press Space", "wait 1" }, casts, new[] { "screen" }));
				Assert.Contains("Add first tactic: BurntSoul", output);
				// Five casts of 20 spend the spirit; the sixth takes 20 structure.
				Assert.Contains("Spirit/Current \"0\"", output);
				Assert.Contains("Structure/Current \"80\"", output);
			}
		}

		[Fact]
		public void RTogglesTheEnemiesDescriptionLabels()
		{
			using (PlayerRun player = new PlayerRun())
			{
				FitShip(player);
				string[] screens = player.Run(Commands(ToCombat, new[] { "press Space", "wait 1", "screen", "press R", "screen", "press R", "screen" }))
					.Split(new[] { "--- screen" }, StringSplitOptions.None);
				Func<string, int> labels = screen => screen.Split('\n').Count(l => l.Contains("/Description/Label/Name"));
				Assert.Equal(0, labels(screens[1]));
				Assert.Equal(4, labels(screens[2]));
				Assert.Equal(0, labels(screens[3]));
			}
		}

		// A dialog line shows a second after its step opens and types out; Mouse0 then ends it and the dialog closes
		// in a second.
		static readonly string[] Say = { "wait 3", "press Mouse0", "wait 1.5" };

		// From the main menu into chapter N of the combat tutorial; the battle starts paused and Space starts it.
		static string[] Chapter(int n)
		{
			return new[] { "click Common/Menus/MainMenuScreen/Buttons/Tutorial", "wait 0.5", "click Chapter" + n, "wait 5", "press Space" };
		}

		// The chapter's end: its result dialog's button goes back to the main menu.
		static readonly string[] BackToMenu = { "wait 4", "click Canvas/HorizontalModal/Buttons/ModalButton(Clone)", "wait 6" };

		// Chapter 1: move (A, D), drain the energy firing both guns (Mouse0 and L), wait for it to refill, switch the gun
		// (F), fire the second (L), stand under the left Knave (A) to be hit, then be hit hard.
		static readonly string[] Chapter1 = Commands(Chapter(1),
			Say, new[] { "hold A", "wait 0.6", "release A", "hold D", "wait 0.6", "release D", "wait 2" },
			Say, new[] { "wait 4.5" },
			Say, new[] { "hold Mouse0", "hold L", "wait 9", "release Mouse0", "release L", "screen" },
			Say, new[] { "wait 3" },
			Say, new[] { "wait 4.5" },
			Say, new[] { "press F", "wait 1" },
			Say, new[] { "press L", "wait 1" },
			Say, new[] { "wait 4.5" },
			Say, new[] { "hold A", "wait 0.33", "release A", "wait 4" },
			Say, new[] { "wait 4", "screen" },
			Say, new[] { "wait 4", "screen" }, BackToMenu);

		// Chapter 2: fire the first gun (J), switch (F) and fire the second (L), fire both, then sweep the row of four
		// (hold J, A to the left end, D column by column) so that each enemy is hit.
		static readonly string[] Chapter2 = Commands(Chapter(2),
			Say, new[] { "wait 2" },
			Say, new[] { "wait 4" },
			Say, new[] { "press J", "wait 1" },
			Say, new[] { "press F", "press L", "wait 1" },
			Say, new[] { "hold J", "hold L", "wait 1", "release J", "release L", "wait 1" },
			Say, new[] { "wait 1" },
			Say, new[] { "hold J", "hold A", "wait 1", "release A", "wait 1", "hold D", "wait 0.65", "release D", "wait 1",
				"hold D", "wait 0.65", "release D", "wait 1", "hold D", "wait 0.65", "release D", "wait 1", "release J", "wait 2.5", "screen" },
			Say, BackToMenu);

		// Chapter 3: from x = -0.8 only the column at x = -1.2 is in the line of fire: hold J to destroy the red one
		// there, then the blue one come behind it; the purple one takes its place: three hits (a short hold), then,
		// with new enemies around it, hold J until it is destroyed.
		static readonly string[] Chapter3 = Commands(Chapter(3),
			Say, new[] { "wait 2" },
			Say, new[] { "hold A", "wait 0.13", "release A", "hold J", "wait 30", "release J" },
			Say, new[] { "wait 2.5" },
			Say, new[] { "hold J", "wait 40", "release J" },
			Say, new[] { "wait 2.5" },
			Say, new[] { "wait 2.5" },
			Say, new[] { "hold J", "wait 1", "release J", "wait 1" },
			Say, new[] { "wait 2.5" },
			Say, new[] { "hold J", "wait 40", "release J", "screen" },
			Say, BackToMenu);

		// Chapter 4: the ship (y = -5) rams the enemy beside it on the left (A); E and Q cast the spells; the second gun
		// (L) recolours the three enemies it can reach, at x = -1.2, -3.1 and 2 (the last move rams the enemy on the
		// right); an enemy's shot can take a recolouring shot, and the step then ends on its own some 10 s later, so
		// the inputs wait that long; then hold J under each of the three left, from the right.
		static readonly string[] Chapter4 = Commands(Chapter(4),
			Say, new[] { "wait 2" },
			Say, new[] { "hold A", "wait 0.49", "release A", "wait 2" },
			Say, new[] { "wait 4.5" },
			Say, new[] { "press E", "wait 2" },
			Say, new[] { "press Q", "wait 6" },
			Say, new[] { "hold L", "wait 0.3", "release L", "wait 1", "hold A", "wait 0.35", "release A", "hold L", "wait 0.3", "release L", "wait 1",
				"hold D", "wait 0.95", "release D", "wait 1", "hold L", "wait 0.3", "release L", "wait 1", "wait 12" },
			Say, new[] { "hold J", "wait 2.5", "release J", "hold A", "wait 0.35", "release A", "hold J", "wait 2.5", "release J",
				"hold A", "wait 0.53", "release A", "hold J", "wait 2.5", "release J", "wait 2.5", "screen" },
			Say, BackToMenu);

		// Chapter 5: two shots of the second gun (L: red, then green) paint the enemy ahead the other's colour; J destroys it; J held
		// with nothing ahead, then K; a Knave arrives ahead; J destroys it, then, from x = 2, the one left.
		static readonly string[] Chapter5 = Commands(Chapter(5),
			Say, new[] { "wait 2" },
			Say, new[] { "press L", "wait 0.5", "press L", "wait 2" },
			Say, new[] { "hold J", "wait 2", "release J", "wait 1" },
			Say, new[] { "hold J", "wait 1.5", "release J", "wait 1" },
			Say, new[] { "press K", "wait 2" },
			Say, new[] { "wait 2.5" },
			Say, new[] { "wait 2.5" },
			Say, new[] { "hold J", "wait 8", "release J", "hold D", "wait 0.35", "release D", "hold J", "wait 20", "release J", "screen" },
			Say, BackToMenu);

		// Chapter 6: new enemies come down and stop, move for a while, stop again; blue ones stand at x = -1.2 and
		// yellow ones at x = 1.2, firing fast: stand under each in turn (A, then D) to be hit three times by each; the
		// first shot can come after an interval drawn at the normal rate, so each stand lasts 8 s.
		static readonly string[] Chapter6 = Commands(Chapter(6),
			Say, new[] { "wait 3" },
			Say, new[] { "wait 4" },
			Say, new[] { "wait 16.5" },
			Say, new[] { "wait 4" },
			Say, new[] { "wait 1", "hold A", "wait 0.21", "release A", "wait 8", "hold D", "wait 0.42", "release D", "wait 8", "screen" },
			Say, BackToMenu);

		// Chapter 7: two Deaths join the two enemies and their debuff shows in the HUD; each show-info step counts the
		// frames the combat popup is shown: paused (Space), the pointer on an enemy or a HUD icon, then moved off; E casts
		// Maranatha, whose immunity icon lasts 5 s, hidden by the last look.
		static string[] Look(string target, params string[] then)
		{
			return Commands(new[] { "press Space", "hover " + target, "wait 4" }, then, new[] { "hover Canvas/HUD/Speed" });
		}

		static readonly string[] Chapter7 = Commands(Chapter(7),
			Say, new[] { "wait 2" },
			Say, Look("EnemyFormation/Strength(Clone)", "screen"),
			Say, new[] { "press E", "wait 1", "screen" },
			Say, Look("Canvas/HUD/Buffs/BeholderCount", "screen"),
			Say, new[] { "wait 3" },
			Say, Look("Canvas/HUD/Buffs/BeholderCount"),
			Say, Look("EnemyFormation/Strength(Clone)"), new[] { "wait 3", "screen" },
			Say, BackToMenu);

		// Chapter 8: the Devil stands ahead and takes three hits (J) while immune; from x = 4 hold J to destroy the
		// Moon there; the last line ends on the full-screen art, which Mouse0 closes to go back to the main menu.
		static readonly string[] Chapter8 = Commands(Chapter(8),
			Say, new[] { "wait 2" },
			Say, new[] { "wait 2.5" },
			Say, new[] { "hold J", "wait 2", "release J", "wait 1" },
			Say, new[] { "hold D", "wait 0.7", "release D", "hold J", "wait 12", "release J" },
			Say, new[] { "wait 2.5" },
			Say, new[] { "wait 1.5", "screen", "press Mouse0", "wait 6" });

		[Fact]
		public void TheCombatTutorialChaptersOneToEightPlayThroughTheirStepsAndAreMarkedDone()
		{
			using (PlayerRun player = new PlayerRun())
			{
				// Chapters follow each other from the main menu; the save keeps them between the runs.
				string output = player.Run(Commands(Chapter1, Chapter2, Chapter3));
				output += player.Run(Commands(Chapter4, Chapter5, Chapter6));
				output += player.Run(Commands(Chapter7, Chapter8, new[] { "click Common/Menus/MainMenuScreen/Buttons/Tutorial", "wait 0.5", "screen" }));
				string[] screens = PlayerRun.Screens(output);
				Assert.Contains("LoadTutorialCombatSceneCommand: Execute", output);
				// Firing both guns drained the energy to 20; the last step's blow left the ship no structure.
				Assert.Contains("Canvas/HUD/StatPanel/Energy/Current \"20\"", screens[0]);
				Assert.Contains("Canvas/HUD/StatPanel/Structure/Current \"0\"", screens[1]);
				Assert.Contains("TutorialPanel/Root/Text \"Урок пройден.\"", screens[1]);
				// The destroyed ship loses the battle; the tutorial's result dialog leads back to the main menu all the same.
				Assert.Contains("Caption \"Конец урока\"", screens[2]);
				Assert.Contains("ModalButton(Clone) \"Выйти в главное меню\"", screens[2]);
				// The row of four, swept, was hit enemy by enemy; the chapter's last line followed.
				Assert.Contains("TutorialPanel/Root/Text \"Урок пройден.\"", screens[3]);
				Assert.Contains("Chapter1/Checkmark", screens.Last());
				Assert.Contains("Chapter2/Checkmark", screens.Last());
				// The purple enemy, destroyed, ends chapter 3.
				Assert.Contains("TutorialPanel/Root/Text \"Урок пройден.\"", screens[4]);
				Assert.Contains("Chapter3/Checkmark", screens.Last());
				// With all enemies destroyed, chapter 4 speaks its last line.
				Assert.Contains("TutorialPanel/Root/Text \"Урок пройден.\"", screens[5]);
				Assert.Contains("Chapter4/Checkmark", screens.Last());
				Assert.Contains("TutorialPanel/Root/Text \"Урок пройден.\"", screens[6]);
				Assert.Contains("Chapter5/Checkmark", screens.Last());
				Assert.Contains("TutorialPanel/Root/Text \"Урок пройден.\"", screens[7]);
				Assert.Contains("Chapter6/Checkmark", screens.Last());
				// Chapter 7: three seconds of the popup on an enemy lead to the spell's step; the Deaths' debuff and the
				// spell's immunity show in the HUD's buff bar; the popup shows on the debuff's icon.
				Assert.Contains("TutorialPanel/Root/Text \"Заклинание: E.\"", screens[8]);
				Assert.Contains("image    Canvas/HUD/Buffs/BeholderCount BeholderCount", screens[9]);
				Assert.Contains("Canvas/HUD/Buffs/ImmuneDamage/Count \"1\"", screens[9]);
				Assert.Contains("Canvas/PopupDescription/name/textUI \"BeholderCount\"", screens[10]);
				Assert.Contains("TutorialPanel/Root/Text \"Урок пройден.\"", screens[11]);
				Assert.Contains("Chapter7/Checkmark", screens.Last());
				// Chapter 8 ends on its art; closing it marks the chapter done and loads the main menu.
				Assert.Contains("image    Canvas/HUD/FullScreen ALICE Echi HD", screens[12]);
				Assert.Contains("LoadMainMenuSceneCommand: Execute", output);
				Assert.Contains("Chapter8/Checkmark", screens.Last());
				Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 6, 7 }, player.Saves().Load<TutorialProgress>(player.SavePath, SaveManager.TUTORIAL_PROGRESS_TAG).tutorialFinish);
			}
		}

		// The Picket Flagship wave: two Chariots (x = -6, 6) and the Devil, their boss, at the centre.
		static readonly string[] ToPicketFlagship = { "click Continue", "click Схватка", "wait 2", "click \"Picket Flagship\"", "wait 3" };

		[Fact]
		public void ThePicketFlagshipTestWaveBringsTheChariotsWhoShootAndTheDevilWhoBreathesFlame()
		{
			using (PlayerRun player = new PlayerRun())
			{
				FitShip(player);
				// Half-second looks over the first eight seconds of the battle, then the labels (R).
				string[] looks = Enumerable.Repeat(new[] { "wait 0.5", "screen" }, 16).SelectMany(c => c).ToArray();
				string output = player.Run(Commands(ToPicketFlagship, new[] { "screen", "press Space" }, looks, new[] { "press R", "screen" }));
				string[] screens = PlayerRun.Screens(output);
				Assert.Contains("sprite   EnemyFormation/Devil(Clone) Devil", screens[0]);
				Assert.Equal(2, screens[0].Split('\n').Count(l => l.StartsWith("sprite   EnemyFormation/Chariot(Clone) Chariot")));
				Assert.Contains(screens, screen => screen.Contains("sprite   EnemyProjectiles/ChariotProjectile(Clone)"));
				// The flame fan: three flames on the Devil.
				Assert.Contains(screens, screen => screen.Split('\n').Count(l => l.StartsWith("sprite   EnemyFormation/Devil(Clone)/DevilProjectile(Clone)")) == 3);
				Assert.Contains("Chariot(Clone)/Description/Label/Name \"Колесница\"", screens[17]);
				Assert.Contains("Devil(Clone)/Description/Label/Name \"Дьявол\"", screens[17]);
				Assert.DoesNotContain("Exception", output);
			}
		}

		[Fact]
		public void TheDevilIsImmuneUntilOneOfItsServantsDies()
		{
			using (PlayerRun player = new PlayerRun())
			{
				FitShip(player);
				// Fire on the Devil, then on the left Chariot, then on the Devil again while its immunity is lifted.
				string[] screens = PlayerRun.Screens(player.Run(Commands(ToPicketFlagship, new[] { "press Space", "hold J", "wait 3", "screen",
					"hold A", "wait 1", "release A", "wait 0.5", "screen", "hold D", "wait 1", "release D", "wait 1.5", "screen" })));
				Assert.Contains("sprite   EnemyFormation/Devil(Clone)/ImmuneEffect DevilImmune", screens[0]);
				Assert.Contains("sprite   EnemyFormation/Chariot(Clone) Chariot at 312,", screens[0]);
				Assert.DoesNotContain("Chariot at 312,", screens[1]);
				Assert.Contains("sprite   EnemyFormation/Devil(Clone) Devil", screens[1]);
				Assert.DoesNotContain("ImmuneEffect", screens[1]);
				Assert.DoesNotContain("EnemyFormation/Devil(Clone)", screens[2]);
				Assert.Contains("sprite   EnemyFormation/Chariot(Clone) Chariot at 1608,", screens[2]);
			}
		}
	}
}
