// Stand-in for UnityEngine.Application and UnityEngine.Screen. The host (the Player, a test, an
// example) may set persistentDataPath and dataPath; the version is the one the game targets.
using System;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Application
	{
		static string s_PersistentDataPath;
		static string s_DataPath;

		public static bool isPlaying { get { return true; } }

		public static string unityVersion { get { return "2019.2.19f1"; } }

		public static string productName
		{
			get
			{
				Assembly entry = Assembly.GetEntryAssembly();
				return entry != null ? entry.GetName().Name : "Unity";
			}
		}

		/// <summary>Where saves and PlayerPrefs live: ~/.config/unity3d/&lt;product&gt; unless the host sets it.</summary>
		public static string persistentDataPath
		{
			get
			{
				if (s_PersistentDataPath == null)
					s_PersistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "unity3d", productName);
				return s_PersistentDataPath;
			}
			set { s_PersistentDataPath = value; }
		}

		public static string dataPath
		{
			get { return s_DataPath ?? AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\'); }
			set { s_DataPath = value; }
		}
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1920;
		public static int height { get; private set; } = 1080;
	}
}
