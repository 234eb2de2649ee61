/*
 * Drives the game's star map through the Player process. Each test either starts a fresh run from
 * the main menu, or writes a small hand-built map into the save with WriteSave and continues into
 * it. It then feeds mouse and key commands and checks both the printed screens and the entries the
 * game saved back. SmallMap places one point of each kind a few units from the Start, so the fixed
 * pixel positions in the mouse constants land on them while the camera sits on Start. Commands
 * merges single commands and command arrays into one input, Text reads a label's quoted value from
 * a screen, and SavedMap and Saved read the save after the run through the game's own SaveManager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Ships.Tests
{
	/// <summary>The star map (scene Roguelite): reached from the main menu (New Game or Continue → Roguelite),
	/// played with the mouse on the map's points and the map's buttons.</summary>
	public class RogueliteTests
	{
		/// <summary>
		/// Unlike ContinueRun, a new run also clicks История, the mode choice, as EnterSkirmish
		/// does for the hangar; ContinueRun reopens whatever map the save holds.
		/// </summary>
		static readonly string[] NewRun = { "click NewGame", "wait 1", "click Рогалик", "wait 0.5", "click История", "wait 3" };
		static readonly string[] ContinueRun = { "click Continue", "wait 0.5", "click Рогалик", "wait 3" };
		/// <summary>
		/// Most tests close the map's help first, since a start on a save written by WriteSave
		/// brings the help up, and while it is open clicks on the points do nothing (see
		/// PointsIgnoreClicksWhileTheHelpIsOpen).
		/// </summary>
		const string CloseHelp = "click Roguelite/Canvas/Help/Window/Close";

		// A small saved map. The camera starts on the Start point, 108 pixels a unit (1080 pixels over an
		// orthographic size of 5) from the middle of the screen (960,540).
		const string Event = "mouse 1392 972", Resources = "mouse 1392 702", Empty = "mouse 1392 378", Battle = "mouse 1392 108", Portal = "mouse 960 54";
		/// <summary>
		/// Used after one of the point positions above: the mouse command moves the pointer, and
		/// this press is the click on the point under it.
		/// </summary>
		const string Click = "press Mouse0";

		/// <summary>
		/// Every point is built active; open defaults to true, so only the Start and the far portal
		/// are built closed, as a point the ship has reached is saved closed (see
		/// ClickingANeighbourJumpsThereForTwoFuel).
		/// </summary>
		static RoguelitePointSettings Point(int id, RoguelitePointType type, float x, float y, int line, bool open = true)
		{
			return new RoguelitePointSettings { id = id, pointType = type, position = new Vector3(x, y, 0f), Line = line, isActive = true, isOpen = open };
		}

		static RogueliteData SmallMap()
		{
			RogueliteData data = new RogueliteData(GameMode.Story);
			data.objectSettings.Add(Point(0, RoguelitePointType.Start, -10f, 0f, 0, false));
			data.objectSettings.Add(Point(1, RoguelitePointType.Event, -6f, 4f, 1));
			RoguelitePointSettings resources = Point(2, RoguelitePointType.Resources, -6f, 1.5f, 1);
			// The base that the resource test's ranges start from: 5 fuel and 2 exp.
			resources.fuel = 5;
			resources.exp = 2;
			data.objectSettings.Add(resources);
			data.objectSettings.Add(Point(3, RoguelitePointType.EmptyPoint, -6f, -1.5f, 1));
			RoguelitePointSettings battle = Point(4, RoguelitePointType.Standart, -6f, -4f, 1);
			// Wave 3 shows as Дозор in the WaveInfo panel and the hangar; the exp of 4 is what a
			// won battle adds (the "Add exp - 4" log line and the 4/20 bar).
			battle.waveOrEventNumber = 3;
			battle.exp = 4;
			battle.starCount = 1;
			battle.fuel = 4;
			data.objectSettings.Add(battle);
			RoguelitePointSettings portal = Point(5, RoguelitePointType.Portal, -10f, -4.5f, 1);
			// The two portals name each other; only point 5 is joined to the Start, and jumping
			// into it carries the ship to 6 (APortalCarriesTheShipToItsPair).
			portal.portalPointID = 6;
			data.objectSettings.Add(portal);
			RoguelitePointSettings pair = Point(6, RoguelitePointType.Portal, 2f, 0f, 4, false);
			pair.isActive = false;
			pair.portalPointID = 5;
			data.objectSettings.Add(pair);
			// The last point starts inactive and becomes active once the ship stands on portal 6,
			// the start of its line; its exp is left unset, which
			// StartIsOfferedOnlyForABattlePointInReach reads back as 0.
			RoguelitePointSettings boss = Point(7, RoguelitePointType.Standart, 22f, 0f, 8);
			boss.isActive = false;
			boss.isLastButton = true;
			data.objectSettings.Add(boss);
			int id = 0;
			// Ids are handed out in order, so the Start's five lines get ids 0 to 4 and the
			// portal-to-boss line gets 5.
			foreach (int end in new[] { 1, 2, 3, 4, 5 })
				data.lineSettings.Add(new RogueliteLineSettings { id = id++, idStartPoint = 0, idEndPoint = end, position = new Vector3(-10f, 0f, 0f), distance = 4f });
			data.lineSettings.Add(new RogueliteLineSettings { id = id++, idStartPoint = 6, idEndPoint = 7, position = new Vector3(2f, 0f, 0f), distance = 20f });
			return data;
		}

		/// <summary>Writes a save as the game's SaveManager does (encrypted entries), for the next start to read.</summary>
		static void WriteSave(PlayerRun player, RogueliteData data, AdditionalData combat = null)
		{
			// Saves points the static save folder at this run's folder, so both entries land in
			// the one file the next Player start reads.
			SaveManager saves = player.Saves();
			saves.Save(data, player.SavePath, SaveManager.ROGUELITE_DATA_TAG);
			// With no combat data given, a default one in Story mode goes with the map.
			saves.Save(combat ?? new AdditionalData { gameMode = GameMode.Story }, player.SavePath, SaveManager.ROGUELITE_PROGRESS_TAG);
		}

		static T Saved<T>(PlayerRun player, string tag) where T : new()
		{
			return player.Saves().Load<T>(player.SavePath, tag);
		}

		static RogueliteData SavedMap(PlayerRun player)
		{
			return Saved<RogueliteData>(player, SaveManager.ROGUELITE_DATA_TAG);
		}

		/// <summary>The output from the last `screen` on.</summary>
		static string[] Commands(params object[] parts)
		{
			// Merges its parts in order: a string is one command, and any other part must be a
			// sequence of strings (such as NewRun or ContinueRun), or the cast throws an
			// InvalidCastException.
			List<string> commands = new List<string>();
			foreach (object part in parts)
			{
				if (part is string)
					commands.Add((string)part);
				else
					commands.AddRange((IEnumerable<string>)part);
			}
			return commands.ToArray();
		}

		static string Text(string screen, string path)
		{
			// Matches a text or a button line of the map's canvas. The path is escaped so that
			// characters such as parentheses in it match literally, and the value ends at the
			// first quote, so a newline in it appears in its printed two-character form.
			Match m = Regex.Match(screen, "(?:text|button) +Roguelite/Canvas/" + Regex.Escape(path) + " \"([^\"]*)\"");
			// Null when the label is not on the screen, which lets a test tell a missing label
			// from an empty one.
			return m.Success ? m.Groups[1].Value : null;
		}

		[Fact]
		public void NewGameOpensANewMapAndContinueRestoresIt()
		{
			using (PlayerRun player = new PlayerRun())
			{
				// Two screens, before and after closing the help; the last one is the map as a new
				// run shows it.
				string output = player.Run(Commands(NewRun, "screen", CloseHelp, "screen"));
				string screen = PlayerRun.LastScreen(output);
				Assert.StartsWith("--- screen (Roguelite)", screen);
				Assert.Contains("sprite   Roguelite/Map/Point(Clone) Start at 960,540", screen);
				Assert.Contains("sprite   Roguelite/Map/PlayerShip(Clone) Ship", screen);
				Assert.Equal("20", Text(screen, "Top/Fuel"));
				Assert.Equal("0", Text(screen, "Top/Level"));
				Assert.Equal("0/20", Text(screen, "Top/Exp"));
				Assert.Equal("3", Text(screen, "Top/FuelPerJump"));
				Assert.DoesNotContain("Exception", output);
				// Each map point prints as its kind and pixel position; this list is later
				// compared, order included, with the restored map's.
				string[] points = Regex.Matches(screen, "Point\\(Clone\\) \\w+ at -?\\d+,-?\\d+").Cast<Match>().Select(m => m.Value).ToArray();
				Assert.InRange(points.Length, 16, 30);
				// The boss is the last point listed, 3456 pixels right of the Start: 32 units at
				// 108 pixels a unit.
				Assert.EndsWith(" Boss at 4416,540", points.Last());

				RogueliteData map = SavedMap(player);
				// One printed point per saved point setting.
				Assert.Equal(points.Length, map.objectSettings.Count);
				Assert.Equal(20, map.fuel);
				Assert.Equal(1, map.currentNumberMap);
				// The start point is reached, and through its lines its neighbours can be.
				Assert.Contains(map.lineSettings, l => l.idStartPoint == 0 && map.objectSettings[l.idEndPoint].isActive);

				// A second Player start on the same data folder: Continue must rebuild the very
				// same points at the same positions.
				string restored = PlayerRun.LastScreen(player.Run(Commands(ContinueRun, "screen")));
				Assert.Equal(points, Regex.Matches(restored, "Point\\(Clone\\) \\w+ at -?\\d+,-?\\d+").Cast<Match>().Select(m => m.Value).ToArray());
				Assert.Equal("20", Text(restored, "Top/Fuel"));
				// The help opens on the first visit only.
				Assert.Contains("button   Roguelite/Canvas/Help/Window/Close", output);
				Assert.DoesNotContain("Help/Window", screen);
				Assert.DoesNotContain("Help/Window", restored);
			}
		}

		[Fact]
		public void ClickingANeighbourJumpsThereForTwoFuel()
		{
			using (PlayerRun player = new PlayerRun())
			{
				WriteSave(player, SmallMap());
				// Empty (point 3) is a neighbour of Start; the 2.5 s wait lets the ship finish its
				// move before the screen is read.
				string output = player.Run(Commands(ContinueRun, CloseHelp, Empty, Click, "wait 2.5", "screen"));
				Assert.Contains("MoveToPointCommand: Execute", output);
				// The jump costs 2 fuel, though the top bar's FuelPerJump shows 3: that value is
				// the fuel per battle (see TheFuelButtonCyclesTheFuelPerBattle).
				Assert.Equal("18", Text(PlayerRun.LastScreen(output), "Top/Fuel"));
				RogueliteData map = SavedMap(player);
				Assert.Equal(3, map.pointID);
				Assert.Equal(18, map.fuel);
				Assert.Equal(1, map.stepToFinishPoint);
				// The point just reached is saved closed, as the Start is in SmallMap.
				Assert.False(map.objectSettings[3].isOpen);
			}
		}

		[Fact]
		public void PointsIgnoreClicksWhileTheHelpIsOpen()
		{
			using (PlayerRun player = new PlayerRun())
			{
				WriteSave(player, SmallMap());
				// No CloseHelp here: the same click on Empty must neither move the ship nor spend
				// fuel.
				string output = player.Run(Commands(ContinueRun, Empty, Click, "wait 2.5", "screen"));
				Assert.Contains("button   Roguelite/Canvas/Help/Window/Close", PlayerRun.LastScreen(output));
				Assert.DoesNotContain("MoveToPointCommand", output);
				Assert.Equal("20", Text(PlayerRun.LastScreen(output), "Top/Fuel"));
			}
		}

		[Fact]
		public void AResourcePointGivesFuelExpAndABonus()
		{
			using (PlayerRun player = new PlayerRun())
			{
				WriteSave(player, SmallMap());
				string output = player.Run(Commands(ContinueRun, CloseHelp, Resources, Click, "wait 2.2", "screen"));
				string screen = PlayerRun.LastScreen(output);
				Assert.Contains("ActivateResourcesPointCommand: Execute", output);
				// The fuel text reads +5 to +10: the point's 5 fuel plus a bonus of up to 5.
				Assert.Matches("text     Roguelite/Map/ResourcesText\\(Clone\\)/Count \"\\+([5-9]|10)\"", screen);
				Assert.Contains("text     Roguelite/Map/ResourcesText(Clone)/Name \"топливо\"", screen);
				RogueliteData map = SavedMap(player);
				// Worked range: 20 at the start + 5 from the point - 2 for the jump = 23 with no
				// bonus, up to 28 with a bonus of 5.
				Assert.InRange(map.fuel, 20 + 5 - 2, 20 + 5 + 5 - 2);
				// Total exp, each level counting 20, runs from the point's 2 up to 7.
				Assert.InRange(map.level * 20 + map.playerExp, 2, 2 + 5);
				// The bar must show the saved value, bonus included.
				Assert.Equal(int.Parse(Text(screen, "Top/Fuel")), map.fuel);
				Assert.False(map.objectSettings[2].isOpen);
				Assert.Equal(2, map.pointID);
			}
		}

		[Fact]
		public void TheRewardTextGoesBackToThePoolAndTheMapPlaysOn()
		{
			using (PlayerRun player = new PlayerRun())
			{
				WriteSave(player, SmallMap());
				// The texts show once the ship stops (2 s), one a second, each for 3 s.
				string output = player.Run(Commands(ContinueRun, CloseHelp, Resources, Click, "wait 7", "screen"));
				// The Player ends normally after the pooled texts have been taken back.
				Assert.Equal(0, player.ExitCode);
				string screen = PlayerRun.LastScreen(output);
				// By 7 s every reward text has gone back to its pool, so none is on the map, while
				// the fuel bar still matches the save.
				Assert.DoesNotContain("ResourcesText", screen);
				Assert.Equal(SavedMap(player).fuel.ToString(), Text(screen, "Top/Fuel"));
			}
		}

		[Fact]
		public void AnEventOffersChoicesAndTheChoiceIsApplied()
		{
			using (PlayerRun player = new PlayerRun())
			{
				WriteSave(player, SmallMap());
				string output = player.Run(Commands(ContinueRun, CloseHelp, Event, Click, "wait 0.1", "screen",
					"click Roguelite/Canvas/EventPanel/Choices/EventButton(Clone)", "wait 0.1", "screen", "click ОК", "wait 3", "screen"));
				string[] screens = PlayerRun.Screens(output);
				string intro = Text(screens[0], "EventPanel/Text");
				// Which of the two events the point holds is decided by a roll that the Player's
				// seed fixes. Both events are accepted, and the intro text, given as the
				// assertion's message, shows which one came.
				bool derelict = intro.StartsWith("Дрейфующий грузовик", StringComparison.Ordinal);
				Assert.True(derelict || intro.StartsWith("Старый маяк", StringComparison.Ordinal), intro);
				Assert.Contains(derelict ? "\"Слить топливо\"" : "\"Записать карту\"", screens[0]);
				// Screens print a newline as a backslash and an n, so the first expected text
				// turns its real newline into those two characters, while the second is already
				// written in that form.
				Assert.Equal(derelict ? "В баках нашлось топливо.\n".Replace("\n", "\\n") : "Карта открывает новые пути.\\n", Text(screens[1], "EventPanel/Text"));
				Assert.Contains("button   Roguelite/Canvas/EventPanel/Choices/EventButton(Clone) \"ОК\"", screens[1]);
				Assert.DoesNotContain("EventPanel", screens[2]);

				RogueliteData map = SavedMap(player);
				Assert.Equal(1, map.pointID);
				AdditionalData combat = Saved<AdditionalData>(player, SaveManager.ROGUELITE_PROGRESS_TAG);
				// Derelict truck: 20 - 2 for the jump + 4 from the tanks = 22. Lighthouse: the
				// re-roll count is expected at 1 + 2 = 3.
				if (derelict)
					Assert.Equal(20 - 2 + 4, map.fuel);
				else
					Assert.Equal(1 + 2, combat.resetCount);
			}
		}

		[Fact]
		public void AnEventChoiceHandsOutItsItemOrBuffAndExp()
		{
			using (PlayerRun player = new PlayerRun())
			{
				WriteSave(player, SmallMap());
				// The first choice of either event: only the one on show is there to click.
				string output = player.Run(Commands(ContinueRun, CloseHelp, Event, Click, "wait 0.1", "click \"Снять насос\"", "click \"Настроить орудия\"",
					"wait 0.1", "click ОК", "hover EquipmentButton(Clone)", "screen"));
				// Hovering the owned item's button opens its popup, whose name tells which choice
				// was made.
				string screen = PlayerRun.LastScreen(output);
				RogueliteData map = SavedMap(player);
				// The fuel pump (ThirtyTwo) comes with 5 exp; otherwise the other choice gives a
				// Pride buff for three ticks and 3 exp.
				if (map.equipment.Contains(RogueliteEquipmentName.ThirtyTwo))
				{
					Assert.Equal(5, map.playerExp);
					Assert.Equal("Топливный насос", Text(screen, "Popup/Name"));
				}
				else
				{
					RogueliteData.TempEffect buff = Assert.Single(map.tempEffects);
					Assert.Equal(RogueliteEquipmentName.BuffPride, buff.name);
					Assert.Equal(3, buff.tickCount);
					Assert.Equal(3, map.playerExp);
					Assert.Equal("Гордость", Text(screen, "Popup/Name"));
				}
				// Exp stays under 20 in both branches, so the level does not change and the bar
				// reads exp/20.
				Assert.Equal(map.playerExp + "/20", Text(screen, "Top/Exp"));
			}
		}

		[Fact]
		public void AfterAChoiceCloseHidesTheEvent()
		{
			using (PlayerRun player = new PlayerRun())
			{
				WriteSave(player, SmallMap());
				// The panel's own close button, used in place of the result's ОК.
				const string Close = "click Roguelite/Canvas/EventPanel/Close";
				string output = player.Run(Commands(ContinueRun, CloseHelp, Event, Click, "wait 0.1",
					"click Roguelite/Canvas/EventPanel/Choices/EventButton(Clone)", "wait 0.1", Close, "wait 0.1", "screen"));
				Assert.DoesNotContain("EventPanel", PlayerRun.LastScreen(output));
			}
		}

		[Fact]
		public void APortalCarriesTheShipToItsPair()
		{
			using (PlayerRun player = new PlayerRun())
			{
				WriteSave(player, SmallMap());
				// Portal (point 5) is 4.5 units below the Start: 540 - 4.5 * 108 = 54.
				string output = player.Run(Commands(ContinueRun, CloseHelp, Portal, Click, "wait 4", "screen"));
				string screen = PlayerRun.LastScreen(output);
				Assert.Contains("ActivatePortalPointCommand: Execute", output);
				// The camera follows the ship to the far portal.
				Assert.Matches("Point\\(Clone\\) Portal at 960,540", screen);
				Assert.Contains("sprite   Roguelite/Map/PlayerShip(Clone) Ship", screen);
				RogueliteData map = SavedMap(player);
				Assert.Equal(6, map.pointID);
				// Only the jump into the first portal costs fuel (20 - 2); passing to the pair is
				// free.
				Assert.Equal(18, map.fuel);
				// The boss, inactive in SmallMap, becomes active through the line from portal 6,
				// where the ship now stands.
				Assert.True(map.objectSettings[7].isActive);
			}
		}

		[Fact]
		public void ABattlePointShowsItsWaveAndStartLoadsTheHangar()
		{
			using (PlayerRun player = new PlayerRun())
			{
				WriteSave(player, SmallMap());
				// Clicking the battle point only opens WaveInfo; Move flies there without
				// fighting, and Start then loads the hangar.
				string output = player.Run(Commands(ContinueRun, CloseHelp, Battle, Click, "wait 0.1", "screen",
					"click Roguelite/Canvas/WaveInfo/Move", "wait 2.5", "screen", "click Roguelite/Canvas/WaveInfo/Start", "wait 2", "screen"));
				string[] screens = PlayerRun.Screens(output);
				Assert.Equal("Дозор", Text(screens[0], "WaveInfo/Name"));
				// The wave's exp and its single star come from the point's exp 4 and starCount 1.
				Assert.Equal("4", Text(screens[0], "WaveInfo/Exp"));
				Assert.Contains("image    Roguelite/Canvas/WaveInfo/Stars/Star(Clone) Star", screens[0]);
				Assert.Contains("button   Roguelite/Canvas/WaveInfo/Move", screens[0]);
				Assert.Contains("button   Roguelite/Canvas/WaveInfo/Start \"Начать бой\"", screens[0]);
				Assert.Equal("18", Text(screens[1], "Top/Fuel"));
				// Once the ship is at the point, the panel no longer offers Move.
				Assert.DoesNotContain("WaveInfo/Move", screens[1]);
				Assert.StartsWith(" (Constructor)", screens[2]);
				// The hangar rolls its gear for the battle point's wave.
				Assert.Contains("text     Constructor/Canvas/Wave/Name \"Дозор\"", screens[2]);

				RogueliteData map = SavedMap(player);
				Assert.Equal(4, map.pointID);
				// waveID takes the point's waveOrEventNumber.
				Assert.Equal(3, map.waveID);
				// Start moves to the point again (2) and spends the fuel per battle (3).
				Assert.Equal(18 - 2 - 3, map.fuel);
			}
		}

		/// <summary>The save the map's Start button leaves for a battle on the battle point (4): the point, its weather, and
		/// the ship; Continue → Roguelite, then the combat scene is loaded as the hangar's Start loads it.</summary>
		static string[] BattleUnder(PlayerRun player, WeatherConditions weather, RogueliteData map)
		{
			// The ship is placed on the battle point itself, so Continue opens the map there;
			// WriteSave then carries the weather in the combat entry, and the ship goes under the
			// map's ship tag.
			map.pointID = 4;
			WriteSave(player, map, new AdditionalData { gameMode = GameMode.Story, weatherConditions = weather });
			player.Saves().Save(new ShipData { fighter = FighterNames.Crusader, firstGun = GunNames.Condemnation }, player.SavePath, SaveManager.ROGUELITE_SHIP_TAG);
			// The combat scene is loaded directly by command rather than through the map's and the
			// hangar's Start buttons; Space is pressed once it has loaded.
			return Commands(ContinueRun, "load Combat", "wait 3", "press Space");
		}

		/// <summary>Each weather works on the battle (with item 29's wall) until the win keys end it; the win is sent once: the
		/// point's exp is granted once and the dialog's button takes the ship back to the map, its saved gear unchanged.</summary>
		[Theory]
		[InlineData(WeatherConditions.SolarWind)]
		[InlineData(WeatherConditions.NaniteSwarms)]
		[InlineData(WeatherConditions.ConcentratedDarkMatter)]
		[InlineData(WeatherConditions.AcceleratedTimeZone)]
		[InlineData(WeatherConditions.DerelictFactory)]
		[InlineData(WeatherConditions.WarpedReality)]
		[InlineData(WeatherConditions.GravitationalPull)]
		[InlineData(WeatherConditions.SoulVortex)]
		[InlineData(WeatherConditions.ThickInterference)]
		[InlineData(WeatherConditions.DustCloud)]
		public void UnderEachWeatherTheBattleRunsAndEndsOnce(WeatherConditions weather)
		{
			using (PlayerRun player = new PlayerRun())
			{
				RogueliteData map = SmallMap();
				// TwentyNine is the owned item whose wall takes part in every weather's battle.
				map.equipment.Add(RogueliteEquipmentName.TwentyNine);
				// After 3 s the combat screen is read. Holding LeftShift and W while pressing N
				// ends the battle as a win, and the modal's button goes back to the map.
				string output = player.Run(Commands(BattleUnder(player, weather, map), "wait 3", "screen", "hold LeftShift", "hold W", "press N",
					"release W", "release LeftShift", "wait 4", "click Canvas/HorizontalModal/Buttons/ModalButton(Clone)", "wait 3", "screen"));
				string[] screens = PlayerRun.Screens(output);
				Assert.StartsWith(" (Combat)", screens[0]);
				Assert.Contains("sprite   EnemyFormation/", screens[0]);
				Assert.DoesNotContain("Exception", output);
				Assert.DoesNotContain("Error", output);
				// A single grant of the point's 4 exp proves the win was sent only once.
				Assert.Single(Regex.Matches(output, "RogueliteData: Add exp - 4").Cast<Match>());
				Assert.StartsWith(" (Roguelite)", screens[1]);
				// The saved ship is the one the battle began with, though Warped Reality fought it with random gear.
				ShipData ship = Saved<ShipData>(player, SaveManager.ROGUELITE_SHIP_TAG);
				// Both fields are compared in one assertion; the shield stays Null, as in the
				// saved ShipData.
				Assert.Equal(new object[] { GunNames.Condemnation, ShieldNames.Null }, new object[] { ship.firstGun, ship.shield });
			}
		}

		[Fact]
		public void TheSolarWindBlowsTheWaveAwayWhenItsCountdownEndsAndTheWinComesOnce()
		{
			using (PlayerRun player = new PlayerRun())
			{
				// No win keys here: 20 s of waiting lets the solar wind's countdown run out and
				// end the battle on its own.
				string output = player.Run(Commands(BattleUnder(player, WeatherConditions.SolarWind, SmallMap()), "wait 3", "screen", "wait 20", "screen",
					"click Canvas/HorizontalModal/Buttons/ModalButton(Clone)", "wait 3", "screen"));
				string[] screens = PlayerRun.Screens(output);
				// 15 s of the battle's time (at its speed of 1.5) count down on the HUD, then the wind explodes the wave, which
				// the ship never fires at.
				Assert.Contains("text     Canvas/HUD/Buffs/SolarWindCounter/Count \"8\"", screens[0]);
				Assert.Contains("sprite   EnemyFormation/", screens[0]);
				Assert.Contains("text     Canvas/HUD/Buffs/SolarWindCounter/Count \"0\"", screens[1]);
				Assert.Contains("text     Canvas/HorizontalModal/Caption \"Победа\"", screens[1]);
				Assert.Single(Regex.Matches(output, "RogueliteData: Add exp - 4").Cast<Match>());
				Assert.StartsWith(" (Roguelite)", screens[2]);
				// Level 0 with the 4 exp granted once gives 4/20; a second grant would show 8/20.
				Assert.Equal("4/20", Text(screens[2], "Top/Exp"));
			}
		}

		[Fact]
		public void StartIsOfferedOnlyForABattlePointInReach()
		{
			using (PlayerRun player = new PlayerRun())
			{
				WriteSave(player, SmallMap());
				// Zoomed out (see the wheel's test): the battle point next to the ship, then, the pointer across the
				// panel (which holds the points while under it) and off, the far boss.
				string output = player.Run(Commands(ContinueRun, CloseHelp, "scroll -1", "wait 0.5", "mouse 420 360", Click, "wait 0.1", "screen",
					"hover Roguelite/Canvas/WaveInfo", "hover Roguelite/Map", "mouse 1680 540", Click, "wait 0.1", "screen"));
				string[] screens = PlayerRun.Screens(output);
				Assert.Contains("button   Roguelite/Canvas/WaveInfo/Start \"Начать бой\"", screens[0]);
				// The boss's WaveInfo shows its unset exp as 0 and offers no Start, since it is
				// not in reach of the ship at Start.
				Assert.Equal("0", Text(screens[1], "WaveInfo/Exp"));
				Assert.DoesNotContain("WaveInfo/Start", screens[1]);
			}
		}

		[Fact]
		public void TheFuelButtonCyclesTheFuelPerBattle()
		{
			using (PlayerRun player = new PlayerRun())
			{
				WriteSave(player, SmallMap());
				const string FuelButton = "click Roguelite/Canvas/Top/FuelPerJump";
				// The fourth click is not followed by a screen; the wait gives it time to reach
				// the save.
				string output = player.Run(Commands(ContinueRun, CloseHelp, FuelButton, "screen", FuelButton, "screen", FuelButton, "screen", FuelButton, "wait 0.5"));
				string[] screens = PlayerRun.Screens(output);
				// From the starting 3 the button goes to 4, then 1, then 3, and the fourth click
				// saves 4 again.
				Assert.Equal(new[] { "4", "1", "3" }, screens.Select(s => Text(s, "Top/FuelPerJump")).ToArray());
				Assert.Equal(4, SavedMap(player).consumptionFuel);
			}
		}

		[Fact]
		public void LowFuelCapsTheFuelPerBattle()
		{
			using (PlayerRun player = new PlayerRun())
			{
				RogueliteData map = SmallMap();
				map.fuel = 2;
				WriteSave(player, map);
				string output = player.Run(Commands(ContinueRun, CloseHelp, "screen", "click Roguelite/Canvas/Top/FuelPerJump", "screen"));
				string[] screens = PlayerRun.Screens(output);
				// With only 2 fuel, the default of 3 is shown capped at 2.
				Assert.Equal("2", Text(screens[0], "Top/FuelPerJump"));
				// With no more fuel than the spend, the button goes back to 1.
				Assert.Equal("1", Text(screens[1], "Top/FuelPerJump"));
			}
		}

		[Fact]
		public void TheWheelZoomsOutTheDragPansAndTheRecentreButtonReturnsToTheShip()
		{
			using (PlayerRun player = new PlayerRun())
			{
				WriteSave(player, SmallMap());
				const string Recentre = "click Roguelite/Canvas/Top/Recentre";
				string output = player.Run(Commands(ContinueRun, CloseHelp, "scroll -1", "wait 0.5", "screen", "scroll 1", "wait 0.5", Recentre, "screen",
					"hover Roguelite/Map", "mouse 960 540", "hold Mouse0", "mouse 1020 540", "release Mouse0", "wait 1", "screen", Recentre, "screen"));
				string[] screens = PlayerRun.Screens(output);
				// Zoomed out (orthographic size 12: 45 pixels a unit) over the middle of the map (x from -10 to 22),
				// the far boss is in sight.
				Assert.Contains("Point(Clone) Start at 240,540", screens[0]);
				// Boss (22,0) at 960 + (22 - 6) * 45 = 1680; with the Start at 240, the camera
				// centre is at x = -10 + 720 / 45 = 6, the map's middle.
				Assert.Contains("Point(Clone) Boss at 1680,540", screens[0]);
				// Scrolling back and clicking Recentre centre the Start again at the default zoom.
				Assert.Contains("Point(Clone) Start at 960,540", screens[1]);
				// Off the top bar (which stops the camera under the pointer), dragged 60 pixels to the right: the camera
				// moves 6 units right.
				Assert.Contains("Point(Clone) Start at 312,540", screens[2]);
				// The drag moved the Start 648 pixels left, 6 units at 108 pixels a unit: 960 -
				// 648 = 312; Recentre puts it back at 960.
				Assert.Contains("Point(Clone) Start at 960,540", screens[3]);
			}
		}

		[Fact]
		public void HoveringAnOwnedItemShowsWhatItDoes()
		{
			using (PlayerRun player = new PlayerRun())
			{
				RogueliteData map = SmallMap();
				map.equipment.Add(RogueliteEquipmentName.ThirtyTwo);
				WriteSave(player, map);
				string screen = PlayerRun.LastScreen(player.Run(Commands(ContinueRun, CloseHelp, "hover EquipmentButton(Clone)", "screen")));
				Assert.Equal("Топливный насос", Text(screen, "Popup/Name"));
				Assert.Equal("+1 топливо с каждой ресурсной точки.", Text(screen, "Popup/Scroll/Description"));
			}
		}

		[Fact]
		public void AResourceBuffHasItsIconNameAndText()
		{
			using (PlayerRun player = new PlayerRun())
			{
				RogueliteData map = SmallMap();
				map.tempEffects.Add(new RogueliteData.TempEffect(RogueliteEquipmentName.BuffPoise, 3));
				WriteSave(player, map);
				string screen = PlayerRun.LastScreen(player.Run(Commands(ContinueRun, CloseHelp, "hover EquipmentButton(Clone)", "screen")));
				// The button's sprite is named after the buff, so the buff shows its own icon.
				Assert.Contains("EquipmentButton(Clone) BuffPoise", screen);
				Assert.Equal("Выдержка", Text(screen, "Popup/Name"));
				Assert.Equal("+1 к выдержке на несколько боёв.", Text(screen, "Popup/Scroll/Description"));
			}
		}

		[Fact]
		public void OutOfFuelTheRunIsLostAndItsButtonLeadsToTheMainMenu()
		{
			using (PlayerRun player = new PlayerRun())
			{
				RogueliteData map = SmallMap();
				// With no fuel, the run is lost as soon as the map opens; no jump is needed.
				map.fuel = 0;
				WriteSave(player, map);
				string output = player.Run(Commands(ContinueRun, CloseHelp, "screen", "click Roguelite/Canvas/EndGame/ToMainMenu", "wait 2", "screen"));
				string[] screens = PlayerRun.Screens(output);
				Assert.Contains("image    Roguelite/Canvas/EndGame Jessy Illustration 3", screens[0]);
				// A lost run ends without the score panel that PastTheThirdMapTheScoreIsShown
				// checks for.
				Assert.DoesNotContain("EndGame/Score", screens[0]);
				Assert.StartsWith(" (MainMenu)", screens[1]);
			}
		}

		[Fact]
		public void PastTheThirdMapTheScoreIsShown()
		{
			using (PlayerRun player = new PlayerRun())
			{
				RogueliteData map = SmallMap();
				// A save that wants a new grid after map 3: the start shows the score screen and
				// saves the map number raised to 4.
				map.needCreateNewGrid = true;
				map.currentNumberMap = 3;
				map.fuel = 10;
				map.level = 2;
				map.playerExp = 10;
				map.multiplyEnemyStat = 2;
				WriteSave(player, map);
				string screen = PlayerRun.LastScreen(player.Run(Commands(ContinueRun, CloseHelp, "screen")));
				Assert.Contains("image    Roguelite/Canvas/EndGame STORY INTRO 5", screen);
				// Exp (2 levels and 10) / 5 / 2 * 100; resources (10 fuel * 2 + 3 rerolls * 5) / 2 * 100.
				Assert.Equal("500", Text(screen, "EndGame/Score/Exp"));
				// Worked: exp (2 * 20 + 10) / 5 / 2 * 100 = 500; resources (10 * 2 + 3 * 5) / 2 *
				// 100 = 1750; total 500 + 1750 = 2250.
				Assert.Equal("1750", Text(screen, "EndGame/Score/Resources"));
				Assert.Equal("2250", Text(screen, "EndGame/Score/Total"));
				// Story, the mode that both saved entries hold.
				Assert.Equal("Режим: История", Text(screen, "EndGame/Score/GameMode"));
				Assert.Equal(4, SavedMap(player).currentNumberMap);
			}
		}
	}
}
