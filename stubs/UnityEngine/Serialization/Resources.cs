// Stand-in for UnityEngine.Resources and UnityEngine.TextAsset. Assets are plain files under
// Resources.RootFolder (stand-in only; by default the "Resources" folder beside the program), found
// by path without extension, letter case ignored as in Unity:
//   a ScriptableObject is "<path>.json" in JsonUtility's form;
//   a prefab (GameObject, or one of its root's components) is "<path>.json" holding an object tree in
//     the form TreeLoader.cs describes; it loads as a template outside the scenes (Instantiate copies it);
//   a Texture2D or Sprite is "<path>.png"/".jpg"/".jpeg": a blank 100x100 image named after the file;
//   an AudioClip is an audio file: a WAV file's clip has its length, another's is blank;
//   another asset type (VideoClip, ...) is a video file: a blank instance;
//   a TextAsset is "<path>.<any extension>".
// Load(path) with no type takes the prefab, else the image (Texture2D), else the text. An asset is
// named after its file. A path loads once; later loads return the same object, as in Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;

		public TextAsset() : this("") { }
		public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text); }
		internal TextAsset(byte[] bytes) { m_Bytes = bytes; }

		public string text { get { return Encoding.UTF8.GetString(m_Bytes); } }
		public byte[] bytes { get { return m_Bytes; } }
		public override string ToString() { return text; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();
		static readonly HashSet<string> s_Loading = new HashSet<string>();
		static readonly string[] s_ImageExtensions = { ".png", ".jpg", ".jpeg" };
		static readonly string[] s_MediaExtensions = { ".wav", ".ogg", ".mp3", ".aif", ".aiff", ".mp4", ".webm", ".mov", ".ogv", ".avi", ".m4v" };
		static string s_RootFolder;

		public static string RootFolder
		{
			get { return s_RootFolder ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources"); }
			set
			{
				s_RootFolder = value;
				s_Loaded.Clear();
			}
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			path = Normalize(path);
			if (typeof(Component).IsAssignableFrom(systemTypeInstance))
			{
				GameObject prefab = Load(path, typeof(GameObject)) as GameObject;
				return prefab != null ? prefab.GetComponent(systemTypeInstance) : null;
			}
			string key = systemTypeInstance.FullName + "|" + path.ToLowerInvariant();
			Object asset;
			if (s_Loaded.TryGetValue(key, out asset) && asset)
				return asset;
			// A prefab whose data refers to itself gets null rather than loading forever.
			if (!s_Loading.Add(key))
				return null;
			try
			{
				asset = LoadFile(path, systemTypeInstance, key);
			}
			finally
			{
				s_Loading.Remove(key);
			}
			if (asset != null)
			{
				asset.name = AssetName(path);
				s_Loaded[key] = asset;
			}
			return asset;
		}

		/// <summary>The asset's name: its file's, without the extension.</summary>
		static string AssetName(string path)
		{
			string file = FindFile(path, (string[])null);
			return file != null ? Path.GetFileNameWithoutExtension(file) : Path.GetFileName(path);
		}

		/// <summary>Every asset of type T in the folder at path and its subfolders (or the one asset at path), in file order.</summary>
		public static T[] LoadAll<T>(string path) where T : Object
		{
			path = Normalize(path);
			List<T> found = new List<T>();
			string folder = FindDirectory(path);
			if (folder == null)
			{
				T single = Load<T>(path);
				if (single != null)
					found.Add(single);
				return found.ToArray();
			}
			string[] files = Directory.GetFiles(folder, "*", SearchOption.AllDirectories);
			Array.Sort(files, StringComparer.Ordinal);
			HashSet<string> seen = new HashSet<string>();
			foreach (string file in files)
			{
				if (file.EndsWith(".meta", StringComparison.OrdinalIgnoreCase))
					continue;
				string relative = file.Substring(folder.Length).Replace('\\', '/').Trim('/');
				string asset = (path.Length > 0 ? path + "/" : "") + relative.Substring(0, relative.Length - Path.GetExtension(relative).Length);
				if (!seen.Add(asset.ToLowerInvariant()))
					continue;
				T loaded = Load<T>(asset);
				if (loaded != null)
					found.Add(loaded);
			}
			return found.ToArray();
		}

		/// <summary>Nothing is held that could be freed: the operation is done at once.</summary>
		public static AsyncOperation UnloadUnusedAssets()
		{
			AsyncOperation operation = new AsyncOperation();
			operation.Complete();
			return operation;
		}

		static string Normalize(string path)
		{
			return path.Replace('\\', '/').Trim('/');
		}

		static Object LoadFile(string path, Type type, string key)
		{
			if (typeof(ScriptableObject).IsAssignableFrom(type))
			{
				string file = FindFile(path, ".json");
				if (file == null || type.IsAbstract || type == typeof(ScriptableObject))
					return null;
				// A loaded asset has its data before Awake and OnEnable.
				ScriptableObject so = ScriptableObject.CreateBare(type);
				JsonUtility.FromJsonOverwrite(File.ReadAllText(file, Encoding.UTF8), so);
				JsonUtility.FillNullClasses(so, 0);
				so.name = AssetName(path);
				so.Enable();
				return so;
			}
			if (type == typeof(Object))
				return Load(path, typeof(GameObject)) ?? Load(path, typeof(Texture2D)) ?? Load(path, typeof(TextAsset));
			if (type == typeof(GameObject))
			{
				string file = FindFile(path, ".json");
				if (file == null)
					return null;
				string json = File.ReadAllText(file, Encoding.UTF8);
				if (!Engine.IsTree(json))
					return null;
				return Engine.LoadTree(json, null, true, go =>
				{
					go.name = AssetName(path);
					s_Loaded[key] = go;
				});
			}
			if (type == typeof(Sprite))
			{
				Texture2D texture = Load(path, typeof(Texture2D)) as Texture2D;
				return texture == null ? null : Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
			}
			if (type.IsAssignableFrom(typeof(Texture2D)))
				return FindFile(path, s_ImageExtensions) == null ? null : new Texture2D(100, 100);
			if (type == typeof(TextAsset))
			{
				string file = FindFile(path, (string[])null);
				return file == null ? null : new TextAsset(File.ReadAllBytes(file));
			}
			if (type == typeof(AudioClip))
			{
				string file = FindFile(path, s_MediaExtensions);
				return file == null ? null : AudioClip.FromFile(File.ReadAllBytes(file));
			}
			if (!type.IsAbstract && FindFile(path, s_MediaExtensions) != null)
				return Engine.CreateBlank(type);
			return null;
		}

		static string FindFile(string path, string extension)
		{
			return FindFile(path, new[] { extension });
		}

		/// <summary>The file at path with one of the extensions (any, if null).</summary>
		static string FindFile(string path, string[] extensions)
		{
			int slash = path.LastIndexOf('/');
			string dir = FindDirectory(slash < 0 ? "" : path.Substring(0, slash));
			if (dir == null)
				return null;
			string name = path.Substring(slash + 1);
			string match = null;
			foreach (string file in Directory.GetFiles(dir))
			{
				string extension = Path.GetExtension(file);
				if (!string.Equals(Path.GetFileNameWithoutExtension(file), name, StringComparison.OrdinalIgnoreCase) || extension.Equals(".meta", StringComparison.OrdinalIgnoreCase))
					continue;
				if (extensions != null && Array.FindIndex(extensions, e => e.Equals(extension, StringComparison.OrdinalIgnoreCase)) < 0)
					continue;
				if (Path.GetFileNameWithoutExtension(file) == name)
					return file;
				match = match ?? file;
			}
			return match;
		}

		/// <summary>The folder at path under RootFolder, each name matched ignoring letter case (an exact match first).</summary>
		static string FindDirectory(string path)
		{
			string dir = RootFolder;
			if (!Directory.Exists(dir))
				return null;
			foreach (string part in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string exact = Path.Combine(dir, part);
				if (Directory.Exists(exact))
				{
					dir = exact;
					continue;
				}
				string found = null;
				foreach (string sub in Directory.GetDirectories(dir))
					if (string.Equals(Path.GetFileName(sub), part, StringComparison.OrdinalIgnoreCase))
						found = sub;
				if (found == null)
					return null;
				dir = found;
			}
			return dir;
		}
	}
}
