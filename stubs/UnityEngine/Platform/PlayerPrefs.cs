// Stand-in for UnityEngine.PlayerPrefs: typed key/value pairs kept in the file "prefs" under
// Application.persistentDataPath, read on first use and written by Save and, as Unity does when the
// application quits, at the process's exit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		// Each value keeps its kind: 'i' int, 'f' float, 's' string. A getter of another kind
		// answers its default, as Unity does.
		static Dictionary<string, KeyValuePair<char, string>> s_Values;
		static string s_LoadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs"); } }

		static Dictionary<string, KeyValuePair<char, string>> Values
		{
			get
			{
				// When Application.persistentDataPath changes since the last load, this stub
				// reloads from the new file and drops any values not yet saved. Unity keeps a
				// session's values in memory and does not reload them this way.
				if (s_Values == null || s_LoadedFrom != FilePath)
					Load();
				return s_Values;
			}
		}

		static void Load()
		{
			if (s_LoadedFrom == null)
				AppDomain.CurrentDomain.ProcessExit += (sender, e) => Save();
			s_LoadedFrom = FilePath;
			s_Values = new Dictionary<string, KeyValuePair<char, string>>();
			if (!File.Exists(s_LoadedFrom))
				return;
			foreach (string line in File.ReadAllLines(s_LoadedFrom, Encoding.UTF8))
			{
				string[] parts = line.Split('\t');
				if (parts.Length == 3 && parts[0].Length == 1)
					s_Values[Uri.UnescapeDataString(parts[1])] = new KeyValuePair<char, string>(parts[0][0], Uri.UnescapeDataString(parts[2]));
			}
		}

		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, KeyValuePair<char, string>> entry in Values)
				sb.Append(entry.Value.Key).Append('\t').Append(Uri.EscapeDataString(entry.Key)).Append('\t').Append(Uri.EscapeDataString(entry.Value.Value)).Append('\n');
			Directory.CreateDirectory(Path.GetDirectoryName(s_LoadedFrom));
			File.WriteAllText(s_LoadedFrom, sb.ToString(), new UTF8Encoding(false));
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void DeleteAll() { Values.Clear(); }

		static void Set(string key, char kind, string value) { Values[key] = new KeyValuePair<char, string>(kind, value); }

		static string Get(string key, char kind)
		{
			KeyValuePair<char, string> value;
			return Values.TryGetValue(key, out value) && value.Key == kind ? value.Value : null;
		}

		public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, 's', value ?? ""); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			string s = Get(key, 'i');
			return s != null ? int.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			string s = Get(key, 'f');
			return s != null ? float.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			return Get(key, 's') ?? defaultValue;
		}
	}
}
