// Stand-in for Steamworks.NET's SteamUserStats: the local user's stats, achievements and leaderboards,
// kept in memory for the run (there is no app schema: a stat exists once it has been set, and any
// achievement name is known). Leaderboard calls answer through CallResult (see SteamAPI); the display
// type only matters to Steam's own pages.
using System;
using System.Collections.Generic;

namespace Steamworks
{
	public static class SteamUserStats
	{
		sealed class Board
		{
			public string name;
			public ELeaderboardSortMethod sort;
			// One row per user, in upload order; ranked on demand.
			public readonly List<LeaderboardEntry_t> rows = new List<LeaderboardEntry_t>();
			public readonly Dictionary<ulong, int[]> details = new Dictionary<ulong, int[]>();

			public bool Better(int score, int than)
			{
				return sort == ELeaderboardSortMethod.k_ELeaderboardSortMethodAscending ? score < than : score > than;
			}

			/// <summary>Rows best first, numbered from 1 (ties keep the earlier upload ahead).</summary>
			public List<LeaderboardEntry_t> Ranked()
			{
				List<LeaderboardEntry_t> ranked = new List<LeaderboardEntry_t>();
				foreach (LeaderboardEntry_t row in rows)
				{
					int at = ranked.FindIndex(r => Better(row.m_nScore, r.m_nScore));
					ranked.Insert(at < 0 ? ranked.Count : at, row);
				}
				for (int i = 0; i < ranked.Count; i++)
				{
					LeaderboardEntry_t row = ranked[i];
					row.m_nGlobalRank = i + 1;
					ranked[i] = row;
				}
				return ranked;
			}
		}

		static readonly Dictionary<string, int> s_Stats = new Dictionary<string, int>();
		static readonly HashSet<string> s_Achieved = new HashSet<string>();
		static readonly List<Board> s_Boards = new List<Board>();
		// What each download handle (its index + 1) holds: the rows picked and the board they come from.
		static readonly List<KeyValuePair<Board, LeaderboardEntry_t[]>> s_Downloads = new List<KeyValuePair<Board, LeaderboardEntry_t[]>>();

		public static bool GetStat(string pchName, out int pData)
		{
			return s_Stats.TryGetValue(pchName, out pData);
		}

		public static bool SetStat(string pchName, int nData)
		{
			s_Stats[pchName] = nData;
			return true;
		}

		public static bool GetAchievement(string pchName, out bool pbAchieved)
		{
			pbAchieved = s_Achieved.Contains(pchName);
			return true;
		}

		public static bool SetAchievement(string pchName)
		{
			s_Achieved.Add(pchName);
			return true;
		}

		/// <summary>Commits the stats and achievements set so far; in memory they already are.</summary>
		public static bool StoreStats()
		{
			return true;
		}

		public static SteamAPICall_t FindOrCreateLeaderboard(string pchLeaderboardName, ELeaderboardSortMethod eLeaderboardSortMethod, ELeaderboardDisplayType eLeaderboardDisplayType)
		{
			int index = s_Boards.FindIndex(b => b.name == pchLeaderboardName);
			if (index < 0)
			{
				s_Boards.Add(new Board { name = pchLeaderboardName, sort = eLeaderboardSortMethod });
				index = s_Boards.Count - 1;
			}
			return SteamAPI.Post(new LeaderboardFindResult_t
			{
				m_hSteamLeaderboard = new SteamLeaderboard_t((ulong)index + 1),
				m_bLeaderboardFound = 1,
			});
		}

		public static string GetLeaderboardName(SteamLeaderboard_t hSteamLeaderboard)
		{
			Board board = Find(hSteamLeaderboard);
			return board != null ? board.name : "";
		}

