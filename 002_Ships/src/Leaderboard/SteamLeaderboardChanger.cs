/*
 * A Steam leaderboard backend. The constructor asks Steam, asynchronously, for a board named after
 * each LeaderboardManager.LeaderStats value plus "_BOARD". OnFindResult stores each handle as it
 * arrives and immediately uploads the current stat to that board. Reads hand back a list at once,
 * which a LeaderboardRequest fills later when Steam's download callback fires. When Steam is not
 * initialized, or a board's handle has not arrived yet, reads return blank entries instead.
 */
using Steamworks;
using System;
using System.Collections.Generic;
using Debug = UnityEngine.Debug;

namespace Leaderboard
{
    public class SteamLeaderboardChanger : ILeaderboardChanger
    {
        #region leaderboards

        /// <summary>
        /// Keys are the full board names returned by Steam, including the "_BOARD" suffix; entries
        /// appear only as find callbacks succeed.
        /// </summary>
        private readonly Dictionary<string, SteamLeaderboard_t> leaderBoards;

        #endregion

        #region standart methods

        public SteamLeaderboardChanger()
        {
            leaderBoards = new Dictionary<string, SteamLeaderboard_t>();

            if (SteamManager.Initialized)
            {
                string[] names = Enum.GetNames(typeof(LeaderboardManager.LeaderStats));

                foreach (string boardName in names)
                {
                    // Boards are sorted descending and displayed as time in seconds; a missing
                    // board is created.
                    SteamAPICall_t allLeaderBoards = SteamUserStats.FindOrCreateLeaderboard(boardName + "_BOARD", ELeaderboardSortMethod.k_ELeaderboardSortMethodDescending,
                                                                                                                  ELeaderboardDisplayType.k_ELeaderboardDisplayTypeTimeSeconds);
                    CallResult<LeaderboardFindResult_t> callback = new CallResult<LeaderboardFindResult_t>();
                    callback.Set(allLeaderBoards, OnFindResult);
                }
            }
            else
            {
                Debug.LogWarning("Can't download leaderboards: Steam not initialized");
            }
        }

        #endregion

        #region main steam methods

        /// <summary>
        /// Returns 0 both when Steam is down and when the stat cannot be read, so callers cannot
        /// tell those cases apart from a real 0.
        /// </summary>
        public int GetCurrentStatValue(string statName)
        {
            if (SteamManager.Initialized && SteamUserStats.GetStat(statName, out int result))
            {
                return result;
            }

            return 0;
        }

        /// <summary>
        /// Takes the bare stat name; the board is looked up with "_BOARD" appended, so the upload
        /// happens only after that board's find callback has stored its handle.
        /// </summary>
        public void SetStatValue(string statName, int value)
        {
            Debug.Log("StartUpdateStat");

            if (SteamManager.Initialized)
            {
                SteamUserStats.SetStat(statName, value);

                string scoreBoard = statName + "_BOARD";
                if (leaderBoards.ContainsKey(scoreBoard))
                {
                    // ForceUpdate replaces the user's score even when the new value is lower, with
                    // no detail data attached.
                    SteamAPICall_t mmrScoreBoard = SteamUserStats.UploadLeaderboardScore(leaderBoards[scoreBoard], ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodForceUpdate, value, null, 0);

                    CallResult<LeaderboardScoreUploaded_t> callback = new CallResult<LeaderboardScoreUploaded_t>();
                    callback.Set(mmrScoreBoard, OnUpdateStat);
                }
                else
                {
                    Debug.LogWarning("Can't upload stat: no such leaderboard");
                }
            }
            else
            {
                Debug.LogWarning("Can't upload leaderboard: Steam not initialized");
            }
        }

        public List<UserEntry> GetGlobalLeaderboard(string statName, int positions, int startPos)
        {
            // Callers pass the bare stat name; the suffix is added here to match the dictionary
            // keys.
            statName += "_BOARD";

            if (SteamManager.Initialized && leaderBoards.ContainsKey(statName))
            {
                SteamLeaderboard_t board = leaderBoards[statName];

                List<UserEntry> result = new List<UserEntry>();

                LeaderboardRequest request = new LeaderboardRequest(result);
                // The request covers startPos to startPos + positions.
                request.StartRequest(board, ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobal, startPos, startPos + positions);

                // The list is returned before any download completes, so it stays empty until
                // OnDownloadDone runs.
                return result;
            }
            else
            {
                List<UserEntry> result = new List<UserEntry>();

                for (int i = 0; i < positions; i++)
                {
                    result.Add(new UserEntry());
                }

                return result;
            }
        }

