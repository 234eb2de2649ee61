using System.Collections.Generic;

namespace Leaderboard
{
    public class EmptyLeaderboardChanger : ILeaderboardChanger
    {
        public List<UserEntry> GetAroundLeaderboard(string statName, int above, int before)
        {
            List<UserEntry> result = new List<UserEntry>();

            // Example: above 2 and before 3 give 5 blank entries.
            for (int i = 0; i < above + before; i++)
            {
                result.Add(new UserEntry());
            }

            return result;
        }

        public int GetCurrentStatValue(string statName)
        {
            return 0;
        }

        public List<UserEntry> GetGlobalLeaderboard(string statName, int positions, int startPos)
        {
            List<UserEntry> result = new List<UserEntry>();

            for (int i = 0; i < positions; i++)
            {
                result.Add(new UserEntry());
            }

            return result;
        }

        public void SetStatValue(string statName, int value)
        {

        }
    }

}