		public static SteamAPICall_t UploadLeaderboardScore(SteamLeaderboard_t hSteamLeaderboard, ELeaderboardUploadScoreMethod eLeaderboardUploadScoreMethod, int nScore, int[] pScoreDetails, int cScoreDetailsCount)
		{
			Board board = Find(hSteamLeaderboard);
			if (board == null)
				return SteamAPI.Post(new LeaderboardScoreUploaded_t { m_bSuccess = 0 });

			ulong user = SteamFriends.LocalUser.m_SteamID;
			int at = board.rows.FindIndex(r => r.m_steamIDUser.m_SteamID == user);
			bool keepBest = eLeaderboardUploadScoreMethod == ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodKeepBest;
			if (at < 0 || !keepBest || board.Better(nScore, board.rows[at].m_nScore))
			{
				int count = pScoreDetails == null ? 0 : Math.Max(0, Math.Min(cScoreDetailsCount, pScoreDetails.Length));
				LeaderboardEntry_t row = new LeaderboardEntry_t { m_steamIDUser = SteamFriends.LocalUser, m_nScore = nScore, m_cDetails = count };
				if (at < 0)
					board.rows.Add(row);
				else
					board.rows[at] = row;
				int[] kept = new int[count];
				if (count > 0)
					Array.Copy(pScoreDetails, kept, count);
				board.details[user] = kept;
			}
			return SteamAPI.Post(new LeaderboardScoreUploaded_t { m_bSuccess = 1 });
		}

		/// <summary>Global: ranks nRangeStart..nRangeEnd (from 1). Around the user: ranks from the user's
		/// rank + nRangeStart to the user's rank + nRangeEnd, none when the user has no score.</summary>
		public static SteamAPICall_t DownloadLeaderboardEntries(SteamLeaderboard_t hSteamLeaderboard, ELeaderboardDataRequest eLeaderboardDataRequest, int nRangeStart, int nRangeEnd)
		{
			Board board = Find(hSteamLeaderboard);
			List<LeaderboardEntry_t> picked = new List<LeaderboardEntry_t>();
			if (board != null)
			{
				List<LeaderboardEntry_t> ranked = board.Ranked();
				int first = nRangeStart, last = nRangeEnd;
				if (eLeaderboardDataRequest == ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobalAroundUser)
				{
					int mine = ranked.FindIndex(r => r.m_steamIDUser.m_SteamID == SteamFriends.LocalUser.m_SteamID);
					first = mine < 0 ? 1 : mine + 1 + nRangeStart;
					last = mine < 0 ? 0 : mine + 1 + nRangeEnd;
				}
				for (int rank = Math.Max(1, first); rank <= Math.Min(ranked.Count, last); rank++)
					picked.Add(ranked[rank - 1]);
			}
			s_Downloads.Add(new KeyValuePair<Board, LeaderboardEntry_t[]>(board, picked.ToArray()));
			return SteamAPI.Post(new LeaderboardScoresDownloaded_t
			{
				m_hSteamLeaderboardEntries = new SteamLeaderboardEntries_t((ulong)s_Downloads.Count),
				m_cEntryCount = picked.Count,
			});
		}

		public static bool GetDownloadedLeaderboardEntry(SteamLeaderboardEntries_t hSteamLeaderboardEntries, int index, out LeaderboardEntry_t pLeaderboardEntry, int[] pDetails, int cDetailsMax)
		{
			pLeaderboardEntry = default(LeaderboardEntry_t);
			ulong handle = hSteamLeaderboardEntries.m_SteamLeaderboardEntries;
			if (handle < 1 || handle > (ulong)s_Downloads.Count)
				return false;
			KeyValuePair<Board, LeaderboardEntry_t[]> download = s_Downloads[(int)handle - 1];
			LeaderboardEntry_t[] rows = download.Value;
			if (index < 0 || index >= rows.Length)
				return false;
			pLeaderboardEntry = rows[index];
			int[] kept;
			if (pDetails != null && download.Key.details.TryGetValue(pLeaderboardEntry.m_steamIDUser.m_SteamID, out kept))
				Array.Copy(kept, pDetails, Math.Min(kept.Length, Math.Min(cDetailsMax, pDetails.Length)));
			return true;
		}

		static Board Find(SteamLeaderboard_t handle)
		{
			ulong i = handle.m_SteamLeaderboard;
			return i >= 1 && i <= (ulong)s_Boards.Count ? s_Boards[(int)i - 1] : null;
		}
	}
}
