using System;
using System.IO;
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
				string output = player.Run("load VNovel", "screen", "click Cantina", "wait 1",
					"press Mouse0", "wait 0.5", "press Mouse0", "wait 1", "press Mouse0", "wait 0.5", "screen",
					"click \"Вылетаем\"", "wait 1", "press Mouse0", "wait 0.5", "press Mouse0", "wait 1", "screen");
				string[] screens = output.Split(new[] { "--- screen" }, StringSplitOptions.None);
				Assert.Equal(4, screens.Length);
				Assert.Contains("text     VNovel/Rooms/RoomController/Header \"Chapter 1\"", screens[1]);
				Assert.Contains("text     VNovel/Rooms/RoomController/Cantina/NotChoosen/Text \"Cantina\"", screens[1]);

				Assert.Contains("image    VNovel/Background Story Cantina", screens[2]);
				Assert.Contains("sprite   VNovel/Characters/Character(Clone) A1", screens[2]);
				Assert.Contains("sprite   VNovel/Characters/Character(Clone) M1", screens[2]);
				Assert.Contains("text     VNovel/TextPanel/Dialog \"Двигатели прогреты.\"", screens[2]);
				Assert.Contains("button   VNovel/ButtonsPanel/Buttons/ChoiceButton(Clone) \"Вылетаем\"", screens[2]);
				Assert.Contains("button   VNovel/ButtonsPanel/Buttons/ChoiceButton(Clone) \"Остаёмся в порту\"", screens[2]);

				Assert.Contains("LoadConstructorSceneCommand: Execute", output);
				Assert.StartsWith(" (Constructor)", screens[3]);
			}
		}

		[Fact]
		public void ShippedNovelSettingsAreWhatParseMakesOfTheNovelText()
		{
			Resources.RootFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources");
			VNovelSettings shipped = Resources.Load<VNovelSettings>("Novel/NovelSettings");
			VNovelSettings parsed = ScriptableObject.CreateInstance<VNovelSettings>();
			parsed.novel.Add(new NovelData());
			parsed.Parse();
			// Parse makes a new, unnamed novel: the name is given in the asset.
			parsed.novel[0].name = shipped.novel[0].name;
			Assert.Equal(JsonUtility.ToJson(parsed), JsonUtility.ToJson(shipped));
		}
	}
}
