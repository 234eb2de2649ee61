// Stand-in for UnityEngine.RemoteSettings. There is no server: the values are the ones last "received",
// kept as a flat JSON object ({"VersionGame": "1.2.0", ...}) in the file RemoteSettings.json under
// Application.persistentDataPath; with no file, or no such key, the caller's default answers.
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public static class RemoteSettings
	{
		static readonly Regex s_Pair = new Regex("\"((?:[^\"\\\\]|\\\\.)*)\"\\s*:\\s*(?:\"((?:[^\"\\\\]|\\\\.)*)\"|([^,}\\s]+))");

		public static string GetString(string key, string defaultValue = "")
		{
			string value;
			return Values().TryGetValue(key, out value) ? value : defaultValue;
		}

		// Read at each call, so a file written while the game runs counts from then on.
		static Dictionary<string, string> Values()
		{
			Dictionary<string, string> values = new Dictionary<string, string>();
			string path = Path.Combine(Application.persistentDataPath, "RemoteSettings.json");
			if (!File.Exists(path))
				return values;
			foreach (Match m in s_Pair.Matches(File.ReadAllText(path, Encoding.UTF8)))
				values[Regex.Unescape(m.Groups[1].Value)] = m.Groups[2].Success ? Regex.Unescape(m.Groups[2].Value) : m.Groups[3].Value;
			return values;
		}
	}
}
