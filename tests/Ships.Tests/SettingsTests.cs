/*
 * Plays the main menu's settings and controls screens in the Player and checks each change in up
 * to three places: on the printed screen, in the CommonSettings that run saved, and on the screen
 * of a later run that reads that save. Runs of one PlayerRun share a data folder, so a second Run
 * starts from the first one's save. SavedSettings is called only after a Run has ended. Screen
 * lines are matched by the control kind, padded, then the full object path built from the two
 * prefixes, then the shown value.
 */
using System;
using Xunit;

namespace Ships.Tests
{
	/// <summary>The settings and controls screens of the main menu: each job typed into the Player, its
	/// result read on the screen, in the log, or in the save the game wrote (through SaveManager.Load).</summary>
	public class SettingsTests
	{
		const string Settings = "Common/Menus/SettingsScreen/";
		/// <summary>
		/// Each row is named by its action and holds MainKey, AlternativeKey and GamePadKey
		/// buttons.
		/// </summary>
		const string Rows = "Common/Menus/ControlsScreen/Rows/";

		/// <summary>The settings the Player's run wrote to its save, read by the game's SaveManager.Load.</summary>
		static CommonSettings SavedSettings(PlayerRun player)
		{
			// Saves() only points SaveManager at this run's save folder, so the settings read are
			// the ones the Player's last run wrote.
			return player.Saves().Load<CommonSettings>(player.SavePath, SaveManager.SETTINGS_TAG);
		}

		[Fact]
		public void DisplayChangesApplyAndAreReadAtTheNextRun()
		{
			using (PlayerRun player = new PlayerRun())
			{
				// Picks the 1280x720 60Hz resolution and Medium quality, and flips window mode and
				// VSync from their defaults. VSync starts on, as the language test's screen shows.
				string first = player.Run("click Settings", "click Resolution", "click \"1280x720 60Hz\"", "click Quality", "click Medium",
					"click WindowMode", "click VSync", "screen");
				Assert.Contains("dropdown " + Settings + "Resolution \"1280x720 60Hz\"", first);
				Assert.Contains("text     " + Settings + "ResolutionWarning \"Новое разрешение применено\"", first);
				Assert.Contains("dropdown " + Settings + "Quality \"Medium\"", first);

				// The next start applies the save to Screen and QualitySettings; the screen shows what they hold.
				string second = player.Run("click Settings", "screen");
				Assert.Contains("dropdown " + Settings + "Resolution \"1280x720 60Hz\"", second);
				Assert.Contains("dropdown " + Settings + "Quality \"Medium\"", second);
				Assert.Contains("toggle   " + Settings + "WindowMode [x]", second);
				Assert.Contains("toggle   " + Settings + "VSync [ ]", second);
				// The warning belongs only to the run that changed the resolution.
				Assert.DoesNotContain("ResolutionWarning", second);
				Assert.DoesNotContain("Exception", first + second);
			}
		}

		[Fact]
		public void VolumeSlidersStoreDecibels()
		{
			using (PlayerRun player = new PlayerRun())
			{
				// A click lands on the middle of a slider, so both clicked sliders show 0.5 while
				// the untouched ones stay at 1.
				string output = player.Run("click Settings", "click MasterVolume", "click UIVolume", "screen");
				Assert.Contains("slider   " + Settings + "MasterVolume 0.5 (0.0001..1)", output);
				Assert.Contains("slider   " + Settings + "MusicVolume 1 (0.0001..1)", output);

				CommonSettings saved = SavedSettings(player);
				// A click on the middle of a slider running from 0.0001 to 1.
				double middle = 20 * Math.Log10((0.0001 + 1) / 2);
				// (0.0001 + 1) / 2 = 0.50005, and 20 * log10(0.50005) is about -6.020 dB; the
				// check holds to three decimals.
				Assert.Equal(middle, saved.masterVolume, 3);
				Assert.Equal(middle, saved.uiVolume, 3);
				// An untouched slider at 1 is stored as 20 * log10(1) = 0 dB.
				Assert.Equal(0f, saved.bgMusicVolume);
				Assert.Equal(0f, saved.effectVolume);

				// The next run turns the stored decibels back into the slider's 0.5.
				Assert.Contains("slider   " + Settings + "MasterVolume 0.5 (0.0001..1)", player.Run("click Settings", "screen"));
			}
		}

