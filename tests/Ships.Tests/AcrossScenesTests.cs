using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Ships.Tests
{
	/// <summary>What crosses scenes and runs: the autosave read back at the next start, achievements, the leaderboard.</summary>
	public class AcrossScenesTests
	{
		const string Canvas = "Constructor/Canvas/";

		static List<string> Guns(string screen)
		{
			// Takes the cell name from each gun button line and drops repeats, because one cell
			// can give several button lines. For example, "button
			// Constructor/Canvas/Equipments/Guns/CellA/Frame" yields "A".
			return Regex.Matches(screen, "button   " + Canvas + "Equipments/Guns/Cell(\\w+)/").Cast<Match>().Select(m => m.Groups[1].Value).Distinct().ToList();
		}

		[Fact]
		public void TheHangarsCheckpointSaveIsReadBackAtTheNextStart()
		{
			using (PlayerRun player = new PlayerRun())
			{
				// The hangar's roll saves at its checkpoint (GlobalSaveAction.save(Constructor)).
				string first = player.Run(PlayerRun.EnterSkirmish.Concat(new[] { "screen" }).ToArray());
				Assert.DoesNotContain("Exception", first);
				// The rolled guns are kept in screen order, so the Equal on the second run checks
				// both the names and their order.
				List<string> rolled = Guns(PlayerRun.Screens(first)[0]);
				Assert.Equal(3, rolled.Count);
				string file = File.ReadAllText(player.SavePath);
				// Matches each save section by its "sid" JSON field, so every tag listed must be
				// written by the first run alone.
				foreach (string tag in new[] { SaveManager.SKIRMISH_SHIP_TAG, SaveManager.SKIRMISH_PROGRESS_TAG, "novel", "achievements", "settings" })
					Assert.Contains("\"sid\":\"" + tag + "\"", file);

				// A new Player: the start reads the file into ShipSlot, Continue goes back to the same gear.
				string second = player.Run(PlayerRun.ContinueSkirmish.Concat(new[] { "screen" }).ToArray());
				Assert.DoesNotContain("Exception", second);
				string screen = PlayerRun.Screens(second)[0];
				Assert.StartsWith(" (Constructor)", screen);
				Assert.Equal(rolled, Guns(screen));
			}
		}
	
		[Fact]
		public void TheHangarsRerollCompletesAnAchievementWhosePopupShowsAndWhoseStacksAreKept()
		{
			using (PlayerRun player = new PlayerRun())
			{
				string output = player.Run(PlayerRun.EnterSkirmish.Concat(new[] { "click Reset", "wait 0.5", "screen", "wait 4", "screen" }).ToArray());
				Assert.DoesNotContain("Exception", output);
				Assert.Contains("Set RESET_BTN_ACH achievent done", output);
				string[] screens = PlayerRun.Screens(output);
				Assert.Contains("image    " + Canvas + "AchievementDescription/Panel/Icon RESET_BTN_ACH", screens[0]);
				Assert.Contains("text     " + Canvas + "AchievementDescription/Panel/Header \"Второй шанс\"", screens[0]);
				Assert.Contains("text     " + Canvas + "AchievementDescription/Panel/Description \"Перебросьте бой в ангаре\"", screens[0]);
				// The popup hides after its three seconds.
				Assert.DoesNotContain("AchievementDescription", screens[1]);
				// Reads the achievements section back from the save file; Single throws unless
				// exactly one entry is named RESET_BTN_ACH.
				Achievements.AchievementSettings saved = player.Saves().Load<AchievementsData>(player.SavePath, SaveManager.ACHIEVEMENTS_TAG)
					.achievements.Single(a => a.name == "RESET_BTN_ACH");
				Assert.Equal(1, saved.currentStacks);

				// The next start reads the stacks back: the achievement is done, another re-roll neither counts nor shows it.
				string again = player.Run(PlayerRun.EnterSkirmish.Concat(new[] { "click Reset", "wait 0.5", "screen" }).ToArray());
				Assert.DoesNotContain("Exception", again);
				Assert.Contains("text     " + Canvas + "Wave/Rerolls \"x0\"", again);
				Assert.DoesNotContain("RESET_BTN_ACH", again);
				Assert.DoesNotContain("AchievementDescription", again);
			}
		}

		/// <summary>Runs frames of the engine stand-in in this process, with what the game logs meanwhile.</summary>
		static string Frames(int count)
		{
			// Console output is redirected so the game's logs can be searched. The finally block
			// restores the real writer even when a frame throws, so later tests don't write into
			// this one's log.
			TextWriter console = Console.Out;
			StringWriter log = new StringWriter();
			Console.SetOut(log);
			try
			{
				for (int i = 0; i < count; i++)
					Engine.RunFrame();
			}
			finally
			{
				Console.SetOut(console);
			}
			return log.ToString();
		}

		[Fact]
		public void WithSteamACompletedAchievementIsSetInSteam()
		{
			// A SteamManager is only added when none is initialized yet, so one left over from an
			// earlier test in the process is reused.
			if (!SteamManager.Initialized)
				new GameObject("SteamManager").AddComponent<SteamManager>();
			Achievements.AchievementManager manager = ScriptableObject.CreateInstance<Achievements.AchievementManager>();
			manager.m_names = new List<Achievements.AchievementSettings> { new Achievements.AchievementSettings("RESET_BTN_ACH", 1, 0) };
			manager.Initialize(new Signal<AchievementsDoneVO>(), GameType.Steam);

			// Adding one stack is checked on both Steam sides: the achievement flag and the
			// RESET_BTN_ACH_STAT stat, which ends at 1.
			manager.AddStacksToAchievement("RESET_BTN_ACH", 1);

			bool achieved;
			int stacks;
			Assert.True(Steamworks.SteamUserStats.GetAchievement("RESET_BTN_ACH", out achieved) && achieved);
			Assert.True(Steamworks.SteamUserStats.GetStat("RESET_BTN_ACH_STAT", out stacks));
			Assert.Equal(1, stacks);
		}

		[Fact]
		public void TheLeaderboardFindsItsBoardUploadsTheValueAndDownloadsTheEntriesThroughSteam()
		{
			// Steam starts with its boot object; its Update runs Steam's callbacks each frame.
			new GameObject("SteamManager").AddComponent<SteamManager>();
			// One frame lets the new SteamManager start up before Initialized is checked.
			Frames(1);
			Assert.True(SteamManager.Initialized);
			Leaderboard.LeaderboardManager leaderboard = ScriptableObject.CreateInstance<Leaderboard.LeaderboardManager>();
			leaderboard.currentChanger = Leaderboard.LeaderboardChangers.Steam;
			leaderboard.SetUp();
			Assert.Same(leaderboard, Leaderboard.LeaderboardManager.Instance);
			// The board is found (made) on a later frame; the current stat is uploaded to it.
			string found = Frames(2);
			Assert.Contains("Leaderboard TOP_RUNNER_BOARD was downloaded", found);
			Assert.Contains("Successfully update leaderboard", found);

			leaderboard.SetValue(Leaderboard.LeaderboardManager.LeaderStats.TOP_RUNNER, 42);
			Assert.Contains("Successfully update leaderboard", Frames(1));
			Assert.Equal(42, leaderboard.GetStat(Leaderboard.LeaderboardManager.LeaderStats.TOP_RUNNER));

			// The entries fill the list handed back once the download arrives.
			List<Leaderboard.UserEntry> global = leaderboard.GetGlobalLeaderboardEntries(Leaderboard.LeaderboardManager.LeaderStats.TOP_RUNNER, 10, 0);
			List<Leaderboard.UserEntry> around = leaderboard.GetAroundLeaderboard("TOP_RUNNER", -2, 2);
			// The lists are handed back empty and filled later by a Steam callback, so they stay
			// empty until the next frame runs.
			Assert.Empty(global);
			Frames(1);
			Leaderboard.UserEntry mine = Assert.Single(global);
			Assert.Equal(Steamworks.SteamFriends.GetPersonaName(), mine.name);
			Assert.Equal(1, mine.position);
			Assert.Equal(42, mine.score);
			// With only this player's score on the board, the window from -2 to 2 around them
			// holds just that one entry.
			Assert.Equal(42, Assert.Single(around).score);
		}

		[Fact]
		public void WithoutSteamTheLeaderboardKeepsNothingAndHandsBackBlankEntries()
		{
			Leaderboard.ILeaderboardChanger empty = new Leaderboard.EmptyLeaderboardChanger();
			empty.SetStatValue("TOP_RUNNER", 42);
			Assert.Equal(0, empty.GetCurrentStatValue("TOP_RUNNER"));
			List<Leaderboard.UserEntry> global = empty.GetGlobalLeaderboard("TOP_RUNNER", 3, 0);
			// The empty changer pads its results with blank entries instead of keeping values.
			// Asking for 3 global entries gives 3, and asking for 2 around plus 2 gives 4, each
			// with a null name and a score of 0.
			Assert.Equal(3, global.Count);
			Assert.All(global, entry => Assert.True(entry.name == null && entry.score == 0));
			Assert.Equal(4, empty.GetAroundLeaderboard("TOP_RUNNER", 2, 2).Count);
		}
}
}
