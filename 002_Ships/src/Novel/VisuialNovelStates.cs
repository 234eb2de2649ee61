/*
 * Asset holding novel level progress: the last completed level and the level count.
 */
using UnityEngine;

namespace Novel
{
    [CreateAssetMenu]
    public class VisuialNovelStates : ScriptableObject
    {
        public int lastLevelComplete;
        public int levelsCount;
    }
}