		[Fact]
		public void LanguageRetranslatesTheScreensAndTheNextRun()
		{
			using (PlayerRun player = new PlayerRun())
			{
				// Opens the language dropdown, picks English and leaves settings. The three
				// screens show the open list, the retranslated settings screen and the main menu.
				string first = player.Run("click Settings", "click Language", "screen", "click English", "screen", "click Return", "screen");
				Assert.Contains("toggle   " + Settings + "Language/Dropdown List/Item 1: English [ ] \"English\"", first);
				// A dropdown line prints its shown option and then, after "of", its option texts
				// separated by bars.
				Assert.Contains("dropdown " + Settings + "Language \"English\" of Русский | English |  ", first);
				Assert.Contains("text     " + Settings + "Title \"Settings\"", first);
				Assert.Contains("toggle   " + Settings + "VSync [x] \"VSync\"", first);
				Assert.Contains("button   Common/Menus/MainMenuScreen/Buttons/NewGame \"New Game\"", first);

				// The second run starts on the main menu already in English, and the controls
				// rows' headers follow the saved language too.
				string second = player.Run("screen", "click Settings", "click Controls", "screen");
				Assert.Contains("button   Common/Menus/MainMenuScreen/Buttons/NewGame \"New Game\"", second);
				Assert.Contains("text     " + Rows + "SoulFire/Header \"Soul fire\"", second);
			}
		}

		[Fact]
		public void HudTogglesAreSaved()
		{
			using (PlayerRun player = new PlayerRun())
			{
				// Both toggles flip from their defaults: the pause hint turns on and damage
				// numbers turn off.
				string output = player.Run("click Settings", "click PauseHint", "click DamageNumbers", "screen");
				Assert.Contains("toggle   " + Settings + "PauseHint [x]", output);
				Assert.Contains("toggle   " + Settings + "DamageNumbers [ ]", output);

				CommonSettings saved = SavedSettings(player);
				Assert.True(saved.isNeedSwitchStartHintOff);
				Assert.False(saved.isShowDamageUI);

				// Common.Awake turns damage numbers on again at every start.
				string next = player.Run("click Settings", "screen");
				Assert.Contains("toggle   " + Settings + "PauseHint [x]", next);
				Assert.Contains("toggle   " + Settings + "DamageNumbers [x]", next);
			}
		}

		[Fact]
		public void ResetReturnMenuKeyAndExit()
		{
			using (PlayerRun player = new PlayerRun())
			{
				string output = player.Run("click Settings", "click MasterVolume", "click Quality", "click Low", "click Reset", "screen",
					"click Return", "screen", "click Settings", "press Escape", "screen", "click Settings", "click Exit", "screen");
				string[] screens = output.Split(new[] { "--- screen" }, StringSplitOptions.None);
				// Four pieces: the leading text and the screens after Reset, Return and Escape; no
				// piece follows Exit.
				Assert.Equal(4, screens.Length);
				// Reset undoes the volume click and the Low quality pick, bringing the master
				// slider back to 1 and quality back to Ultra.
				Assert.Contains("slider   " + Settings + "MasterVolume 1 (0.0001..1)", screens[1]);
				Assert.Contains("dropdown " + Settings + "Quality \"Ultra\"", screens[1]);
				// Return and the Escape key each leave settings for the main menu.
				Assert.DoesNotContain(Settings, screens[2]);
				Assert.Contains("Common/Menus/MainMenuScreen/Buttons/NewGame", screens[2]);
				Assert.DoesNotContain(Settings, screens[3]);
				Assert.Contains("Common/Menus/MainMenuScreen/Buttons/NewGame", screens[3]);
				// Exit quits: the Player ends before the last screen command.
				Assert.Equal(0, player.ExitCode);
			}
		}

