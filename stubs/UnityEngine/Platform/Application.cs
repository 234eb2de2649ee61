// Stand-in for UnityEngine.Application and UnityEngine.RuntimePlatform. The host (the Player, a test, an
// example) may set persistentDataPath, dataPath and the game's version; unityVersion is the one the
// game targets; the platform is the Linux player. Quit asks the host to stop (isQuitRequested).
using System;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
		LinuxEditor = 16,
		WebGLPlayer = 17,
		WSAPlayerX86 = 18,
		WSAPlayerX64 = 19,
		WSAPlayerARM = 20,
		PS4 = 25,
		XboxOne = 27,
		tvOS = 31,
		Switch = 32,
		Lumin = 33
	}

	public static class Application
	{
		static string s_PersistentDataPath;
		static string s_DataPath;

		public static bool isPlaying { get { return true; } }

		public static string unityVersion { get { return "2019.2.19f1"; } }

		/// <summary>The game's version (Unity's bundle version); the host may set it.</summary>
		public static string version { get; set; } = "1.0";

		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		/// <summary>Raised once, when the game asks to quit.</summary>
		public static event Action quitting;

		/// <summary>Stand-in only: set by Quit; the host polls it and stops running frames.</summary>
		public static bool isQuitRequested { get; private set; }

		/// <summary>Saves PlayerPrefs and raises quitting, as Unity does on quitting; the host then stops. Later calls do nothing.</summary>
		public static void Quit()
		{
			if (isQuitRequested)
				return;
			isQuitRequested = true;
			PlayerPrefs.Save();
			if (quitting != null)
				quitting();
		}

		/// <summary>No browser here: prints the address.</summary>
		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL: " + url);
		}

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
}
