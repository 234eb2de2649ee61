/*
 * Drives each part of the selvoMex library once, the way a game would, and prints what comes back
 * to the console. The static fields runs and position are the state shared with the save
 * controller: the reading listener fills them and the writing listener stores them increased. The
 * order of the save steps matters: the label is read and the slot loaded before SaveToSlot, so a
 * second run shows what the first one stored. The language, variable, packing, id and helper
 * sections come after and are independent of each other. Deletion, if asked for, runs last.
 */
using System;
using System.Linq;
using selvoMex;
using UnityEngine;
using UnityEngine.UI;

namespace selvoMex.Example
{
	/// <summary>
	/// Uses the library as a game would and prints what came back. Run it twice: the second run
	/// loads what the first saved. "--reset" deletes the saved values at the end.
	/// Usage: selvoMex.Example.exe [--reset] [persistentDataPath]
	/// </summary>
	static class Program
	{
		static int runs;
		static Vector3 position;

		static void Main(string[] args)
		{
			// The first argument not starting with "--" is the data folder, so "--reset" is never
			// taken as a path; with no such argument the existing persistentDataPath is kept.
			string path = args.FirstOrDefault(a => !a.StartsWith("--"));
			if (path != null)
				Application.persistentDataPath = path;

			// L1: saves in slots through the PlayerPrefs provider
			LoadSaveController.Create(new LoadSave_PlayerPrefs());
			LoadSaveController save = LoadSaveController.Instance;
			// Keys are the slot joined to a name, so slot 1 uses "1.runs" and "1.position". The
			// first lambda writes runs + 1 and position + (1,1,1); the second reads them back,
			// with 0 and Vector3.zero when missing.
			save.RegisterLoadSaveListener(
				slot => { save.SetInt(slot + ".runs", runs + 1); save.SetVector3(slot + ".position", position + Vector3.one); },
				slot => { runs = save.GetInt(slot + ".runs", 0); position = save.GetVector3(slot + ".position", Vector3.zero); });
			Text dateLabel = NewText("SaveDate", "");
			LoadSave_DateTimeReader reader = dateLabel.gameObject.AddComponent<LoadSave_DateTimeReader>();
			reader.target = dateLabel;
			reader.slot = 1;
			// The label is refreshed before this run saves anything, so it reflects only data
			// already in slot 1.
			reader.UpdateText();
			Console.WriteLine("slot 1 has data: " + save.SlotHasData(1) + ", label: " + dateLabel.text);
			save.LoadFromSlot(1);
			Console.WriteLine("loaded runs: " + runs + ", position: " + position);
			save.SaveToSlot(1);
			Console.WriteLine("saved; slot 1 label: " + dateLabel.text.Length + " chars, slot 2: " + save.GetSaveDateForSlot(2, "MMM d, HH:mm", "-empty-"));

			// L2: localised strings; the label's id is what a scene would hold
			Languages languages = Languages.Instance;
			Console.WriteLine("languages: " + string.Join(", ", languages.DefinedLanguages));
			Text title = NewText("Title", "New Game");
			// The object stays inactive while the component is added and its id is written with
			// FromJsonOverwrite, because Unity defers Awake and OnEnable on an inactive object.
			// When it is reactivated, the component already has its target and langId_text.
			title.gameObject.SetActive(false);
			Languages_UIText localised = title.gameObject.AddComponent<Languages_UIText>();
			localised.target = title;
			JsonUtility.FromJsonOverwrite("{\"langId_text\":1}", localised);
			title.gameObject.SetActive(true);
			languages.RegisterLanguageChangeListener(l => Console.WriteLine("  language changed, default: " + l.ActiveLanguageIsDefault));
			foreach (string language in new[] { "French", "Klingon", "default" })
			{
				bool loaded = languages.SetActiveLanguage(language);
				Console.WriteLine(language + ": loaded " + loaded + ", title \"" + title.text + "\", id 2 \"" + languages.GetString(2, "?") + "\"");
			}

			// L3: typed runtime variables
			plyVariables vars = new plyVariables();
			vars.SetVariableValue("score", 10);
			vars.SetVariableValue("pilot", "Ace");
			plyVar score = vars.GetVariable("score");
			string scoreText;
			// The return value of TryGetString is ignored; scoreText is printed whatever it holds.
			score.TryGetString(out scoreText);
			Console.WriteLine("score as float: " + score.GetValue(plyVarAsType.Float) + ", as text: " + scoreText
				+ ", pilot: " + vars.GetVariableValue("pilot", plyVarAsType.String) + ", colour of (1,0,0): " + new plyVar("tint", new Vector3(1, 0, 0)).GetValue(plyVarAsType.Color));

			// L4: byte packing
			byte[] packed = velnoVan.GetBytes((object)new Vector3(1.5f, -2f, 3f));
			Console.WriteLine("Vector3 packs to " + packed.Length + " bytes and back to " + velnoVan.ToObject(typeof(Vector3), packed));

			// L5: unique ids
			UniqueID id = UniqueID.Create();
			Console.WriteLine("id " + id + " equals its copy: " + (id == id.Copy()) + ", empty: " + id.IsEmpty + ", empty id: " + UniqueID.CreateEmpty().IsEmpty);

			// L6: helpers
			GameObject ship = new GameObject("Ship");
			GameObject hull = new GameObject("Hull");
			hull.transform.SetParent(ship.transform);
			SpriteRenderer sprite = (SpriteRenderer)plyUtil.AddComponent(hull, "SpriteRenderer");
			sprite.sprite = Sprite.Create(new Texture2D(400, 200), new Rect(0, 0, 400, 200), new Vector2(0.5f, 0.5f));
			Camera camera = new GameObject("Camera").AddComponent<Camera>();
			// Called on the parent; the printout reads sortingLayerName and sortingOrder from the
			// child Hull.
			ply2D.UpdateSpriteSortOrderRecursive(ship.transform, "Ships", 4);
			Console.WriteLine("valid names: " + plyUtil.IsValidName("pilot_1") + " " + plyUtil.IsValidName("1st")
				+ ", 3 equals \"3\": " + plyUtil.IsEqual(3, "3", true) + ", compare 2 with \"10\": " + plyUtil.Compare(2, "10")
				+ ", found: " + plyUtil.FindFirstChildRecursive(ship.transform, "Hull").name
				+ ", sort: " + sprite.sortingLayerName + " " + sprite.sortingOrder
				+ ", crop scale: " + ply2D.SpriteScale(sprite, camera, ply2D.ScaleType.ScaleAndCrop)
				+ ", (1,2) as Rect: " + plyUtil.Convert(new Vector2(1, 2), typeof(Rect))
				+ ", offset left: " + new FloatRectOffset(1, 2, 3, 4).left + ", optional used: " + ((Vector2Optional)new Vector2(1, 1)).isUsed);

			// Runs after SaveToSlot, so this run's own save is deleted too.
			if (args.Contains("--reset"))
			{
				save.DeleteAll();
				Console.WriteLine("deleted all saved values");
			}
		}

		static Text NewText(string name, string text)
		{
			Text label = new GameObject(name).AddComponent<Text>();
			label.text = text;
			return label;
		}
	}
}
