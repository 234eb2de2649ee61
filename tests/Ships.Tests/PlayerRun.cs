using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;

// Some tests write a save through the game's SaveManager in this process, whose save paths are static:
// the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Ships.Tests
{
	/// <summary>Runs the game's Player (Player.exe beside the tests) under Mono with commands on its input, in a
	/// persistent data folder of its own, and keeps what it printed.</summary>
	public sealed class PlayerRun : IDisposable
	{
		/// <summary>From the main menu into the hangar: a new skirmish, or the saved one.</summary>
		public static readonly string[] EnterSkirmish = { "click NewGame", "click Схватка", "click История", "wait 2" };
		public static readonly string[] ContinueSkirmish = { "click Continue", "click Схватка", "wait 2" };

		/// <summary>What each `screen` command printed, in order, each from its header's scene name on.</summary>
		public static string[] Screens(string output)
		{
			return output.Split(new[] { "--- screen" }, StringSplitOptions.None).Skip(1).ToArray();
		}

		/// <summary>The last `screen` of an output, from its "--- screen" header on.</summary>
		public static string LastScreen(string output)
		{
			return output.Substring(output.LastIndexOf("--- screen", StringComparison.Ordinal));
		}

		public readonly string DataPath = Path.Combine(Path.GetTempPath(), "Ships.Tests." + Guid.NewGuid().ToString("N"));

		public string SavePath { get { return Path.Combine(DataPath, "save", "PlayerData.svf"); } }

		/// <summary>The seed of the engine's Random for every run, so that a run that fails fails every time.</summary>
		public const int Seed = 1;

		public int ExitCode { get; private set; }

		/// <summary>The game's SaveManager, for its Save and Load on this run's save file, as the Player's next start
		/// reads it. It is kept inactive so that its Awake (which takes the slot and the save paths, static in this
		/// process) never runs; Save makes the save folder from the static path it is pointed at here.</summary>
		public SaveManager Saves()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(SavePath));
			SaveManager.pathDirectory = Path.GetDirectoryName(SavePath) + "/";
			GameObject holder = new GameObject("SaveManager");
			holder.SetActive(false);
			return holder.AddComponent<SaveManager>();
		}

		/// <summary>The output of one run of the Player, given these command lines.</summary>
		public string Run(params string[] commands)
		{
			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Player.exe") + "\" --seed " + Seed + " --data \"" + DataPath + "\"")
			{
				UseShellExecute = false,
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
			};
			using (Process player = Process.Start(start))
			{
				player.StandardInput.WriteLine(string.Join("\n", commands));
				player.StandardInput.Close();
				string output = player.StandardOutput.ReadToEnd();
				if (!player.WaitForExit(120000))
				{
					player.Kill();
					throw new TimeoutException("The Player did not end: " + output);
				}
				ExitCode = player.ExitCode;
				return output;
			}
		}

		public void Dispose()
		{
			if (Directory.Exists(DataPath))
				Directory.Delete(DataPath, true);
		}
	}
}
