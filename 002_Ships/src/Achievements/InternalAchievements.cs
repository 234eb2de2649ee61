/*
 * The backend used outside Steam. Its done test reads the count in the manager's settings list,
 * and marking done only logs. A stats update rewrites the matching entry in the saved achievements
 * data and saves it back. SetUp restores the saved count into a settings entry during Initialize.
 * It depends on AchievementManager.Instance and Common.manager.SaveManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Debug = UnityEngine.Debug;


namespace Achievements
{
    /// <summary>
    /// Process internal version Achievements (not Steam version)
    /// </summary>
    public class InternalAchievements : ISetUpAchievements
    {
        static public readonly string SettingsSaveFileName = Application.dataPath + $"/PlayerData.cfg?encrypt=true&password=PASSWORD_PLACEHOLDER&tag={"achievements"}";


        public Func<string, bool> IsDone
        {
            get
            {
                // Looks the name up in the manager's list, so the name must exist there;
                // Initialize only builds calls for names that do.
                return str => AchievementManager.Instance.m_names.Find(sett => sett.name == str).isDone();
            }
        }

        public Action<string> SetDone
        {
            get
            {
                return str =>
                {
                    Debug.LogFormat("Set {0} achievent done", str);
                };
            }
        }

        public Action<string, int> UpdateStats
        {
            get
            {
                return (str, count) =>
                {
                    Debug.LogFormat("Set {0} achievent update for {1} stacks", str, count);

                    // Loads the whole saved list, changes every entry with a matching name, and
                    // saves the full list back.
                    List<AchievementSettings> currentPlayerSettings = Common.manager.SaveManager.LoadAchievementsData().achievements;
                    foreach (AchievementSettings setting in currentPlayerSettings)
                    {
                        if (setting.name == str)
                        {
                            setting.currentStacks = count;
                        }
                    }

                    Common.manager.SaveManager.SaveAchievements(currentPlayerSettings);
                };
            }
        }

        /// <summary>
        /// Changes the passed settings object in place. With no saved match, the asset's count
        /// stays as it was; with several matches, the last one wins.
        /// </summary>
        public void SetUp(AchievementSettings settings, string name)
        {
            List<AchievementSettings> currentPlayerSettings = Common.manager.SaveManager.LoadAchievementsData().achievements;
            foreach (AchievementSettings setting in currentPlayerSettings)
            {
                if (setting.name == name)
                {
                    settings.currentStacks = setting.currentStacks;
                }
            }
        }
    }
}