        public List<UserEntry> GetAroundLeaderboard(string statName, int above, int before)
        {
            statName += "_BOARD";

            if (SteamManager.Initialized && leaderBoards.ContainsKey(statName))
            {
                SteamLeaderboard_t board = leaderBoards[statName];

                List<UserEntry> result = new List<UserEntry>();

                LeaderboardRequest request = new LeaderboardRequest(result);
                // above and before are passed unchanged as the start and end of a range around the
                // user.
                request.StartRequest(board, ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobalAroundUser, above, before);

                return result;
            }
            else
            {
                List<UserEntry> result = new List<UserEntry>();

                // The blank fallback has above + before entries, matching EmptyLeaderboardChanger.
                for (int i = 0; i < above + before; i++)
                {
                    result.Add(new UserEntry());
                }

                return result;
            }
        }

        #endregion

        #region callbacks

        void OnFindResult(LeaderboardFindResult_t result, bool ioFailture)
        {
            // An IO failure and "not found" are handled the same way: no handle is stored, so
            // later reads for that board return blanks.
            if (ioFailture || result.m_bLeaderboardFound == 0)
            {
                Debug.Log("Leaderboard could not be found");
            }
            else
            {
                string boardName = SteamUserStats.GetLeaderboardName(result.m_hSteamLeaderboard);
                // Stored before the SetStatValue call below, so that call finds the handle and
                // uploads.
                leaderBoards.Add(boardName, result.m_hSteamLeaderboard);

                // Removes the six characters of "_BOARD"; e.g. "SCORE_BOARD" becomes "SCORE".
                string statName = boardName.Substring(0, boardName.Length - 6);

                // Writes the current stat back to itself, which uploads it as the board's first
                // score for this user.
                SetStatValue(statName, GetCurrentStatValue(statName));

                Debug.LogFormat("Leaderboard {0} was downloaded", boardName);
            }
        }

        void OnUpdateStat(LeaderboardScoreUploaded_t callback, bool IOFailture)
        {
            // A single | evaluates both conditions; either a failed upload or an IO failure logs
            // the error.
            if (callback.m_bSuccess == 0 | IOFailture)
            {
                Debug.Log("Scores not uploaded: something was wrong");
            }
            else
            {
                Debug.Log("Successfully update leaderboard");
            }
        }

        #endregion


        #region nested classes

        /// <summary>
        /// Fills a list owned by the caller, so entries appear in a list that was already returned.
        /// </summary>
        public class LeaderboardRequest
        {
            private readonly List<UserEntry> _entries;

            public LeaderboardRequest(List<UserEntry> entries)
            {
                _entries = entries;
            }

            /// <summary>
            /// Set after the entries have been added, either at once on the offline path or in the
            /// download callback.
            /// </summary>
            public bool isDone { get; private set; }

            public void StartRequest(SteamLeaderboard_t leaderboard, ELeaderboardDataRequest requestType, int startPos, int endPos)
            {
                if (SteamManager.Initialized)
                {
                    SteamAPICall_t leaderboardt = SteamUserStats.DownloadLeaderboardEntries(leaderboard, requestType, startPos, endPos);

                    CallResult<LeaderboardScoresDownloaded_t> callback = new CallResult<LeaderboardScoresDownloaded_t>();
                    callback.Set(leaderboardt, OnDownloadDone);
                }
                else
                {
                    // Offline, it adds endPos - startPos blank entries and finishes at once.
                    for (int i = 0; i < endPos - startPos; i++)
                    {
                        _entries.Add(new UserEntry());
                    }

                    isDone = true;
                }
            }

            public void OnDownloadDone(LeaderboardScoresDownloaded_t downloadedScores, bool IOFailture)
            {
                SteamLeaderboardEntries_t entries = downloadedScores.m_hSteamLeaderboardEntries;

                for (int i = 0; i < downloadedScores.m_cEntryCount; i++)
                {
                    // Reads entry i by index, with no detail data.
                    SteamUserStats.GetDownloadedLeaderboardEntry(entries, i, out LeaderboardEntry_t entry, null, 0);

                    UserEntry newEntry = new UserEntry
                    {
                        name = SteamFriends.GetFriendPersonaName(entry.m_steamIDUser),
                        position = entry.m_nGlobalRank,
                        score = entry.m_nScore
                    };

                    _entries.Add(newEntry);
                }

                isDone = true;
            }
        }

        #endregion
    }
}
