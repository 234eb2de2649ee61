/*
 * Drives the game's Player through its visual-novel scenes with typed commands, then checks what
 * each `screen` command printed, what the log showed and what the save holds. Each test opens a
 * PlayerRun whose temporary data folder lasts for all of its runs and is deleted on Dispose, so a
 * second Run in the same test sees the first run's save. Output is cut at each "--- screen"
 * header. A plain Split keeps the text before the first header as element 0, while
 * PlayerRun.Screens drops it, so the same screen is at index 1 in one style and at 0 in the other.
 * The last two tests run in this process: one reflects over the novel player's types, the other
 * compares the shipped novel settings asset with what Parse produces.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Ships.Tests
{
	public class NovelTests
	{
		[Fact]
		public void NovelPlayerPlaysARoomsLinesChoicesAndEndsInTheHangar()
		{
			using (PlayerRun player = new PlayerRun())
			{
				// Clicking Cantina opens that room's novel, and each Mouse0 press moves on through
				// its lines. The waits give the game time between commands, and the quoted click
				// picks a choice by its button text.
				string output = player.Run("load VNovel", "screen", "click Cantina", "wait 1",
					"press Mouse0", "wait 0.5", "press Mouse0", "wait 1", "press Mouse0", "wait 0.5", "screen",
					"click \"Вылетаем\"", "wait 1", "press Mouse0", "wait 0.5", "press Mouse0", "wait 1", "screen");
				string[] screens = output.Split(new[] { "--- screen" }, StringSplitOptions.None);
				// Three screen commands give four pieces. Piece 0 is the log before the first
				// header, so screens[1] is the room list, screens[2] is the dialogue with its two
				// choices and screens[3] is the hangar.
				Assert.Equal(4, screens.Length);
				Assert.Contains("text     VNovel/Rooms/RoomController/Header \"Chapter 1\"", screens[1]);
				Assert.Contains("text     VNovel/Rooms/RoomController/Cantina/NotChoosen/Text \"Cantina\"", screens[1]);

				Assert.Contains("image    VNovel/Background Story Cantina", screens[2]);
				Assert.Contains("sprite   VNovel/Characters/Character(Clone) A1", screens[2]);
				Assert.Contains("sprite   VNovel/Characters/Character(Clone) M1", screens[2]);
				Assert.Contains("text     VNovel/TextPanel/Dialog \"Двигатели прогреты.\"", screens[2]);
				Assert.Contains("button   VNovel/ButtonsPanel/Buttons/ChoiceButton(Clone) \"Вылетаем\"", screens[2]);
				Assert.Contains("button   VNovel/ButtonsPanel/Buttons/ChoiceButton(Clone) \"Остаёмся в порту\"", screens[2]);

				// This is checked on the whole output, since the command's log line is printed
				// between the second and third screens.
				Assert.Contains("LoadConstructorSceneCommand: Execute", output);
				// Each piece starts with the scene name printed after its header, here the
				// hangar's Constructor scene.
				Assert.StartsWith(" (Constructor)", screens[3]);
			}
		}

		[Fact]
		public void EachRoomPlaysItsOwnNovelAndEveryChoiceEndsInTheHangar()
		{
			using (PlayerRun player = new PlayerRun())
			{
				// One run plays two rooms: the second choice in the Cantina, then VNovel is loaded
				// again to play AliceRoom's novel.
				string output = player.Run("load VNovel", "click Cantina", "wait 1",
					"press Mouse0", "wait 0.5", "press Mouse0", "wait 1", "press Mouse0", "wait 0.5",
					"click \"Остаёмся в порту\"", "wait 1", "press Mouse0", "wait 0.5", "screen", "press Mouse0", "wait 1", "screen",
					"load VNovel", "click AliceRoom", "wait 1", "press Mouse0", "wait 0.5", "screen", "press Mouse0", "wait 1", "screen");
				// Screens drops the text before the first header, so index 0 is the first screen
				// and four screen commands give length 4.
				string[] screens = PlayerRun.Screens(output);
				Assert.Equal(4, screens.Length);
				Assert.Contains("text     VNovel/TextPanel/Dialog \"Сегодня остаёмся в порту.\"", screens[0]);
				// The hangar load is logged after this screen was printed but before the next
				// header, so its line lands in this piece.
				Assert.Contains("LoadConstructorSceneCommand: Execute", screens[0]);
				Assert.StartsWith(" (Constructor)", screens[1]);

				Assert.Contains("image    VNovel/Background Story Hangar", screens[2]);
				Assert.Contains("text     VNovel/TextPanel/Dialog \"Заходи, капитан. В ангаре сегодня тихо.\"", screens[2]);
				Assert.Contains("LoadConstructorSceneCommand: Execute", screens[2]);
				Assert.StartsWith(" (Constructor)", screens[3]);
			}
		}

		[Fact]
		public void LeavingTheStorySceneForTheMainMenuTakesTheNovelAlong()
		{
			using (PlayerRun player = new PlayerRun())
			{
				// F1 comes before the Cantina click, in place of the intro clicks the full-story
				// test makes. Options and Main menu then leave the story scene.
				string output = player.Run("load MainScene", "press F1", "wait 1", "click Cantina", "wait 1", "screen",
					"click Options", "click \"Main menu\"", "wait 1", "screen");
				string[] screens = PlayerRun.Screens(output);
				Assert.Contains("text     Vinoma/GUI/Dialogue \"Добро пожаловать в кантину, капитан.\"", screens[0]);
				Assert.StartsWith(" (MainMenu)", screens[1]);
				Assert.Contains("button   Common/Menus/MainMenuScreen/Buttons/NewGame ", screens[1]);
				// No object under Vinoma may be left in the main menu, and no exception may be
				// logged anywhere in the run.
				Assert.DoesNotContain("Vinoma/", screens[1]);
				Assert.DoesNotContain("Exception", output);
			}
		}

		[Fact]
		public void StoryScenesRunFromTheIntroThroughTheRoomsToTheEndOfThePart()
		{
			using (PlayerRun player = new PlayerRun())
			{
				// One run from the first start: three presses past the intro slides, the Cantina
				// with choice 1 taken by the Alpha1 key, AliceRoom to the end of the part, then a
				// fresh load of MainScene.
				string output = player.Run("load MainScene", "wait 1", "screen",
					"press Mouse0", "wait 1", "press Mouse0", "wait 1", "press Mouse0", "wait 1", "screen",
					"click Cantina", "wait 1", "press Mouse0", "wait 0.2", "screen",
					"press Alpha1", "wait 1", "press Mouse0", "wait 0.5", "screen",
					"click AliceRoom", "wait 1", "screen", "press Mouse0", "wait 1", "press Mouse0", "wait 1.5", "screen",
					"load MainScene", "wait 1", "screen");
				string[] screens = output.Split(new[] { "--- screen" }, StringSplitOptions.None);
				// Seven screen commands plus the text before the first header.
				Assert.Equal(8, screens.Length);
				Assert.Contains("image    Novel/SlideShow/Background1 Story Intro 1", screens[1]);
				Assert.Contains("text     Novel/SlideShow/Text \"Флот покинул Землю.\"", screens[1]);

				Assert.Contains("text     Novel/Rooms/RoomsController/Header \"Chapter 1\"", screens[2]);
				Assert.Contains("text     Novel/Rooms/RoomsController/AliceRoom/NotChoosen/Text \"Alice's room\"", screens[2]);

				Assert.Contains("sprite   Vinoma/Image Story Cantina", screens[3]);
				Assert.Contains("text     Vinoma/GUI/Dialogue \"Добро пожаловать в кантину, капитан.\"", screens[3]);
				Assert.Contains("text     Vinoma/Choice 1 \"1. Agree\"", screens[3]);

				// The scene's end hands back to the rooms.
				Assert.Contains("text     Novel/Rooms/RoomsController/Header \"Chapter 1\"", screens[4]);
				Assert.DoesNotContain("Vinoma/GUI/Dialogue", screens[4]);

				// The last room ends the part: the hangar loads, and the story is past its last chapter.
				Assert.Contains("text     Vinoma/GUI/Dialogue \"На сегодня всё.\"", screens[5]);
				// The hangar load is logged before the seventh screen's header, so it falls in
				// this piece.
				Assert.Contains("LoadConstructorSceneCommand: Execute", screens[5]);
				Assert.StartsWith(" (Constructor)", screens[6]);
				// This is read after the run has ended, from the save file the Player wrote in
				// this run's data folder.
				Assert.Equal(1, player.Saves().Load<ProgressSaveData>(player.SavePath, SaveManager.NOVEL_TAG).progress);
				Assert.Contains("button   Novel/EndCanvas/EndPart \"The end of the part\"", screens[7]);
				Assert.DoesNotContain("Novel/Rooms/RoomsController", screens[7]);
			}
		}

		[Fact]
		public void IntroSlidesShowOnlyOnTheFirstVisitAsTheSaveRemembers()
		{
			using (PlayerRun player = new PlayerRun())
			{
				string first = player.Run("load MainScene", "wait 1", "screen");
				Assert.Contains("text     Novel/SlideShow/Text \"Флот покинул Землю.\"", first);

				// Both runs share one data folder, so this start reads the save the first run
				// wrote.
				string second = player.Run("load MainScene", "wait 1", "screen");
				Assert.DoesNotContain("Novel/SlideShow", second);
				Assert.Contains("text     Novel/Rooms/RoomsController/Header \"Chapter 1\"", second);
			}
		}

		[Fact]
		public void StoryDialogueSkipsToTheChoicesGoesOnByItselfAndOpensItsOptions()
		{
			using (PlayerRun player = new PlayerRun())
			{
				// LeftControl skips to the choices. Alpha2 then takes the second choice, and Auto
				// moves the lines on without presses, so waits alone reach the end of the scene.
				string output = player.Run("load MainScene", "press F1", "wait 1", "click Cantina", "wait 0.1",
					"press LeftControl", "wait 0.2", "screen",
					"press Alpha2", "click Auto", "wait 1", "screen", "wait 2.5", "screen",
					"click Options", "screen");
				string[] screens = output.Split(new[] { "--- screen" }, StringSplitOptions.None);
				// Four screens plus the leading text: after the skip, after one second of auto,
				// after 2.5 more seconds back at the rooms, and the options menu.
				Assert.Equal(5, screens.Length);
				Assert.Contains("text     Vinoma/Choice 2 \"2. Refuse\"", screens[1]);
				Assert.Contains("text     Vinoma/GUI/Dialogue \"Увидимся в ангаре.\"", screens[2]);
				Assert.Contains("text     Novel/Rooms/RoomsController/Header \"Chapter 1\"", screens[3]);
				Assert.Contains("button   Common/Menus/VNovelEscMenuScreen/Resume \"Resume\"", screens[4]);
			}
		}

		[Fact]
		public void NovelDebugMenuListsTheChaptersRoomsAndRunsTheOneChosen()
		{
			using (PlayerRun player = new PlayerRun())
			{
				// Shift, W and N are held together and then released to open the debug menu. Its
				// buttons join chapter and room names with an underscore, and clicking one starts
				// that room's novel.
				string output = player.Run("load MainScene", "press F1", "wait 0.5",
					"hold LeftShift", "hold W", "hold N", "release N", "release W", "release LeftShift", "screen",
					"click \"Chapter 1_AliceRoom\"", "wait 1", "screen");
				string[] screens = output.Split(new[] { "--- screen" }, StringSplitOptions.None);
				Assert.Contains("button   Novel/DebugMenu/List/Button(Clone) \"Chapter 1_Cantina\"", screens[1]);
				Assert.Contains("button   Novel/DebugMenu/List/Button(Clone) \"Chapter 1_AliceRoom\"", screens[1]);
				Assert.Contains("text     Vinoma/GUI/Dialogue \"На сегодня всё.\"", screens[2]);
				// The menu closes once the chosen room's novel runs.
				Assert.DoesNotContain("Novel/DebugMenu", screens[2]);
			}
		}

		[Fact]
		public void EveryCommandKindTheSettingsNameHasACommandClass()
		{
			// The novel player's types, by their short names.
			Type[] types = typeof(VNovelCommand).Assembly.GetTypes();
			// If a name is not found, Array.Find returns null and the test fails on that null
			// rather than at an assertion.
			Type viewType = Array.Find(types, t => t.Name == "VisualNovelControllerView");
			MethodInfo addCommand = Array.Find(types, t => t.Name == "VisualNovelCommandsFactory").GetMethod("AddCommand");
			foreach (VNovelCommand kind in Enum.GetValues(typeof(VNovelCommand)))
			{
				// Null is skipped, and every other value must give a non-null command.
				if (kind == VNovelCommand.Null)
					continue;
				// Each kind gets a view on a new GameObject, so no kind adds its command to a view
				// another kind already used.
				Component view = new GameObject("Controller").AddComponent(viewType);
				// Invoke gets null as its target because AddCommand is called as a static method.
				Assert.NotNull(addCommand.Invoke(null, new object[] { kind, view }));
			}
		}

		[Fact]
		public void ShippedNovelSettingsAreWhatParseMakesOfTheNovelText()
		{
			// Points the engine's Resources loader at the Resources folder in the tests' base
			// directory, so Load reads the shipped asset.
			Resources.RootFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources");
			VNovelSettings shipped = Resources.Load<VNovelSettings>("Novel/NovelSettings");
			VNovelSettings parsed = ScriptableObject.CreateInstance<VNovelSettings>();
			parsed.novel.Add(new NovelData());
			parsed.Parse();
			// Parse makes a new, unnamed novel: the name is given in the asset. The text is the first novel's; the
			// other rooms' novels are written in the asset.
			parsed.novel[0].name = shipped.novel[0].name;
			// GetRange takes every novel after the first, so both lists match in length and order
			// before they are compared.
			parsed.novel.AddRange(shipped.novel.GetRange(1, shipped.novel.Count - 1));
			// Comparing the JSON of both objects checks every serialized field at once.
			Assert.Equal(JsonUtility.ToJson(parsed), JsonUtility.ToJson(shipped));
		}
	}
}
