/*
 * The Steamworks backend: the done state comes from Steam's achievement flag, completion sets the
 * achievement, and counts go to a stat named after the achievement plus "_STAT". Both writes call
 * StoreStats and log when it fails. SetUp seeds the settings entry from that stat during
 * Initialize.
 */
using Steamworks;
using System;
using Debug = UnityEngine.Debug;

namespace Achievements
{
    /// <summary>
    /// Process Steam version Achievements
    /// </summary>
    public class SteamAchievements : ISetUpAchievements
    {
        public Func<string, bool> IsDone
        {
            get
            {
                return str => 
                {
                    // Without Steam, every achievement reports done, so AchievementsCall and the
                    // manager ignore all stack changes.
                    if (!SteamManager.Initialized)
                    {
                        return true;
                    }

                    SteamUserStats.GetAchievement(str, out bool isDone);
                    
                    return isDone;
                };
            }
        }

        public Action<string> SetDone
        {
            get
            {
                return str =>
                {
                    SteamUserStats.SetAchievement(str);
                    if (!SteamUserStats.StoreStats())
                    {
                        Debug.LogWarning("Set achievement interrupt - something goes wrong");
                    }
                };
            }
        }

        public Action<string, int> UpdateStats
        {
            get
            {
                return (str, count) =>
                {
                    // Example: the achievement "KILLS" writes the stat "KILLS_STAT".
                    SteamUserStats.SetStat(str + "_STAT", count);
                    if (!SteamUserStats.StoreStats())
                    {
                        Debug.LogWarning("Set achievement interrupt - something goes wrong");
                    }
                };
            }
        }

        public void SetUp(AchievementSettings settings, string name)
        {
            if (SteamManager.Initialized)
            {
                // If the stat cannot be read, the count falls back to the unlock flag: 1 if
                // unlocked, otherwise 0.
                if (!SteamUserStats.GetStat(name + "_STAT", out int current))
                {
                    current = IsDone.Invoke(name) == false ? 0 : 1;
                }

                settings.currentStacks = current;
                settings.name = name;
            }
            else
            {
                // Without Steam, the settings entry keeps its asset values.
                Debug.LogWarningFormat("Set up stat {0} failed: SteamManager not initialized", settings.name);
            }
        }
    }
}
