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
		static readonly string[] EnterSkirmish = { "click NewGame", "click Схватка", "click История", "wait 2" };
		static readonly string[] ContinueSkirmish = { "click Continue", "click Схватка", "wait 2" };
		const string Canvas = "Constructor/Canvas/";

		static string[] Screens(string output)
		{
			return output.Split(new[] { "--- screen" }, StringSplitOptions.None).Skip(1).ToArray();
		}

		static List<string> Guns(string screen)
		{
			return Regex.Matches(screen, "button   " + Canvas + "Equipments/Guns/Cell(\\w+)/").Cast<Match>().Select(m => m.Groups[1].Value).Distinct().ToList();
		}

		[Fact]
		public void TheHangarsCheckpointSaveIsReadBackAtTheNextStart()
		{
			using (PlayerRun player = new PlayerRun())
			{
				// The hangar's roll saves at its checkpoint (GlobalSaveAction.save(Constructor)).
				string first = player.Run(EnterSkirmish.Concat(new[] { "screen" }).ToArray());
				Assert.DoesNotContain("Exception", first);
				List<string> rolled = Guns(Screens(first)[0]);
				Assert.Equal(3, rolled.Count);
				string file = File.ReadAllText(player.SavePath);
				foreach (string tag in new[] { SaveManager.SKIRMISH_SHIP_TAG, SaveManager.SKIRMISH_PROGRESS_TAG, "novel", "achievements", "settings" })
					Assert.Contains("\"sid\":\"" + tag + "\"", file);

				// A new Player: the start reads the file into ShipSlot, Continue goes back to the same gear.
				string second = player.Run(ContinueSkirmish.Concat(new[] { "screen" }).ToArray());
				Assert.DoesNotContain("Exception", second);
				string screen = Screens(second)[0];
				Assert.StartsWith(" (Constructor)", screen);
				Assert.Equal(rolled, Guns(screen));
			}
		}
	
		[Fact]
		public void TheHangarsRerollCompletesAnAchievementWhosePopupShowsAndWhoseStacksAreKept()
		{
			using (PlayerRun player = new PlayerRun())
			{
				string output = player.Run(EnterSkirmish.Concat(new[] { "click Reset", "wait 0.5", "screen", "wait 4", "screen" }).ToArray());
				Assert.DoesNotContain("Exception", output);
				Assert.Contains("Set RESET_BTN_ACH achievent done", output);
				string[] screens = Screens(output);
				Assert.Contains("image    " + Canvas + "AchievementDescription/Panel/Icon RESET_BTN_ACH", screens[0]);
				Assert.Contains("text     " + Canvas + "AchievementDescription/Panel/Header \"Второй шанс\"", screens[0]);
				Assert.Contains("text     " + Canvas + "AchievementDescription/Panel/Description \"Перебросьте бой в ангаре\"", screens[0]);
				// The popup hides after its three seconds.
				Assert.DoesNotContain("AchievementDescription", screens[1]);
				Achievements.AchievementSettings saved = player.Saves().Load<AchievementsData>(player.SavePath, SaveManager.ACHIEVEMENTS_TAG)
					.achievements.Single(a => a.name == "RESET_BTN_ACH");
				Assert.Equal(1, saved.currentStacks);

				// The next start reads the stacks back: the achievement is done, another re-roll neither counts nor shows it.
				string again = player.Run(EnterSkirmish.Concat(new[] { "click Reset", "wait 0.5", "screen" }).ToArray());
				Assert.DoesNotContain("Exception", again);
				Assert.Contains("text     " + Canvas + "Wave/Rerolls \"x0\"", again);
				Assert.DoesNotContain("RESET_BTN_ACH", again);
				Assert.DoesNotContain("AchievementDescription", again);
			}
		}
}
}
