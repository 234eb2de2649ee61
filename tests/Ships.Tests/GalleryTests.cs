/*
 * These tests drive the game through PlayerRun command scripts from the main menu and check the
 * printed screen dumps of the gallery, credits and characters screens. Tests that need opened
 * images write them into the save file first, with Open. Each run's output is then split by
 * PlayerRun.Screens into one chunk per "screen" command. The tests match dump lines made of a
 * padded kind column, an object path and the shown value, and Count and Thumbnails read those
 * dumps line by line.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Ships.Tests
{
	/// <summary>The main menu's gallery, credits and characters screens.</summary>
	public class GalleryTests
	{
		/// <summary>
		/// Every thumbnail clone shares this path, so dump lines can only be told apart by their
		/// order and their trailing value.
		/// </summary>
		const string Thumbnail = "Common/Menus/GalleryScreen/Scroll/Content/Thumbnail(Clone)";
		/// <summary>
		/// The padded kind column and the trailing space make Contains match this exact path and
		/// not a longer one that starts with it.
		/// </summary>
		const string FullScreen = "image    Common/Menus/GalleryScreen/FullScreen/Image ";
		const string MainMenu = "button   Common/Menus/MainMenuScreen/Buttons/NewGame ";
		/// <summary>
		/// Ends with a slash; tests append the child object's name.
		/// </summary>
		const string Profile = "Common/Menus/CharactersScreen/Profile/";

		/// <summary>
		/// Only whole lines equal to the given one are counted, so a line with a " (disabled)"
		/// suffix does not count toward the shorter form. That is how the enabled and disabled
		/// thumbnails are counted apart.
		/// </summary>
		internal static int Count(string screen, string line)
		{
			return screen.Split('\n').Count(l => l == line);
		}

		/// <summary>The sprites the gallery's thumbnails show, in order.</summary>
		static string[] Thumbnails(string screen)
		{
			// Keeps the image lines of thumbnail clones and strips the kind, the path and the
			// space, leaving the sprite name. For example, "image    …Thumbnail(Clone) Alice_1"
			// gives "Alice_1".
			return screen.Split('\n').Where(l => l.StartsWith("image    " + Thumbnail + " ")).Select(l => l.Substring(("image    " + Thumbnail + " ").Length)).ToArray();
		}

		/// <summary>Opens images as the game keeps them: a GlobalNovelData under SaveManager.GLOBAL_TAG in the save file.</summary>
		static void Open(PlayerRun player, params string[] images)
		{
			// The entry is written before player.Run in every test that calls this.
			GlobalNovelData opened = new GlobalNovelData();
			opened.openedImages.AddRange(images);
			player.Saves().Save(opened, player.SavePath, SaveManager.GLOBAL_TAG);
		}

		[Fact]
		public void GalleryShowsOpenedImagesAndOpensOneFullScreen()
		{
			using (PlayerRun player = new PlayerRun())
			{
				Open(player, "Alice_1", "Tutorial_2");
				// Three "screen" commands give three chunks: the gallery, the opened image and the
				// main menu after Return.
				string output = player.Run("click Gallery", "screen", "click " + Thumbnail, "screen", "click Return", "screen");
				string[] screens = PlayerRun.Screens(output);
				Assert.Equal(3, screens.Length);

				// One thumbnail per illustration of every key (two each shipped), the opened ones in the order loaded.
				string[] thumbnails = Thumbnails(screens[0]);
				Assert.True(thumbnails.Length >= 18);
				// Dropping the locked "NotAvailable" sprites leaves only the opened names, in
				// their shown order.
				Assert.Equal(new[] { "Alice_1", "Tutorial_2" }, thumbnails.Where(t => t != "NotAvailable"));
				// Locked thumbnails are disabled buttons with empty text. With 18 thumbnails, for
				// example, that is 16 disabled buttons and 2 enabled ones.
				Assert.Equal(thumbnails.Length - 2, Count(screens[0], "button   " + Thumbnail + " \"\" (disabled)"));
				Assert.Equal(2, Count(screens[0], "button   " + Thumbnail + " \"\""));
				Assert.DoesNotContain(FullScreen, screens[0]);

				// The click went to the last thumbnail (the Player's pick among same-named objects): Tutorial_2.
				Assert.Contains(FullScreen + "Tutorial_2", screens[1]);

				Assert.Contains(MainMenu, screens[2]);
				Assert.DoesNotContain("GalleryScreen", screens[2]);
				// Opening the gallery saves the slot: its story entry is in the file beside the opened images.
				Assert.Contains("\"sid\":\"novel\"", File.ReadAllText(player.SavePath));
				Assert.DoesNotContain("Exception", output);
			}
		}

		[Fact]
		public void WithNothingOpenedEveryImageIsLockedAndCannotBeOpened()
		{
			using (PlayerRun player = new PlayerRun())
			{
				// The click lands on a disabled thumbnail, so no full-screen image may appear.
				string output = player.Run("click Gallery", "click " + Thumbnail, "screen");
				string screen = PlayerRun.Screens(output).Single();
				string[] thumbnails = Thumbnails(screen);
				Assert.True(thumbnails.Length >= 18);
				Assert.All(thumbnails, t => Assert.Equal("NotAvailable", t));
				Assert.Equal(thumbnails.Length, Count(screen, "button   " + Thumbnail + " \"\" (disabled)"));
				Assert.DoesNotContain(FullScreen, screen);
				Assert.DoesNotContain("Exception", output);
			}
		}

		[Fact]
		public void EscClosesTheFullScreenImageFirstThenTheMenuActionLeavesTheGallery()
		{
			using (PlayerRun player = new PlayerRun())
			{
				Open(player, "Tutorial_2");
				// The first Escape closes only the full-screen image; the second leaves the
				// gallery for the main menu.
				string[] screens = PlayerRun.Screens(player.Run("click Gallery", "click " + Thumbnail, "press Escape", "screen", "press Escape", "screen"));
				Assert.DoesNotContain(FullScreen, screens[0]);
				Assert.Contains("image    " + Thumbnail + " Tutorial_2", screens[0]);
				Assert.Contains(MainMenu, screens[1]);
				Assert.DoesNotContain("GalleryScreen", screens[1]);
			}
		}

		[Fact]
		public void AnIllustrationSeenInTheStoryOpensInTheGalleryAndTheOthersStayLocked()
		{
			using (PlayerRun player = new PlayerRun())
			{
				// Plays into the story until the illustration is shown, then returns to the main
				// menu through Options before opening the gallery.
				string output = player.Run("load MainScene", "press F1", "wait 1", "click AliceRoom", "wait 1", "press Mouse0", "wait 1",
					"click Options", "click \"Main menu\"", "wait 1", "click Gallery", "screen");
				string[] thumbnails = Thumbnails(PlayerRun.Screens(output).Single());
				Assert.True(thumbnails.Length >= 19);
				Assert.Equal(new[] { "Alice Illustration 1" }, thumbnails.Where(t => t != "NotAvailable"));
				// The save holds exactly the one name that the unlocked thumbnail shows.
				Assert.Equal(new[] { "Alice Illustration 1" }, player.Saves().Load<GlobalNovelData>(player.SavePath, SaveManager.GLOBAL_TAG).openedImages);
			}
		}

		[Fact]
		public void LeavingTheGalleryByReturnOrEscapeSaves()
		{
			using (PlayerRun player = new PlayerRun())
			{
				// The gallery is left once by Return and once by Escape. The short wait lets the
				// Escape take effect before the dump.
				string[] screens = PlayerRun.Screens(player.Run("click Gallery", "screen", "click Return", "screen", "click Gallery", "press Escape", "wait 0.1", "screen"));
				Assert.Equal(3, screens.Length);
				// Opening the gallery the first time saves too; each chunk holds what came after its screen.
				Assert.Equal(1, Count(screens[0], "Save"));
				Assert.Contains(MainMenu, screens[1]);
				Assert.Equal(1, Count(screens[1], "Save"));
				Assert.Contains(MainMenu, screens[2]);
			}
		}

		[Fact]
		public void CreditsOpenAndReturnCloses()
		{
			using (PlayerRun player = new PlayerRun())
			{
				string[] screens = PlayerRun.Screens(player.Run("click Credits", "screen", "click Return", "screen"));
				Assert.Contains("text     Common/Menus/CreditsScreen/Title \"Авторы\"", screens[0]);
				Assert.Contains("text     Common/Menus/CreditsScreen/Thanks \"Спасибо, что играете!\"", screens[0]);
				Assert.DoesNotContain(MainMenu, screens[0]);
				Assert.Contains(MainMenu, screens[1]);
				Assert.DoesNotContain("CreditsScreen", screens[1]);
			}
		}

		[Fact]
		public void TheMenuActionClosesTheCreditsOnlyWhileTheyAreShown()
		{
			using (PlayerRun player = new PlayerRun())
			{
				// The first Escape closes the credits; the second, already on the main menu, must
				// leave the menu showing.
				string[] screens = PlayerRun.Screens(player.Run("click Credits", "press Escape", "screen", "press Escape", "screen"));
				Assert.Contains(MainMenu, screens[0]);
				Assert.DoesNotContain("CreditsScreen", screens[0]);
				Assert.Contains(MainMenu, screens[1]);
			}
		}

		[Fact]
		public void CharactersShowAProfileNextShowsTheFollowingOneAndReturnCloses()
		{
			using (PlayerRun player = new PlayerRun())
			{
				string[] screens = PlayerRun.Screens(player.Run("click Characters", "screen", "click Next", "screen", "click Return", "screen"));
				Assert.Contains("image    " + Profile + "Portrait Alice", screens[0]);
				Assert.Contains("text     " + Profile + "Name \"Алиса\"", screens[0]);
				Assert.Contains("text     " + Profile + "Info \"Досье Алисы.\"", screens[0]);
				Assert.Contains("image    " + Profile + "Portrait Milly", screens[1]);
				Assert.Contains("text     " + Profile + "Name \"Милли\"", screens[1]);
				Assert.Contains("text     " + Profile + "Info \"Досье Милли.\"", screens[1]);
				Assert.Contains(MainMenu, screens[2]);
				Assert.DoesNotContain("CharactersScreen", screens[2]);
			}
		}

		[Fact]
		public void CharacterProfilesWrapAroundBothWays()
		{
			using (PlayerRun player = new PlayerRun())
			{
				// From the first profile, Previous wraps around to the last one (Саша), and Next
				// from there wraps back to Алиса.
				string[] screens = PlayerRun.Screens(player.Run("click Characters", "click Previous", "screen", "click Next", "screen"));
				Assert.Contains("text     " + Profile + "Name \"Саша\"", screens[0]);
				Assert.Contains("text     " + Profile + "Name \"Алиса\"", screens[1]);
			}
		}
	}
}
