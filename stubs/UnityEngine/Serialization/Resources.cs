// Stand-in for UnityEngine.Resources and UnityEngine.TextAsset. Assets are plain files under
// Resources.RootFolder (stand-in only; by default the "Resources" folder beside the program):
// a ScriptableObject is "<path>.json" in JsonUtility's form, a TextAsset is "<path>.<any extension>".
// A path loads once; later loads return the same object, as in Unity.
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
			path = path.Replace('\\', '/').Trim('/');
			string key = systemTypeInstance.FullName + "|" + path;
			Object asset;
			if (s_Loaded.TryGetValue(key, out asset) && asset)
				return asset;
			asset = LoadFile(path, systemTypeInstance);
			if (asset != null)
			{
				asset.name = Path.GetFileName(path);
				s_Loaded[key] = asset;
			}
			return asset;
		}

		static string FindFile(string path, string extension)
		{
			string full = Path.Combine(RootFolder, path);
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir))
				return null;
			foreach (string file in Directory.GetFiles(dir, Path.GetFileName(full) + ".*"))
				if (extension == null || file.EndsWith(extension, StringComparison.OrdinalIgnoreCase))
					return file;
			return null;
		}

		static Object LoadFile(string path, Type type)
		{
			if (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract && type != typeof(ScriptableObject))
			{
				string file = FindFile(path, ".json");
				if (file == null)
					return null;
				ScriptableObject so = ScriptableObject.CreateInstance(type);
				JsonUtility.FromJsonOverwrite(File.ReadAllText(file, Encoding.UTF8), so);
				return so;
			}
			if (type.IsAssignableFrom(typeof(TextAsset)))
			{
				string file = FindFile(path, null);
				return file == null ? null : new TextAsset(File.ReadAllBytes(file));
			}
			return null;
		}
	}
}