		[Fact]
		public void ControlsReturnGoesBackToSettings()
		{
			using (PlayerRun player = new PlayerRun())
			{
				// The full path picks the controls screen's own Return button.
				string output = player.Run("click Settings", "click Controls", "click Common/Menus/ControlsScreen/Return", "screen");
				Assert.Contains("button   " + Settings + "Controls", output);
				// The settings screen is back with its Controls button, and no control row is left
				// on the last screen.
				Assert.DoesNotContain(Rows, output.Substring(output.LastIndexOf("--- screen")));
			}
		}

		[Fact]
		public void RebindingSwapsAKeyAndTheNextRunLoadsIt()
		{
			using (PlayerRun player = new PlayerRun())
			{
				// After the key button is clicked, the next key press becomes the binding. Q
				// starts as SecondSpellFire's main key, as the reset test's defaults show.
				string first = player.Run("click Settings", "click Controls", "click SoulFire/MainKey", "press Q", "screen");
				Assert.Contains("button   " + Rows + "SoulFire/MainKey \"Q\"", first);
				// Taking Q from SecondSpellFire hands it SoulFire's old key E, so the two actions
				// swap.
				Assert.Contains("button   " + Rows + "SecondSpellFire/MainKey \"E\"", first);

				// The next run loads the swap from the save.
				string second = player.Run("click Settings", "click Controls", "screen");
				Assert.Contains("button   " + Rows + "SoulFire/MainKey \"Q\"", second);
				Assert.Contains("button   " + Rows + "SecondSpellFire/MainKey \"E\"", second);
			}
		}

		[Fact]
		public void KeyOfAnotherActionTakenIntoAnEmptySlot()
		{
			using (PlayerRun player = new PlayerRun())
			{
				// F goes into SoulFire's empty alternative slot, the main key E stays, and no
				// exception is logged.
				string output = player.Run("click Settings", "click Controls", "click SoulFire/AlternativeKey", "press F", "screen");
				Assert.DoesNotContain("Exception", output);
				Assert.Contains("button   " + Rows + "SoulFire/MainKey \"E\"", output);
				Assert.Contains("button   " + Rows + "SoulFire/AlternativeKey \"F\"", output);
			}
		}

		[Fact]
		public void KeyboardAndCombatTogglesChooseTheShownKeys()
		{
			using (PlayerRun player = new PlayerRun())
			{
				// Keyboard is clicked once, then clicked again together with a Combat click, so
				// the second screen shows keyboard keys again.
				string output = player.Run("click Settings", "click Controls", "click Keyboard", "screen", "click Keyboard", "click Combat", "screen");
				string[] screens = output.Split(new[] { "--- screen" }, StringSplitOptions.None);
				// With Keyboard off, the rows show GamePadKey buttons in place of MainKey, and
				// SoulFire is listed while Menu is not.
				Assert.Contains("button   " + Rows + "SoulFire/GamePadKey \"Left Bumper\"", screens[1]);
				Assert.DoesNotContain(Rows + "SoulFire/MainKey", screens[1]);
				Assert.DoesNotContain(Rows + "Menu/", screens[1]);
				// After Combat is clicked, Menu's row shows and SoulFire's is gone.
				Assert.Contains("button   " + Rows + "Menu/MainKey \"Escape\"", screens[2]);
				Assert.DoesNotContain(Rows + "SoulFire/", screens[2]);
			}
		}

		[Fact]
		public void ResetControlsSavesTheDefaults()
		{
			using (PlayerRun player = new PlayerRun())
			{
				// A first run rebinds SoulFire to Q, so the reset in the second run starts from a
				// changed save.
				player.Run("click Settings", "click Controls", "click SoulFire/MainKey", "press Q");
				string output = player.Run("click Settings", "click Controls", "click Reset", "screen");
				Assert.Contains("button   " + Rows + "SoulFire/MainKey \"E\"", output);
				Assert.Contains("button   " + Rows + "SecondSpellFire/MainKey \"Q\"", output);
				// The saved binding string must equal the defaults, not only the shown buttons.
				Assert.Equal(Controls.defaultString, SavedSettings(player).controlSave);
			}
		}
	}
}
