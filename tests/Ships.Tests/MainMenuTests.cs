/*
 * End-to-end tests of the main menu. Each test creates a disposable PlayerRun, feeds it text
 * commands such as click, hover, type, hold, press and wait, and then asserts on the text log that
 * Run returns. In that log, each "screen" command dumps the UI elements, and the lines logged
 * after it follow in the same chunk. Some tests write save data, settings or a remote settings
 * file through the run's paths before calling Run, so the game starts from that state. One test
 * sets a process-wide environment variable and clears it in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Ships.Tests
{
	public class MainMenuTests
	{
		/// <summary>
		/// Path prefix of the modal that shows both the mode choice and the difficulty choice; the
		/// assertions join it with child names and exact padded element kinds.
		/// </summary>
		const string VerticalModal = "MainMenu/Canvas/VerticalModal/";

		[Fact]
		public void NewSkirmishChoosesModeThenDifficultyAndLoadsTheHangar()
		{
			using (PlayerRun player = new PlayerRun())
			{
				// The first click opens the mode modal and the second picks a mode, which brings
				// up the difficulty caption. The third click starts the game, and the two-second
				// wait lets the loading screen give way to the Constructor scene.
				string skirmish = player.Run("click NewGame", "screen", "click Схватка", "screen", "click История", "screen", "wait 2", "screen");
				Assert.Contains("text     " + VerticalModal + "Caption \"Выберите режим игры\"", skirmish);
				Assert.Contains("button   " + VerticalModal + "Buttons/ModalButton(Clone) \"Warp Nine\"", skirmish);
				Assert.Contains("text     " + VerticalModal + "Caption \"Выберите сложность\"", skirmish);
				Assert.Contains("text     Common/Menus/LoadScreen/Loading \"Загрузка...\"", skirmish);
				Assert.Contains("LoadConstructorSceneCommand: Execute", skirmish);
				Assert.Contains("--- screen (Constructor)", skirmish);
			}
		}

		[Fact]
		public void NewRogueliteAndWarpNineLoadTheirScenes()
		{
			using (PlayerRun player = new PlayerRun())
			{
				// The hover comes before the click so that the first screen shows the mode's
				// description text.
				string roguelite = player.Run("click NewGame", "hover Рогалик", "screen", "click Рогалик", "click Испытание", "wait 2", "screen");
				Assert.Contains("text     MainMenu/Canvas/Description/Description \"Путь по звёздной карте", roguelite);
				Assert.Contains("--- screen (Roguelite)", roguelite);

				// The mode label contains a space, so it is quoted to stay one click target.
				string warpNine = player.Run("click NewGame", "click \"Warp Nine\"", "click Приключение", "wait 1", "screen");
				Assert.Contains("LoadWarpBattleCommand: Execute", warpNine);
				Assert.Contains("LoadCombatSceneCommand: Execute", warpNine);
				Assert.Contains("--- screen (Combat)", warpNine);
			}
		}

		[Fact]
		public void ContinueResumesTheRogueliteOnItsMap()
		{
			using (PlayerRun player = new PlayerRun())
			{
				// Continue opens the same vertical modal, now listing the saved modes. With no
				// roguelite save written, that mode resumes on its map.
				string fresh = player.Run("click Continue", "screen", "click Рогалик", "wait 2", "screen");
				Assert.Contains("LoadSaveGameCommand: Execute", fresh);
				Assert.Contains("button   " + VerticalModal + "Buttons/ModalButton(Clone) \"Схватка\"", fresh);
				Assert.Contains("--- screen (Roguelite)", fresh);
			}
		}

		[Fact]
		public void ContinueResumesTheHangarOfASkirmishAndOfARogueliteSavedThere()
		{
			using (PlayerRun player = new PlayerRun())
			{
				// This first Run writes nothing beforehand, so it checks that a continued skirmish
				// resumes in the hangar.
				Assert.Contains("--- screen (Constructor)", player.Run("click Continue", "click Схватка", "wait 2", "screen"));

				// A roguelite saved in the hangar resumes there.
				player.Saves().Save(new RogueliteData { isLoadConstructor = true }, player.SavePath, SaveManager.ROGUELITE_DATA_TAG);
				// This is the same command sequence that reaches the Roguelite scene in the
				// previous test; the isLoadConstructor flag saved above turns it into the
				// Constructor scene.
				Assert.Contains("--- screen (Constructor)", player.Run("click Continue", "click Рогалик", "wait 2", "screen"));
			}
		}

		[Fact]
		public void TutorialChapterLoadsItsSceneInTutorialMode()
		{
			using (PlayerRun player = new PlayerRun())
			{
				// Chapter2 is clicked while disabled, before Chapter1, so the single scene load
				// that follows comes from Chapter1 alone.
				string first = player.Run("click Tutorial", "wait 0.1", "screen", "click Chapter2", "click Chapter1", "wait 2", "screen");
				// The trailing newline anchors the end of the line, which proves Chapter1 carries
				// no "(disabled)" marker.
				Assert.Contains("button   Common/Menus/TutorialScreen/Chapters/Chapter1 \"Глава 1\"\n", first);
				Assert.Contains("button   Common/Menus/TutorialScreen/Chapters/Chapter2 \"Глава 2\" (disabled)", first);
				Assert.Contains("LoadTutorialCombatSceneCommand: Execute", first);
				Assert.DoesNotContain("LoadTutorialConstructorSceneCommand", first);
				Assert.Contains("--- screen (Combat)", first);

				// With the eight combat chapters finished the ninth opens, and it plays in the hangar.
				TutorialProgress progress = new TutorialProgress();
				// The loop marks indexes 0 through 7 as finished, eight entries, which unlocks the
				// button named Chapter9.
				for (int chapter = 0; chapter < 8; chapter++)
					progress.tutorialFinish.Add(chapter);
				player.Saves().Save(progress, player.SavePath, SaveManager.TUTORIAL_PROGRESS_TAG);
				string second = player.Run("click Tutorial", "wait 0.1", "click Chapter9", "wait 2", "screen");
				Assert.Contains("LoadTutorialConstructorSceneCommand: Execute", second);
				Assert.Contains("--- screen (Constructor)", second);
			}
		}

		[Fact]
		public void TutorialBackReturnsToTheMainMenu()
		{
			using (PlayerRun player = new PlayerRun())
			{
				string output = player.Run("click Tutorial", "click Назад", "screen");
				Assert.Contains("button   Common/Menus/MainMenuScreen/Buttons/NewGame ", output);
				Assert.DoesNotContain("TutorialScreen/Chapters", output);
			}
		}

		[Fact]
		public void DebugChordArmsTheButtonThatLoadsTheStoryScene()
		{
			using (PlayerRun player = new PlayerRun())
			{
				// The first Debug click must not leave the main menu. The five-key chord is then
				// held and released in reverse order, and the second click has to load the story
				// scene.
				string output = player.Run("click MainMenu/Canvas/Debug", "wait 1", "screen",
					"hold LeftShift", "hold LeftAlt", "hold LeftControl", "hold W", "hold N", "wait 0.1",
					"release N", "release W", "release LeftControl", "release LeftAlt", "release LeftShift",
					"click MainMenu/Canvas/Debug", "wait 1", "screen");
				// Locating the first MainMenu dump and searching only the text after it makes sure
				// the MainScene load follows the unarmed click's screen and does not precede it.
				int armed = output.IndexOf("--- screen (MainMenu)");
				Assert.True(armed >= 0, output);
				Assert.Contains("--- screen (MainScene)", output.Substring(armed));
			}
		}

		[Fact]
		public void HelpButtonOpensTheHelpScreenAndTheManualInTheOverlay()
		{
			using (PlayerRun player = new PlayerRun())
			{
				string output = player.Run("click Help", "screen", "click Manual", "click Return", "screen");
				Assert.Contains("button   Common/Menus/HelpScreen/Manual \"Руководство\"", output);
				Assert.Contains("LoadManualCommand: Execute", output);
				Assert.Contains("Steam overlay: http://steamcommunity.com/sharedfiles/filedetails/?id=1224833451", output);
				// Only the last screen chunk is kept, which is the menu as it stands after Return.
				string back = output.Substring(output.LastIndexOf("--- screen"));
				Assert.Contains("button   Common/Menus/MainMenuScreen/Buttons/NewGame ", back);
				Assert.DoesNotContain("HelpScreen", back);
			}
		}

		[Fact]
		public void ManualPageFollowsTheLocale()
		{
			using (PlayerRun player = new PlayerRun())
			{
				CommonSettings settings = new CommonSettings();
				settings.locale = Mgl.I18n.Locales.EN;
				player.Saves().Save(settings, player.SavePath, SaveManager.SETTINGS_TAG);
				// Saving English settings before the run changes the page id that the manual opens
				// in the overlay.
				Assert.Contains("Steam overlay: http://steamcommunity.com/sharedfiles/filedetails/?id=1224465739", player.Run("click Help", "click Manual"));
			}
		}

		[Fact]
		public void BugReportFormSendsTheTypedSummaryOrCancelsBackToHelp()
		{
			using (PlayerRun player = new PlayerRun())
			{
				string output = player.Run("click Help", "click BugReport", "screen", "type Summary \"The map froze\"", "click Send", "screen",
					"click BugReport", "click Cancel", "screen");
				// Chunk 0 is the open form, chunk 1 is after Send, and chunk 2 is after Cancel.
				string[] screens = PlayerRun.Screens(output);
				Assert.Contains("input    Common/BugReporting/Form/Summary \"\"", screens[0]);
				Assert.Contains("button   Common/BugReporting/Form/Send \"Отправить\"", screens[0]);
				Assert.DoesNotContain("Common/Menus/HelpScreen/", screens[0]);
				Assert.Contains("Bug report saved: ", output);
				foreach (string back in new[] { screens[1], screens[2] })
				{
					Assert.Contains("button   Common/Menus/HelpScreen/BugReport ", back);
					Assert.DoesNotContain("BugReporting/Form", back);
				}
				// Exactly one file must exist, which shows that Send writes a report and Cancel
				// writes none.
				string[] reports = Directory.GetFiles(Path.Combine(player.DataPath, "BugReports"));
				Assert.Single(reports);
				string report = File.ReadAllText(reports[0]);
				Assert.Contains("\"scene\": \"MainMenu\"", report);
				Assert.Contains("\"summary\": \"The map froze\"", report);
			}
		}

		[Fact]
		public void WithoutTheSteamClientTheManualSaysSteamIsNotRunning()
		{
			// The variable affects the whole process, so the finally block resets it to null even
			// when an assertion throws.
			Environment.SetEnvironmentVariable("STEAM_CLIENT", "off");
			try
			{
				using (PlayerRun player = new PlayerRun())
				{
					// Instead of opening the overlay, the manual shows a horizontal modal, and its
					// Close returns to the help screen.
					string[] screens = PlayerRun.Screens(player.Run("click Help", "click Manual", "screen", "click HorizontalModal/Close", "screen"));
					Assert.Contains("text     MainMenu/Canvas/HorizontalModal/Question \"Steam не запущен", screens[0]);
					Assert.DoesNotContain("HorizontalModal", screens[1]);
					Assert.Contains("button   Common/Menus/HelpScreen/Manual ", screens[1]);
				}
			}
			finally
			{
				Environment.SetEnvironmentVariable("STEAM_CLIENT", null);
			}
		}

		[Fact]
		public void CloseHidesTheChoiceBox()
		{
			using (PlayerRun player = new PlayerRun())
			{
				string[] screens = PlayerRun.Screens(player.Run("click NewGame", "screen", "click VerticalModal/Close", "screen"));
				Assert.Contains("button   " + VerticalModal + "Close \"Закрыть\"", screens[0]);
				Assert.DoesNotContain("VerticalModal", screens[1]);
				Assert.Contains("button   Common/Menus/MainMenuScreen/Buttons/NewGame ", screens[1]);
			}
		}

		[Fact]
		public void MusicOfTheMenuChangesTrackAndTheHangarPlaysItsOwn()
		{
			using (PlayerRun player = new PlayerRun())
			{
				// Between the first two dumps the menu music moves from slot 0 to slot 1. The
				// hangar's track may sit in either slot, so that check uses a digit pattern.
				string[] screens = PlayerRun.Screens(player.Run("screen", "wait 2.5", "screen", "click NewGame", "click Схватка", "click История", "wait 2", "screen"));
				Assert.Contains("sound    MusicManager[0] Menu", screens[0]);
				Assert.Contains("sound    MusicManager[1] Menu", screens[1]);
				Assert.Matches(@"sound    MusicManager\[\d\] Constructor", screens[2]);
			}
		}

		[Fact]
		public void CommunityButtonsOpenTheirPages()
		{
			using (PlayerRun player = new PlayerRun())
			{
				string output = player.Run("click Discord", "click Youtube");
				Assert.Contains("OpenURL: https://discord.gg/", output);
				Assert.Contains("OpenURL: https://www.youtube.com/", output);
			}
		}

		[Fact]
		public void NewerVersionIsToldAndDownloadOpensTheStore()
		{
			using (PlayerRun player = new PlayerRun())
			{
				// The data directory may not exist before the first run, so it is created before
				// the remote settings file is written there.
				Directory.CreateDirectory(player.DataPath);
				// A remote version of 1.1 must compare as newer than the running game, so the
				// new-version modal appears and its download button opens the store.
				File.WriteAllText(Path.Combine(player.DataPath, "RemoteSettings.json"), "{\"VersionGame\": \"1.1\"}");
				string output = player.Run("screen", "click Скачать");
				Assert.Contains("ShowNewVersionGameCommand: Execute", output);
				Assert.Contains("text     " + VerticalModal + "Caption \"Вышла новая версия игры\"", output);
				Assert.Contains("OpenURL: https://store.", output);
				// Parsing or comparing the version must not log any exception.
				Assert.DoesNotContain("Exception", output);
			}
		}

		[Fact]
		public void SameOrOlderVersionIsNotTold()
		{
			using (PlayerRun player = new PlayerRun())
			{
				Directory.CreateDirectory(player.DataPath);
				string remote = Path.Combine(player.DataPath, "RemoteSettings.json");
				// Both 0.9.9 and 1.0 must compare as not newer, so neither run may show the modal;
				// the second run reads the rewritten file.
				File.WriteAllText(remote, "{\"VersionGame\": \"0.9.9\"}");
				Assert.DoesNotContain("ShowNewVersionGameCommand", player.Run("screen"));
				File.WriteAllText(remote, "{\"VersionGame\": \"1.0\"}");
				Assert.DoesNotContain("ShowNewVersionGameCommand", player.Run("screen"));
			}
		}

		/// <summary>The main menu scene loaded again brings a second copy of the kept menus, which goes before its Start:
		/// none of its screens may answer Escape.</summary>
		[Fact]
		public void AfterAGameEscapeOnTheMainMenuScreensDoesWhatItDoesOnAFreshStart()
		{
			using (PlayerRun player = new PlayerRun())
			{
				// EnterSkirmish is extended with the escape-menu route back to MainMenu. Escape is
				// then pressed on the fresh menu, in the gallery, and on the controls screen, and
				// the whole sequence is turned into an array for Run.
				string[] screens = PlayerRun.Screens(player.Run(PlayerRun.EnterSkirmish.Concat(new[] { "click Constructor/Canvas/Menu", "wait 0.5",
					"click Common/Menus/EscMenuScreen/Buttons/MainMenu", "wait 2", "press Escape", "wait 0.1", "screen", "click Gallery", "screen", "press Escape",
					"wait 0.1", "screen", "click Help", "click Controls", "press Escape", "wait 0.1", "screen" }).ToArray()));
				Assert.Contains("Common/Menus/MainMenuScreen/Buttons/NewGame", screens[0]);
				// The gallery's Escape saves (the lines after a screen belong to its chunk) and brings the main menu back, once.
				Assert.Equal(1, GalleryTests.Count(screens[1], "Save"));
				// A second copy of the kept menus would list the NewGame button twice, so exactly
				// one matching line is required.
				Assert.Single(screens[2].Split('\n'), line => line.StartsWith("button   Common/Menus/MainMenuScreen/Buttons/NewGame "));
				Assert.Contains("Common/Menus/ControlsScreen/Return", screens[3]);
				// Escape on the controls screen must stay there and must not open the escape menu.
				Assert.DoesNotContain("EscMenuScreen", screens[3]);
			}
		}
	}
}
