/*
 * Exercises LoadSaveController over its PlayerPrefs backend: slot saves through registered
 * listeners, save dates, the date label reader, and typed values with defaults. The constructor
 * gives each test a new temporary persistent data folder, cleared prefs and a newly created
 * controller, and Dispose deletes the folder afterward.
 */
using System;
using System.IO;
using selvoMex;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's statics (PlayerPrefs, the language singleton) are shared, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace selvoMex.Tests
{
	public class LoadSaveTests : IDisposable
	{
		/// <summary>
		/// A unique folder per test, since xUnit builds a new instance of the class for each test.
		/// </summary>
		readonly string folder = Path.Combine(Path.GetTempPath(), "selvoMex.Tests." + Guid.NewGuid().ToString("N"));
		readonly LoadSaveController save;

		public LoadSaveTests()
		{
			Application.persistentDataPath = folder;
			PlayerPrefs.DeleteAll();
			LoadSaveController.Create(new LoadSave_PlayerPrefs());
			save = LoadSaveController.Instance;
		}

		public void Dispose()
		{
			if (Directory.Exists(folder))
				Directory.Delete(folder, true);
		}

		[Fact]
		public void SavedSlotLoadsBackAfterANewRun()
		{
			int saved = 42, loaded = 0;
			// The save listener writes the score under slot + ".score", and the load listener
			// reads it back with -1 when it is absent.
			save.RegisterLoadSaveListener(slot => save.SetInt(slot + ".score", saved), slot => loaded = save.GetInt(slot + ".score", -1));
			save.SaveToSlot(3);

			// A new run reads the prefs file again.
			Application.persistentDataPath = folder + ".elsewhere";
			// With the data path elsewhere, slot 3 shows no data, so the prefs are read from a
			// file under that path.
			Assert.False(save.SlotHasData(3));
			Application.persistentDataPath = folder;
			save.LoadFromSlot(3);

			Assert.Equal(42, loaded);
			Assert.True(save.SlotHasData(3));
			// The date comes back formatted rather than as the given fallback.
			Assert.NotEqual("-", save.GetSaveDateForSlot(3, "yyyy", "-"));
		}

		[Fact]
		public void SlotWithoutDataCallsNoListenerAndShowsTheEmptyText()
		{
			bool called = false;
			save.RegisterLoadSaveListener(slot => { }, slot => called = true);
			Text label = new GameObject("Date").AddComponent<Text>();
			LoadSave_DateTimeReader reader = label.gameObject.AddComponent<LoadSave_DateTimeReader>();
			reader.target = label;
			reader.slot = 7;
			reader.emptyText = "free";

			// Loading an empty slot calls no load listener.
			save.LoadFromSlot(7);
			reader.UpdateText();

			Assert.False(called);
			Assert.Equal("free", label.text);
			Assert.Equal("none", save.GetSaveDateForSlot(7, "yyyy", "none"));

			save.SaveToSlot(7);
			Assert.Equal(DateTime.Now.Year.ToString(), save.GetSaveDateForSlot(7, "yyyy", "none"));
			// No further UpdateText call is made, yet the label changes after the save.
			Assert.NotEqual("free", label.text);
		}

		[Fact]
		public void BuiltValuesRoundTripAndFallBackToTheDefault()
		{
			save.SetBool("b", true);
			save.SetVector2("v2", new Vector2(1.5f, -2f));
			save.SetVector3("v3", new Vector3(1, 2, 3));
			save.SetVector4("v4", new Vector4(1, 2, 3, 4));
			save.SetRect("r", new Rect(1, 2, 30, 40));
			save.SetString("text", "not a vector");

			Assert.True(save.GetBool("b", false));
			Assert.Equal(new Vector2(1.5f, -2f), save.GetVector2("v2", Vector2.zero));
			Assert.Equal(new Vector3(1, 2, 3), save.GetVector3("v3", Vector3.zero));
			Assert.Equal(new Vector4(1, 2, 3, 4), save.GetVector4("v4", Vector4.zero));
			Assert.Equal(new Rect(1, 2, 30, 40), save.GetRect("r", new Rect()));
			// Neither a string nor the Vector2 stored under v2 reads as a Vector3, so the default
			// comes back.
			Assert.Equal(Vector3.one, save.GetVector3("text", Vector3.one));
			Assert.Equal(Vector3.one, save.GetVector3("v2", Vector3.one));
			Assert.True(save.GetBool("missing", true));

			// DeleteAll clears every key, so v2 falls back to its default.
			save.DeleteAll();
			Assert.Equal(Vector2.one, save.GetVector2("v2", Vector2.one));
		}
	}
}
