// The game's start. In Unity the player loads the first scene and calls the game's scripts; here this
// program does that part on the engine stand-in, and no more: it registers the scene table, loads
// MainMenu, runs frames, and between frames reads typed commands (click, hover, drag, type, keys, mouse,
// scroll, wait, load, screen, quit) from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace ShipsPlayer
{
	public static class Program
	{
		/// <summary>The scenes the game loads, in build order. Each is the folder Scenes/&lt;name&gt;, one JSON
		/// object tree (Engine.LoadTree's format) per root object, built in file-name order.</summary>
		public static readonly string[] SceneTable = { "MainMenu", "Constructor", "Combat", "Roguelite", "VNovel", "MainScene", "LoadScreen" };

		const string Usage = "Usage: Player.exe [--data <persistentDataPath>] [--seed <n>] < commands";

		public static int Main(string[] args)
		{
			string data = null;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--data" && i + 1 < args.Length)
					data = args[++i];
				else if (args[i] == "--seed" && i + 1 < args.Length)
					UnityEngine.Random.InitState(int.Parse(args[++i], CultureInfo.InvariantCulture));
				else
				{
					Console.Error.WriteLine(Usage);
					return 2;
				}
			}
			Start(AppDomain.CurrentDomain.BaseDirectory, data);
			string line;
			while (!Application.isQuitRequested && (line = Console.In.ReadLine()) != null)
				Execute(line, Console.Out);
			Stop();
			return 0;
		}

		/// <summary>Loads the game's and the plug-ins' assemblies (the scene trees name their types), sets the paths and the
		/// physics settings, registers the scenes, loads the first one and runs the frames of its start.</summary>
		public static void Start(string folder, string persistentDataPath)
		{
			foreach (string assembly in Directory.GetFiles(folder, "*.dll"))
				Assembly.LoadFrom(assembly);
			Application.persistentDataPath = persistentDataPath ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "unity3d", "Ships");
			Application.dataPath = Path.Combine(folder, "Data");
			Resources.RootFolder = Path.Combine(folder, "Resources");
			Physics2D.LoadSettings(Path.Combine(folder, "Scenes", "Physics2DSettings.json"));
			foreach (string name in SceneTable)
			{
				string sceneFolder = Path.Combine(folder, "Scenes", name);
				SceneManager.RegisterScene(name, () =>
				{
					if (!Directory.Exists(sceneFolder))
						return;
					foreach (string file in Directory.GetFiles(sceneFolder, "*.json").OrderBy(f => f, StringComparer.Ordinal))
						Engine.LoadTree(File.ReadAllText(file, Encoding.UTF8), null);
				});
			}
			SceneManager.LoadScene(SceneTable[0]);
			RunFor(1f);
		}

		/// <summary>Ends the run as the player's window closing does: quit, then every object is destroyed.</summary>
		public static void Stop()
		{
			if (!Application.isQuitRequested)
				Application.Quit();
			foreach (GameObject root in Roots())
				UnityEngine.Object.DestroyImmediate(root);
		}

		public static void RunFrames(int count)
		{
			for (int i = 0; i < count && !Application.isQuitRequested; i++)
				Engine.RunFrame();
		}

		public static void RunFor(float seconds)
		{
			RunFrames(Math.Max(1, (int)Math.Ceiling(seconds / Engine.frameTime)));
		}

		/// <summary>Runs one command line and writes what it has to say to output.</summary>
		public static void Execute(string line, TextWriter output)
		{
			List<string> words = Split(line);
			if (words.Count == 0 || words[0].StartsWith("#"))
				return;
			string command = words[0].ToLowerInvariant();
			string argument = words.Count > 1 ? words[1] : null;
			switch (command)
			{
				case "click":
				case "rightclick":
				case "hover":
				{
					GameObject target = Target(argument, output);
					if (target == null)
						return;
					Vector2 position = ScreenPoint(target);
					Input.SetMousePosition(position);
					if (command == "hover")
						PointerInput.Move(target, position);
					else
						PointerInput.Click(target, command == "click" ? PointerEventData.InputButton.Left : PointerEventData.InputButton.Right, position);
					RunFrames(1);
					break;
				}
				case "drag":
				{
					GameObject source = Target(argument, output);
					GameObject destination = Target(words.Count > 2 ? words[2] : null, output);
					if (source == null || destination == null)
						return;
					Vector2 from = ScreenPoint(source), to = ScreenPoint(destination);
					Input.SetMousePosition(to);
					PointerInput.Drag(source, destination, from, to);
					RunFrames(1);
					break;
				}
				case "type":
				{
					GameObject target = Target(argument, output);
					if (target == null)
						return;
					InputField field = target.GetComponent<InputField>();
					if (field == null || !field.interactable)
					{
						output.WriteLine("not an input field one can type into: " + argument);
						return;
					}
					field.Select();
					field.text = words.Count > 2 ? words[2] : "";
					RunFrames(1);
					break;
				}
				case "press":
				case "hold":
				case "release":
				{
					KeyCode key;
					if (argument == null || !Enum.TryParse(argument, true, out key))
					{
						output.WriteLine("unknown key: " + argument);
						return;
					}
					Input.SetKey(key, command != "release");
					RunFrames(1);
					if (command == "press")
					{
						Input.SetKey(key, false);
						RunFrames(1);
					}
					break;
				}
				case "mouse":
				{
					float x, y;
					if (words.Count < 3 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x) || !float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
					{
						output.WriteLine("usage: mouse <x> <y>");
						return;
					}
					Input.SetMousePosition(new Vector3(x, y, 0f));
					RunFrames(1);
					break;
				}
				case "scroll":
				{
					float notches;
					if (argument == null || !float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out notches))
					{
						output.WriteLine("usage: scroll <notches>");
						return;
					}
					Input.SetAxis("Mouse ScrollWheel", 0.1f * notches);
					RunFrames(1);
					break;
				}
				case "wait":
				{
					float seconds;
					if (argument == null || !float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
					{
						output.WriteLine("usage: wait <seconds>");
						return;
					}
					RunFor(seconds);
					break;
				}
				case "load":
					if (argument == null || Array.IndexOf(SceneTable, argument) < 0)
					{
						output.WriteLine("unknown scene: " + argument);
						return;
					}
					SceneManager.LoadScene(argument);
					RunFrames(2);
					break;
				case "screen":
					PrintScreen(output);
					break;
				case "quit":
					Application.Quit();
					break;
				default:
					output.WriteLine("unknown command: " + words[0] + " (click, rightclick, hover, drag, type, press, hold, release, mouse, scroll, wait, load, screen, quit)");
					break;
			}
		}

		/// <summary>Words separated by spaces; a word in double quotes may hold spaces.</summary>
		static List<string> Split(string line)
		{
			List<string> words = new List<string>();
			StringBuilder word = null;
			bool quoted = false;
			foreach (char c in line.Trim())
			{
				if (c == '"')
				{
					quoted = !quoted;
					word = word ?? new StringBuilder();
				}
				else if (c == ' ' && !quoted)
				{
					if (word != null)
						words.Add(word.ToString());
					word = null;
				}
				else
					(word = word ?? new StringBuilder()).Append(c);
			}
			if (word != null)
				words.Add(word.ToString());
			return words;
		}

		/// <summary>The root objects of every loaded scene, DontDestroyOnLoad's included, in creation order.</summary>
		static List<GameObject> Roots()
		{
			return UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).Select(t => t.gameObject).ToList();
		}

		static IEnumerable<Transform> Visible()
		{
			foreach (GameObject root in Roots())
				foreach (Transform t in Descendants(root.transform))
					yield return t;
		}

		static IEnumerable<Transform> Descendants(Transform t)
		{
			if (!t.gameObject.activeInHierarchy)
				yield break;
			yield return t;
			foreach (Transform child in t)
				foreach (Transform d in Descendants(child))
					yield return d;
		}

		static string PathOf(Transform t)
		{
			return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
		}

		/// <summary>An active object by path ("Canvas/Menu/Exit", or its end), by name, or by the text it shows.
		/// Of several, the last in hierarchy order: the one drawn on top.</summary>
		static GameObject Target(string name, TextWriter output)
		{
			if (string.IsNullOrEmpty(name))
			{
				output.WriteLine("which object?");
				return null;
			}
			List<Transform> visible = Visible().ToList();
			Transform found = visible.LastOrDefault(t => t.name == name)
				?? visible.LastOrDefault(t => name.Contains("/") && (PathOf(t) == name || PathOf(t).EndsWith("/" + name)))
				?? visible.LastOrDefault(t => string.Equals(Label(t.gameObject), name, StringComparison.OrdinalIgnoreCase));
			if (found == null)
				output.WriteLine("no object: " + name);
			return found != null ? found.gameObject : null;
		}

		/// <summary>The text an object shows itself (a Text or TextMeshPro text on it), or null.</summary>
		static string Label(GameObject go)
		{
			Text text = go.GetComponent<Text>();
			if (text != null)
				return text.text;
			TMP_Text tmp = go.GetComponent<TMP_Text>();
			return tmp != null ? tmp.text : null;
		}

		/// <summary>The first text shown inside an object, for a control's caption.</summary>
		static string Caption(Transform t)
		{
			foreach (Transform d in Descendants(t))
			{
				string label = Label(d.gameObject);
				if (!string.IsNullOrEmpty(label))
					return label;
			}
			return "";
		}

		/// <summary>Where the object is on the screen: UI positions are in pixels already, world positions go through the camera.</summary>
		static Vector2 ScreenPoint(GameObject go)
		{
			if (go.transform is RectTransform || Camera.main == null)
				return go.transform.position;
			return Camera.main.WorldToScreenPoint(go.transform.position);
		}

		/// <summary>Where on the screen an object one can click in the world (one with a collider) is: " at x,y" in
		/// pixels, for `mouse x y`; nothing for the others.</summary>
		static string Where(GameObject go)
		{
			Collider2D collider = go.GetComponent<Collider2D>();
			if (collider == null || !collider.enabled)
				return "";
			Vector2 p = ScreenPoint(go);
			return " at " + Mathf.RoundToInt(p.x).ToString(CultureInfo.InvariantCulture) + "," + Mathf.RoundToInt(p.y).ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>What a player would see: the active texts, buttons, toggles, sliders, dropdowns, input fields, images and sprites; and
		/// what they would hear: the sources playing a clip (the music), with the clip.</summary>
		public static void PrintScreen(TextWriter output)
		{
			output.WriteLine("--- screen (" + SceneManager.GetActiveScene().name + ")");
			HashSet<Transform> captioned = new HashSet<Transform>();
			foreach (Transform t in Visible())
			{
				GameObject go = t.gameObject;
				string path = PathOf(t);
				Selectable control = go.GetComponent<Selectable>();
				if (control != null && control.enabled)
				{
					foreach (Transform d in Descendants(t))
						captioned.Add(d);
					string state = control.interactable ? "" : " (disabled)";
					Toggle toggle = control as Toggle;
					Slider slider = control as Slider;
					Dropdown dropdown = control as Dropdown;
					if (toggle != null)
						output.WriteLine("toggle   " + path + " [" + (toggle.isOn ? "x" : " ") + "] \"" + Caption(t) + "\"" + state);
					else if (slider != null)
						output.WriteLine("slider   " + path + " " + slider.value.ToString("0.##", CultureInfo.InvariantCulture) + " (" + slider.minValue.ToString(CultureInfo.InvariantCulture) + ".." + slider.maxValue.ToString(CultureInfo.InvariantCulture) + ")" + state);
					else if (dropdown != null)
						output.WriteLine("dropdown " + path + " \"" + (dropdown.value < dropdown.options.Count ? dropdown.options[dropdown.value].text : "") + "\" of " + string.Join(" | ", dropdown.options.Select(o => o.text)) + state);
					else if (control is Button)
						output.WriteLine("button   " + path + " \"" + Caption(t) + "\"" + state);
					else if (control is InputField)
						output.WriteLine("input    " + path + " \"" + ((InputField)control).text.Replace("\n", "\\n") + "\"" + state);
				}
				string label = Label(go);
				if (!string.IsNullOrEmpty(label) && !captioned.Contains(t))
					output.WriteLine("text     " + path + " \"" + label.Replace("\n", "\\n") + "\"");
				Image image = go.GetComponent<Image>();
				if (image != null && image.enabled && image.sprite != null)
					output.WriteLine("image    " + path + " " + image.sprite.name);
				SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
				if (sprite != null && sprite.enabled && sprite.sprite != null)
					output.WriteLine("sprite   " + path + " " + sprite.sprite.name + Where(go));
				AudioSource[] sources = go.GetComponents<AudioSource>();
				for (int i = 0; i < sources.Length; i++)
					if (sources[i].enabled && sources[i].isPlaying && sources[i].clip != null)
						output.WriteLine("sound    " + path + (sources.Length > 1 ? "[" + i + "]" : "") + " " + sources[i].clip.name);
			}
			output.WriteLine("---");
		}
	}
}
