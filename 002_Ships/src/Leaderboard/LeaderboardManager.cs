/*
 * Routes leaderboard stat reads, writes and ranking queries to one backend. The backend is chosen
 * once from the serialized currentChanger setting: a Steam changer or an empty one. SetUp must run
 * before any other call, because the changer field stays null until Initialize runs. Initialize
 * also publishes this asset as the static Instance. Initialized is static, so only the first SetUp
 * call runs Initialize, and SetUp calls after it on any asset skip it.
 */
using Mgl;
using Steamworks;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Leaderboard
{
    [CreateAssetMenu]
    public class LeaderboardManager : ScriptableObject
    {
        #region SYSTEM
        public static LeaderboardManager Instance { get; private set; }
        public static bool Initialized { get; private set; }
        public LeaderboardChangers currentChanger;
        private ILeaderboardChanger changer;

        public void SetUp()
        {
            if (!Initialized)
                Initialize();

            Debug.Log("Leaderboard manager was set up");
        }

        private void Initialize()
        {
            Instance = this;
            Initialized = true;
            if(currentChanger == LeaderboardChangers.Steam)
                changer = new SteamLeaderboardChanger();
            else
                changer = new EmptyLeaderboardChanger();
        }
        #endregion

        public void SetValue(LeaderStats statName, int value)
        {
            // Stat names reach the backend as the enum member's text, e.g. TOP_RUNNER.
            changer.SetStatValue(statName.ToString(), value);
        }

        public int GetStat(LeaderStats statName)
        {
            return changer.GetCurrentStatValue(statName.ToString());
        }

        public List<UserEntry> GetGlobalLeaderboardEntries(LeaderStats statName, int positions, int startPos)
        {
            return changer.GetGlobalLeaderboard(statName.ToString(), positions, startPos);
        }

        /// <summary>
        /// Unlike the other queries this takes the raw stat name string; above and before go to the
        /// backend unchanged.
        /// </summary>
        public List<UserEntry> GetAroundLeaderboard(string statName, int above, int before)
        {
            return changer.GetAroundLeaderboard(statName, above, before);
        }

        public enum LeaderStats
        {
            TOP_RUNNER
        }
    }
}
