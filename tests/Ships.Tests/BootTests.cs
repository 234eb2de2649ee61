/*
 * Runs the player on command scripts through PlayerRun and checks the screens it prints: the main
 * menu's labels in the saved language, and the Exit button ending the run.
 */
using System.IO;
using Mgl;
using Xunit;

namespace Ships.Tests
{
	public class BootTests
	{
		/// <summary>
		/// The label follows the trailing space, so each check appends the quoted label it expects.
		/// </summary>
		const string NewGameButton = "button   Common/Menus/MainMenuScreen/Buttons/NewGame ";

		[Fact]
		public void BootReachesTheMainMenuInTheSavedLanguage()
		{
			using (PlayerRun player = new PlayerRun())
			{
				string fresh = player.Run("screen");
				Assert.Contains(NewGameButton + "\"Новая игра\"", fresh);
				Assert.Contains("text     Common/Menus/MainMenuScreen/Version \"v1.0\"", fresh);
				Assert.DoesNotContain("Exception", fresh);

				// A save written by the game's SaveManager (encrypted) is what the next start reads and applies.
				CommonSettings settings = new CommonSettings();
				settings.locale = I18n.Locales.EN;
				player.Saves().Save(settings, player.SavePath, SaveManager.SETTINGS_TAG);
				Assert.DoesNotContain("\"locale\"", File.ReadAllText(player.SavePath));

				// A second Run on the same player reads the save just written, so the label turns
				// English.
				Assert.Contains(NewGameButton + "\"New Game\"", player.Run("screen"));
			}
		}

		[Fact]
		public void ExitButtonEndsThePlayer()
		{
			using (PlayerRun player = new PlayerRun())
			{
				string output = player.Run("click Exit", "screen");
				Assert.Contains("Quit was asked", output);
				// No screen follows, so quitting ends the run before its second command.
				Assert.DoesNotContain("--- screen", output);
				Assert.Equal(0, player.ExitCode);
			}
		}
	}
}
