using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Ships.Tests
{
	/// <summary>The hangar (scene Constructor), reached as the player does: New Game, Skirmish, Story.</summary>
	public class HangarTests
	{
		const string Canvas = "Constructor/Canvas/";

		static string Run(PlayerRun player, params string[] commands)
		{
			string output = player.Run(PlayerRun.EnterSkirmish.Concat(commands).ToArray());
			Assert.DoesNotContain("Exception", output);
			return output;
		}

		/// <summary>The items of a group shown in the hangar's lists (the rolled ones), from a screen.</summary>
		static List<string> Listed(string screen, string group)
		{
			return Regex.Matches(screen, "button   " + Canvas + "Equipments/" + group + "/Cell(\\w+)/").Cast<Match>().Select(m => m.Groups[1].Value).Distinct().ToList();
		}

		/// <summary>The item a ship slot holds, from a screen, or null.</summary>
		static string InSlot(string screen, string slot)
		{
			Match m = Regex.Match(screen, "button   " + Canvas + "Slots/" + slot + "/(\\w+) ");
			return m.Success ? m.Groups[1].Value : null;
		}

		/// <summary>An entry of the Player's save file, read by the game's own SaveManager.</summary>
		static T Saved<T>(PlayerRun player, string tag) where T : new()
		{
			Assert.True(File.Exists(player.SavePath));
			return player.Saves().Load<T>(player.SavePath, tag);
		}

		[Fact]
		public void EnteringRollsTheGearAndTheWaveFitsTheShipAndSaves()
		{
			using (PlayerRun player = new PlayerRun())
			{
				string screen = PlayerRun.LastScreen(Run(player, "screen"));
				Assert.Contains("--- screen (Constructor)", screen);
				List<string> guns = Listed(screen, "Guns");
				Assert.Equal(3, guns.Count);
				Assert.Equal(2, Listed(screen, "Tactics").Count);
				Assert.Equal(2, Listed(screen, "Spells").Count);
				Assert.Equal(2, Listed(screen, "Shields").Count);
				Assert.Equal(2, Listed(screen, "Fighters").Count);
				// The ship takes the first rolled item of each group, the second gun in the universal slot.
				Assert.Equal(guns[0], InSlot(screen, "GunSlot"));
				Assert.Equal(guns[1], InSlot(screen, "UniversalSlot"));
				Assert.Equal(Listed(screen, "Spells")[0], InSlot(screen, "SpellSlot"));
				Assert.Matches("text     " + Canvas + "Wave/Name \"[^\"]+\"", screen);
				Assert.Matches("button   " + Canvas + "Wave/Enemies/[^ ]+ ", screen);
				Assert.Contains("button   " + Canvas + "StartCombat \"Start\"\n", screen);

				AdditionalData combat = Saved<AdditionalData>(player, SaveManager.SKIRMISH_PROGRESS_TAG);
				Assert.False(combat.shouldGenerateNew);
				Assert.Equal(guns, combat.generatedGuns.Select(g => g.ToString()).ToList());
				ShipData ship = Saved<ShipData>(player, SaveManager.SKIRMISH_SHIP_TAG);
				Assert.Equal(guns[0], ship.firstGun.ToString());
			}
		}

		[Fact]
		public void DoubleClickAndDragFitItemsAndTheFighter()
		{
			using (PlayerRun player = new PlayerRun())
			{
				// The first run rolls and saves the gear; the second goes back to the same hangar through Continue.
				string rolled = PlayerRun.LastScreen(Run(player, "screen"));
				string gun = Listed(rolled, "Guns")[2];
				string spell = Listed(rolled, "Spells")[1];
				string tactic = Listed(rolled, "Tactics")[1];
				string fighter = Listed(rolled, "Fighters")[1];
				string output = player.Run(PlayerRun.ContinueSkirmish.Concat(new[] {
					"click Guns/Cell" + gun + "/" + gun, "click Guns/Cell" + gun + "/" + gun, "wait 1",
					"drag Spells/Cell" + spell + "/" + spell + " UniversalSlot", "wait 1", "screen",
					"rightclick Tactics/Cell" + tactic + "/" + tactic, "rightclick Tactics/Cell" + tactic + "/" + tactic, "wait 1",
					"click Fighters/Cell" + fighter + "/" + fighter, "click Fighters/Cell" + fighter + "/" + fighter, "wait 1",
					"screen" }).ToArray());
				Assert.DoesNotContain("Exception", output);
				string dragged = output.Substring(output.IndexOf("--- screen", StringComparison.Ordinal));
				string after = PlayerRun.LastScreen(output);
				Assert.Equal(gun, InSlot(dragged, "GunSlot"));
				Assert.Equal(spell, InSlot(dragged, "UniversalSlot"));
				// The universal slot holds one item: the tactic replaces the spell.
				Assert.Equal(tactic, InSlot(after, "UniversalSlot"));
				Assert.Contains("sprite   " + Canvas + "FighterView/" + fighter + "(Clone) " + fighter, after);
			}
		}

		[Fact]
		public void DraggingAnItemOutEmptiesItsSlotAndAnIncompleteShipCannotLaunch()
		{
			using (PlayerRun player = new PlayerRun())
			{
				string rolled = PlayerRun.LastScreen(Run(player, "screen"));
				string spell = InSlot(rolled, "SpellSlot");
				Assert.NotNull(spell);
				string output = player.Run(PlayerRun.ContinueSkirmish.Concat(new[] { "drag SpellSlot/" + spell + " Wave/Name", "wait 1", "click StartCombat", "wait 2", "screen" }).ToArray());
				Assert.DoesNotContain("Exception", output);
				string after = PlayerRun.LastScreen(output);
				Assert.Null(InSlot(after, "SpellSlot"));
				Assert.Contains("--- screen (Constructor)", after);
				Assert.Contains("button   " + Canvas + "StartCombat \"Start\" (disabled)", after);
				Assert.DoesNotContain("LoadCombatSceneCommand", output);
			}
		}

		[Fact]
		public void StartLoadsTheCombatScene()
		{
			using (PlayerRun player = new PlayerRun())
			{
				string output = player.Run(PlayerRun.EnterSkirmish.Concat(new[] { "click StartCombat", "wait 2", "screen" }).ToArray());
				Assert.Contains("LoadCombatSceneCommand: Execute", output);
				Assert.Contains("--- screen (Combat)", output);
			}
		}

		[Fact]
		public void ResetRollsTheWaveOnceAndSavesTheRerollUsed()
		{
			using (PlayerRun player = new PlayerRun())
			{
				string output = Run(player, "screen", "click Reset", "wait 1", "screen", "click Reset", "wait 1", "screen");
				Assert.Contains("text     " + Canvas + "Wave/Rerolls \"x1\"", output);
				Assert.Single(Regex.Matches(output, "Generate new wave: Wave name: "));
				string after = PlayerRun.LastScreen(output);
				Assert.Contains("text     " + Canvas + "Wave/Rerolls \"x0\"", after);
				Assert.Contains("button   " + Canvas + "Wave/Reset \"Reset\" (disabled)", after);
				Assert.Matches("button   " + Canvas + "Wave/Enemies/[^ ]+ ", after);
				AdditionalData combat = Saved<AdditionalData>(player, SaveManager.SKIRMISH_PROGRESS_TAG);
				Assert.Equal(0, combat.resetCount);
			}
		}

		[Fact]
		public void AWeatherButtonShowsAndSavesItsWeather()
		{
			using (PlayerRun player = new PlayerRun())
			{
				string after = PlayerRun.LastScreen(Run(player, "click Weather/SolarWind", "wait 1", "screen"));
				Assert.Contains("text     " + Canvas + "DebugPanels/Weather/Current \"SolarWind\"", after);
				Assert.Equal(WeatherConditions.SolarWind, Saved<AdditionalData>(player, SaveManager.SKIRMISH_PROGRESS_TAG).weatherConditions);
			}
		}

		[Fact]
		public void PlusButtonsSpendStatPointsOnPrimaryStats()
		{
			using (PlayerRun player = new PlayerRun())
			{
				Assert.DoesNotContain("Add", Run(player, "screen"));
				// Points come from won battles; here the saved combat data is given two.
				AdditionalData combat = Saved<AdditionalData>(player, SaveManager.SKIRMISH_PROGRESS_TAG);
				combat.points = 2;
				player.Saves().Save(combat, player.SavePath, SaveManager.SKIRMISH_PROGRESS_TAG);

				string output = player.Run(PlayerRun.ContinueSkirmish.Concat(new[] { "screen", "click Pride/Add", "wait 1", "screen", "click Pride/Add", "wait 1", "screen", "click Reset", "wait 1" }).ToArray());
				Assert.DoesNotContain("Exception", output);
				string[] screens = PlayerRun.Screens(output);
				Func<string, int> damage = screen => int.Parse(Regex.Match(screen, "Stats/Calculated/Damage \"(\\d+)\"").Groups[1].Value);
				Assert.Contains("button   " + Canvas + "Stats/Pride/Add \"+\"", screens[0]);
				Assert.Contains("button   " + Canvas + "Stats/Ardor/Add \"+\"", screens[1]);
				Assert.Equal(damage(screens[0]) + 10, damage(screens[1]));
				Assert.Equal(damage(screens[0]) + 20, damage(screens[2]));
				Assert.DoesNotContain("/Add ", screens[2]);
				// The points spent and the stats raised reach the save with the next save (here the re-roll's).
				Assert.Equal(0, Saved<AdditionalData>(player, SaveManager.SKIRMISH_PROGRESS_TAG).points);
				Assert.Equal(2, Saved<ShipData>(player, SaveManager.SKIRMISH_SHIP_TAG).additionalStats.pride);
			}
		}

		[Fact]
		public void TheEnemyNumberOneTacticAddsItsArmorToArmorNotToEnergy()
		{
			using (PlayerRun player = new PlayerRun())
			{
				Run(player, "screen");
				Func<TacticNames, string> fitted = tactic =>
				{
					ShipData ship = Saved<ShipData>(player, SaveManager.SKIRMISH_SHIP_TAG);
					ship.tactic = tactic;
					ship.secondTactic = TacticNames.Null;
					player.Saves().Save(ship, player.SavePath, SaveManager.SKIRMISH_SHIP_TAG);
					return PlayerRun.LastScreen(player.Run(PlayerRun.ContinueSkirmish.Concat(new[] { "screen" }).ToArray()));
				};
				Func<string, string, int> stat = (screen, name) => int.Parse(Regex.Match(screen, "Stats/Calculated/" + name + " \"(\\d+)\"").Groups[1].Value);
				string without = fitted(TacticNames.Null);
				string with = fitted(TacticNames.EnemyNumberOne);
				// The tactic's additionalArmor (ConstantSetup: 20).
				Assert.Equal(stat(without, "Armor") + 20, stat(with, "Armor"));
				Assert.Equal(stat(without, "Energy"), stat(with, "Energy"));
			}
		}

		[Fact]
		public void OneClickPreviewsAnItemWithoutFittingIt()
		{
			using (PlayerRun player = new PlayerRun())
			{
				string gun = Listed(PlayerRun.LastScreen(Run(player, "screen")), "Guns")[2];
				string output = player.Run(PlayerRun.ContinueSkirmish.Concat(new[] { "click Guns/Cell" + gun + "/" + gun, "wait 0.2", "screen", "wait 3", "screen" }).ToArray());
				Assert.DoesNotContain("Exception", output);
				string[] screens = PlayerRun.Screens(output);
				Assert.Contains("text     " + Canvas + "Description/Header \"" + gun + "\"", screens[0]);
				Assert.Contains("text     " + Canvas + "Description/Primary/Name \"Primary\"", screens[0]);
				Assert.Contains("Основной огонь", screens[0]);
				// The demo plays the gun's clips in turn: its primary fire, then its alternative fire.
				Assert.Contains("text     " + Canvas + "Demo/Text \"Primary\"", screens[0]);
				Assert.Contains("text     " + Canvas + "Demo/Text \"Alternative\"", screens[1]);
				Assert.NotEqual(gun, InSlot(screens[1], "GunSlot"));
				Assert.NotEqual(gun, InSlot(screens[1], "UniversalSlot"));
			}
		}

		[Fact]
		public void PreviewingAShieldShowsItsDescriptionAndItsOwnDemo()
		{
			using (PlayerRun player = new PlayerRun())
			{
				string rolled = PlayerRun.LastScreen(Run(player, "screen"));
				string gun = Listed(rolled, "Guns")[2], shield = Listed(rolled, "Shields")[1];
				string output = player.Run(PlayerRun.ContinueSkirmish.Concat(new[] { "click Guns/Cell" + gun + "/" + gun, "wait 0.2", "screen",
					"click Shields/Cell" + shield + "/" + shield, "wait 0.5", "screen" }).ToArray());
				Assert.DoesNotContain("Exception", output);
				string[] screens = PlayerRun.Screens(output);
				Assert.Contains("text     " + Canvas + "Demo/Text \"Primary\"", screens[0]);
				// The shield's text, not its key; its demo clip has no caption, so the gun's is gone.
				Assert.Contains("text     " + Canvas + "Description/Header \"" + shield + "\"", screens[1]);
				Assert.Matches("text     " + Canvas + "Description/Text \"[А-Я][^\"]+\"", screens[1]);
				Assert.DoesNotContain("Demo/Text", screens[1]);
			}
		}

		[Fact]
		public void TheFirstWaveShowsItsRussianNameAndItsEnemiesIconsAndTexts()
		{
			using (PlayerRun player = new PlayerRun())
			{
				Run(player);
				AdditionalData combat = Saved<AdditionalData>(player, SaveManager.SKIRMISH_PROGRESS_TAG);
				combat.generatedWave = 0;
				player.Saves().Save(combat, player.SavePath, SaveManager.SKIRMISH_PROGRESS_TAG);

				string output = player.Run(PlayerRun.ContinueSkirmish.Concat(new[] { "hover Wave/Enemies/Knave", "wait 1", "screen" }).ToArray());
				Assert.DoesNotContain("Exception", output);
				string screen = PlayerRun.LastScreen(output);
				Assert.Contains("text     " + Canvas + "Wave/Name \"Патруль\"", screen);
				Assert.Contains("image    " + Canvas + "Wave/Enemies/Knave/Icon Knave\n", screen);
				Assert.Contains("image    " + Canvas + "Wave/Enemies/Strength/Icon Strength\n", screen);
				Assert.Contains("text     " + Canvas + "Description/HeaderPrimary \"Enemy - Паж\\nОставляет Силу\"", screen);
				Assert.Contains("text     " + Canvas + "Description/TextPrimary \"Стреляет вниз;", screen);
			}
		}

		/// <summary>Holds the debug chord for one frame. LeftShift comes last and goes first: held, the "Shift" axis
		/// presses Start, which a complete ship would answer by launching the battle.</summary>
		static readonly string[] DebugChord = { "hold LeftControl", "hold LeftAlt", "hold W", "hold N", "hold LeftShift",
			"release LeftShift", "release N", "release W", "release LeftAlt", "release LeftControl" };

		[Fact]
		public void MenuOpensTheEscMenuWhoseMainMenuLeavesTheHangar()
		{
			using (PlayerRun player = new PlayerRun())
			{
				string output = Run(player, "click " + Canvas + "Menu", "wait 0.5", "screen", "click Common/Menus/EscMenuScreen/Buttons/MainMenu", "wait 2", "screen");
				string[] screens = PlayerRun.Screens(output);
				Assert.StartsWith(" (Constructor)", screens[0]);
				Assert.Contains("button   Common/Menus/EscMenuScreen/Buttons/Settings", screens[0]);
				Assert.StartsWith(" (MainMenu)", screens[1]);
				Assert.Contains("Common/Menus/MainMenuScreen/Buttons/NewGame", screens[1]);
				// The reloaded main menu's copy of the kept menus goes with its own buttons.
				Assert.Single(screens[1].Split('\n'), line => line.StartsWith("button   Common/Menus/MainMenuScreen/Help "));
			}
		}

		[Fact]
		public void DebugChordShowsTheTestButtonThenUnlocksEveryItemAndStepsTheWaves()
		{
			using (PlayerRun player = new PlayerRun())
			{
				string spell = InSlot(PlayerRun.LastScreen(Run(player, "screen")), "SpellSlot");
				string output = player.Run(PlayerRun.ContinueSkirmish.Concat(new[] { "drag SpellSlot/" + spell + " Wave/Name", "wait 1", "screen" })
					.Concat(DebugChord).Concat(new[] { "screen", "click Debug", "wait 0.5", "screen", "click Debug", "screen", "click Debug", "screen" }).ToArray());
				Assert.DoesNotContain("Exception", output);
				string[] screens = PlayerRun.Screens(output);
				Assert.DoesNotContain("button   " + Canvas + "EquipTest ", screens[0]);
				Assert.Contains("button   " + Canvas + "EquipTest \"Test\"", screens[1]);
				Assert.Contains("CHEAT MODE ENABLED!", output);
				Assert.Equal(12, Listed(screens[2], "Guns").Count);
				Assert.Equal(5, Listed(screens[2], "Fighters").Count);
				Assert.Contains("text     " + Canvas + "Wave/Name \"Патруль\"", screens[3]);
				Assert.Contains("text     " + Canvas + "Wave/Name \"Конвой\"", screens[4]);
			}
		}

		[Fact]
		public void TestButtonStartsTheEquipmentTestBattle()
		{
			using (PlayerRun player = new PlayerRun())
			{
				string spell = InSlot(PlayerRun.LastScreen(Run(player, "screen")), "SpellSlot");
				string output = player.Run(PlayerRun.ContinueSkirmish.Concat(new[] { "drag SpellSlot/" + spell + " Wave/Name", "wait 1" })
					.Concat(DebugChord).Concat(new[] { "click EquipTest", "wait 2", "screen" }).ToArray());
				Assert.Contains("LoadTestEquipSceneCommand: Execute", output);
				Assert.Contains("LoadCombatSceneCommand: Execute", output);
				Assert.Contains("--- screen (Combat)", output);
			}
		}

		/// <summary>The calculated stats shown, from a screen.</summary>
		static string Stats(string screen)
		{
			return string.Join("\n", screen.Split('\n').Where(l => l.Contains("Stats/Calculated/")));
		}

		[Fact]
		public void SuggestCyclesThroughThePresetsOfTheRolledGear()
		{
			using (PlayerRun player = new PlayerRun())
			{
				string output = Run(player, "screen", "click Suggest", "wait 0.5", "screen", "click Suggest", "wait 0.5", "screen");
				string[] screens = PlayerRun.Screens(output);
				// One preset per fighter; the two rolled fighters' presets apply in turn, and the ship matches a preset.
				Assert.NotEqual(Stats(screens[1]), Stats(screens[2]));
				Assert.Contains(Stats(screens[0]), new[] { Stats(screens[1]), Stats(screens[2]) });
				Assert.All(screens, screen => Assert.Contains("image    " + Canvas + "Suggest SuggestOn", screen));
				Assert.DoesNotContain("There is no valid suggest option", output);
			}
		}

		[Fact]
		public void HelpOpensOnTheFirstVisitOnly()
		{
			using (PlayerRun player = new PlayerRun())
			{
				string output = Run(player, "screen", "click Help/Window/Close", "screen");
				string[] screens = PlayerRun.Screens(output);
				Assert.Contains("button   " + Canvas + "Help/Window/Close \"Закрыть\"", screens[0]);
				Assert.DoesNotContain("Help/Window", screens[1]);
				Assert.DoesNotContain("Help/Window", player.Run(PlayerRun.ContinueSkirmish.Concat(new[] { "screen" }).ToArray()));
			}
		}

		/// <summary>A save (made by a first start) in which the first chapters are done.</summary>
		static void FinishChapters(PlayerRun player, int count)
		{
			player.Run("screen");
			TutorialProgress progress = new TutorialProgress();
			progress.tutorialFinish.AddRange(Enumerable.Range(0, count));
			player.Saves().Save(progress, player.SavePath, SaveManager.TUTORIAL_PROGRESS_TAG);
		}

		/// <summary>One dialog line of a tutorial step: it types out, a click ends it, the dialog closes.</summary>
		static readonly string[] Line = { "wait 3.2", "press Mouse0", "wait 1.1" };

		static string[] Say(params string[] then)
		{
			return Line.Concat(then).ToArray();
		}

		/// <summary>The same commands for each item of a group (the hangar's roll decides which are shown; a hidden
		/// item is not found and costs no time).</summary>
		static string[] Each<T>(Func<string, string[]> commands)
		{
			return Enum.GetNames(typeof(T)).Where(name => name != "Null").SelectMany(commands).ToArray();
		}

		/// <summary>Takes an item out of its cell if it is fitted (a double click), then drags it onto its main cell; a
		/// double click on an item not fitted fits it there already.</summary>
		static string[] FitMain(string item, string slot)
		{
			string button = "Cell" + item + "/" + item;
			return Say("click " + button, "click " + button, "wait 1", "drag " + button + " " + slot, "wait 1");
		}

		[Fact]
		public void HangarTutorialChaptersRunTheirStepsOneAfterAnotherAndAreMarkedDone()
		{
			using (PlayerRun player = new PlayerRun())
			{
				// Chapter 9, the first in the hangar, opens once chapters 1 to 8 (the fight's) are done.
				FinishChapters(player, 8);

				// Each chapter's typed input, step by step: a dialog line where the step has one, then what the step
				// waits for (a hover, a click, a drag) or its time; the steps that only show something run on their own.
				string[][] chapters =
				{
					// 9: the panel; a second's hover on the fitted gun; its cell shown; a gun dragged onto a ship cell; a
					// hover on the universal cell's highlight; its item shown; another item put there, then a shield;
					// the fighters shown; another fighter fitted (a double click).
					Say("wait 6.2")
						.Concat(Say()).Concat(Each<GunNames>(gun => new[] { "hover Cell" + gun + "/" + gun, "wait 1.1" }))
						.Concat(new[] { "wait 5.2" })
						.Concat(Say()).Concat(Each<GunNames>(gun => new[] { "drag Cell" + gun + "/" + gun + " GunSlot" }))
						.Concat(Say("wait 1.5", "hover UniversalSlot/BacklightUniversalCell(Clone)", "wait 5.2"))
						.Concat(Say()).Concat(Each<GunNames>(gun => new[] { "drag Cell" + gun + "/" + gun + " UniversalSlot" }))
						.Concat(Say()).Concat(Each<ShieldNames>(shield => new[] { "drag Cell" + shield + "/" + shield + " UniversalSlot" }))
						.Concat(new[] { "wait 5.2" })
						.Concat(Say()).Concat(Each<FighterNames>(fighter => new[] { "click Cell" + fighter + "/" + fighter, "click Cell" + fighter + "/" + fighter, "wait 0.5" }))
						.ToArray(),
					// 10: a hover on the guns icon; a click on a gun; the description's parts shown; a click on the
					// highlighted gun; the stats, a hover on one; the preview, a click on an item; the wave's parts shown;
					// a click on Start.
					Say("hover GunIcon")
						.Concat(Say()).Concat(Each<GunNames>(gun => new[] { "click Cell" + gun + "/" + gun, "wait 0.6" }))
						.Concat(new[] { "wait 12.3" })
						.Concat(Say()).Concat(Each<GunNames>(gun => new[] { "click Cell" + gun + "/" + gun, "wait 0.6" }))
						.Concat(Say("hover Pride", "wait 4.2"))
						.Concat(Say("click CellPontiff/Pontiff", "wait 8.2", "wait 24.3"))
						.Concat(Say("click StartCombat"))
						.ToArray(),
					// 11: six items, each fitted in its main cell.
					FitMain("Purgatory", "GunSlot").Concat(FitMain("Longinus", "GunSlot")).Concat(FitMain("Gehenna", "GunSlot"))
						.Concat(FitMain("Sacrament", "ShieldSlot")).Concat(FitMain("Eternal", "TacticSlot")).Concat(FitMain("TotalTerror", "TacticSlot"))
						.ToArray(),
					// 12 to 15: items shown, one line each chapter.
					Say("wait 4.2", "wait 20.3"),
					Say("wait 2", "screen", "wait 2.2", "wait 12.3"),
					Say("wait 4.2", "wait 24.6"),
					Say("wait 4.2", "wait 24.3"),
					// 16: the art, closed by a click.
					Say("wait 1", "press Mouse0"),
				};
				List<string> commands = new List<string> { "click Tutorial", "wait 0.5" };
				for (int i = 0; i < chapters.Length; i++)
				{
					commands.Add("click Chapter" + (9 + i));
					commands.Add("wait 2");
					commands.AddRange(chapters[i]);
					// The chapter's last line (but the art's), then its end: back to the chapter list.
					if (i < chapters.Length - 1)
						commands.AddRange(Line);
					commands.Add("wait 3");
					commands.Add("screen");
				}
				string output = player.Run(commands.ToArray());
				Assert.DoesNotContain("Exception", output);
				List<string> screens = PlayerRun.Screens(output).ToList();
				// Chapter 13 midway: the help caption and the highlights of the items it names.
				string shown = screens[4];
				screens.RemoveAt(4);
				Assert.Contains("text     Constructor/Tutorial/HelpText \"Причастие и Чистилище.\"", shown);
				Assert.Contains("image    " + Canvas + "Equipments/Guns/CellCommunion/BacklightGunCell(Clone) Backlight", shown);
				Assert.Contains("image    " + Canvas + "Equipments/Guns/CellPurgatory/BacklightGunCell(Clone) Backlight", shown);
				// After each chapter: the chapter list, the chapter checked and the next one open.
				Assert.Equal(8, screens.Count);
				for (int i = 0; i < screens.Count; i++)
				{
					int chapter = 9 + i;
					Assert.Contains(" (MainMenu)", screens[i]);
					Assert.Contains("image    Common/Menus/TutorialScreen/Chapters/Chapter" + chapter + "/Checkmark Checkmark", screens[i]);
					// One chapter list however often the main menu was loaded again.
					Assert.Single(Regex.Matches(screens[i], "button   Common/Menus/TutorialScreen/Chapters/Chapter9 "));
					if (chapter < 16)
						Assert.Contains("button   Common/Menus/TutorialScreen/Chapters/Chapter" + (chapter + 1) + " \"Глава " + (chapter + 1) + "\"\n", screens[i]);
				}
				Assert.Equal(8, Regex.Matches(output, "LoadTutorialConstructorSceneCommand: Execute").Count);
				Assert.Equal(Enumerable.Range(0, 16), Saved<TutorialProgress>(player, SaveManager.TUTORIAL_PROGRESS_TAG).tutorialFinish.OrderBy(i => i));
			}
		}

		[Fact]
		public void ReplayingAFinishedChapterKeepsItMarkedOnce()
		{
			using (PlayerRun player = new PlayerRun())
			{
				FinishChapters(player, 16);

				string output = player.Run(new[] { "click Tutorial", "wait 0.5", "click Chapter16", "wait 2" }.Concat(Say("wait 1", "press Mouse0", "wait 3", "screen")).ToArray());
				Assert.DoesNotContain("Exception", output);
				Assert.Contains("image    Common/Menus/TutorialScreen/Chapters/Chapter16/Checkmark Checkmark", PlayerRun.LastScreen(output));
				Assert.Equal(Enumerable.Range(0, 16), Saved<TutorialProgress>(player, SaveManager.TUTORIAL_PROGRESS_TAG).tutorialFinish);
			}
		}
	}
}
