/*
 * A serializable record per achievement that the manager edits and the save manager persists.
 * AchievementSave adds nothing to SaveManager.
 */
using UnityEngine;
using System;

namespace Achievements
{
    public class AchievementSave : SaveManager
    {
    }
    
    [Serializable]
    public class AchievementSettings
    {
        public string name;
        public int neededStacks;
        public int currentStacks;
        public Sprite image;

        /// <summary>
        /// Done once the count reaches or exceeds the target; with neededStacks 0, the entry is
        /// done from the start.
        /// </summary>
        public bool isDone()
        {
            return currentStacks >= neededStacks;
        }

        public AchievementSettings(string _name, int _neededStacks = 0, int _currentStacks = 0)
        {
            name = _name;
            neededStacks = _neededStacks;
            currentStacks = _currentStacks;
        }
    }
}
