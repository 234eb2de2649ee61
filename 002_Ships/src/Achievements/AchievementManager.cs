/*
 * A ScriptableObject asset that holds the achievement settings list and turns each entry into an
 * AchievementsCall bound to either the Steam backend or the internal one. Initialize must run
 * first, because it creates the dictionary and sets Instance, which InternalAchievements reads.
 * AddStacksToAchievement passes stack changes to the call, which runs the backend actions and the
 * actions that copy the count into m_names. Outside Steam, the manager then saves m_names and
 * dispatches the done signal. IsInitialized is static, so only the first Initialize builds
 * anything; later calls only replace the signal and option.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Achievements
{
    [CreateAssetMenu]
    public class AchievementManager : ScriptableObject
    {
        /// <summary>
        /// Set by the first Initialize; InternalAchievements reads m_names through it to answer
        /// IsDone.
        /// </summary>
        public static AchievementManager Instance;
        /// <summary>
        /// Keyed by AchievementSettings.name and filled in Initialize; it is null until then, so
        /// AddStacksToAchievement and IsAchievementDone need Initialize to have run.
        /// </summary>
        private Dictionary<string, AchievementsCall> achievements;

        [Tooltip("Names only for internal using")]
        public List<AchievementSettings> m_names;
        public GameType option;

        /// <summary>
        /// Stays null if Initialize received null; AddStacksToAchievement then saves but dispatches
        /// nothing.
        /// </summary>
        private Signal<AchievementsDoneVO> newDoneAchievementSignal;

        /// <summary>
        /// Static, so it is shared by every AchievementManager asset; once true, no other asset
        /// builds its dictionary.
        /// </summary>
        static public bool IsInitialized { get; private set; }

        private bool isSteam;

        /// <summary>
        /// Add stacks in achievement and process changes to SaveManager (if could)
        /// </summary>
        public void AddStacksToAchievement(string achievementName, int stacks = 1, bool needReset = false)
        {
            // Unknown names already count as done in IsAchievementDone, so this also covers them.
            // The early exit means the signal below fires only on the transition to done, never
            // for an achievement that was already done.
            if (!achievements.ContainsKey(achievementName) || IsAchievementDone(achievementName))
            {
                return;
            }
            AchievementsCall call = achievements[achievementName];
            if (needReset)
            {
                call.ClearStacks();
            }
            call.AddStacks(stacks);
            // The Steam backend stores stats itself inside its update and done actions, so Steam
            // skips the local save and the popup signal.
            if (option == GameType.Steam)
            {
                return;
            }
            // m_names already holds the new count here, because the AddStacks call above ran the
            // update action registered in Initialize.
            Common.manager.SaveManager.SaveAchievements(m_names);
            // AddStacks marked the call dirty, so isDone asks the backend again here instead of
            // reusing the cached value.
            if (newDoneAchievementSignal != null && IsAchievementDone(achievementName))
            {
                foreach (AchievementSettings set in m_names)
                {
                    if (set.name == achievementName)
                    {
                        // The localisation keys come from the name, e.g. "KILLS" gives
                        // "KILLS_HEADER" and "KILLS_DESCRIPTION".
                        AchievementsDoneVO vo = new AchievementsDoneVO(
                            set.image, set.name + "_HEADER", set.name + "_DESCRIPTION");
                        newDoneAchievementSignal.Dispatch(vo);
                        return;
                    }
                }
            }
        }


        /// <summary>
        /// Start AchievementManager (only need once, before work)
        /// </summary>
        public void Initialize(Signal<AchievementsDoneVO> achievementSignal, GameType gameType)
        {
            newDoneAchievementSignal = achievementSignal;
            // Assigned before the IsInitialized check, so a repeated call still changes option
            // (and the Steam early return) without rebuilding the calls.
            option = gameType;
            if (IsInitialized == false)
            {
                Debug.Log("AchievementManager was set up");

                ISetUpAchievements factory;
                IsInitialized = true;

                Instance = this;

                achievements = new Dictionary<string, AchievementsCall>();

                switch (option)
                {
                    case GameType.Steam:
                        factory = new SteamAchievements();
                        isSteam = true;
                        break;
                    default:
                        factory = new InternalAchievements();
                        isSteam = false;
                        break;
                }

                for (int i = 0; i < m_names.Count; i++)
                {
                    // A per-iteration copy of i, so each lambda below captures its own entry
                    // rather than the shared loop variable.
                    int index = i;
                    string name = m_names[i].name;
                    Func<bool> isDone = () => factory.IsDone(name);

                    // Copies the stored count into the settings entry before the call is built, so
                    // the AchievementsCall starts from the restored stack count.
                    factory.SetUp(m_names[index], name);
                    // Dictionary.Add throws on a duplicate name, so every name in m_names must be
                    // distinct.
                    achievements.Add(m_names[index].name, new AchievementsCall(isDone, m_names[index].currentStacks, m_names[index].neededStacks));


                    AchievementsCall call = achievements[m_names[index].name];
                    if (factory != null)
                    {
                        // The backend actions are registered first, so on each change they run
                        // before the settings entry is updated.
                        call.AddSetDoneAction(() => factory.SetDone(name));
                        call.AddUpdateStatsAction((int count) => factory.UpdateStats(name, count));
                    }

                    // Forces the stored count to the target when the achievement completes.
                    call.AddSetDoneAction(() => m_names[index].currentStacks = m_names[index].neededStacks);
                    call.AddUpdateStatsAction((int count) => m_names[index].currentStacks = count);
                }
            }
        }

        /// <summary>
        /// Check if the Achievement End
        /// </summary>
        public bool IsAchievementDone(string achievementName)
        {
            // An unknown name reports true, which makes AddStacksToAchievement ignore it.
            return !achievements.ContainsKey(achievementName) || achievements[achievementName].isDone;
        }
    }
}
