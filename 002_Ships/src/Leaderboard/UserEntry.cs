/*
 * Holds one leaderboard row: player name, rank position and score.
 */
using UnityEngine;

namespace Leaderboard
{
    public class UserEntry
    {
        public string name;
        public int position;
        public int score;
    }
}
