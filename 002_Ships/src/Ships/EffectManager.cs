using System.Collections.Generic;
using UnityEngine;

namespace Ships
{
    /// <summary>
    /// Manager, that used for managing all effects in game 
    /// </summary>
    public class EffectManager : ScriptableObject
    {
        public Manager manager;

        /// <summary>
        /// Side of effect - player/enemy
        /// </summary>
        public enum EffectHolder
        {
            Player = 0,
            Enemy = 1,
        }
        
        /// <summary>
        /// Nested Manager class
        /// </summary>
        [System.Serializable]
        public class Manager
        {
            [Space(10)]
            [SerializeField] private GameObject defaultEffect;
            [SerializeField] private List<GameObject> enemyEffects;
            [SerializeField] private List<GameObject> playerEffects;

            /// <summary>
            /// Get link to GameObject. PS: Remember about effect destroy
            /// </summary>
            public GameObject GetEffectByName(string name, EffectHolder holder)
            {
                // Any holder other than Enemy uses the player list.
                List<GameObject> necessaryStorage = holder == EffectHolder.Enemy ? enemyEffects : playerEffects;
                
                GameObject necessaryGameObj = necessaryStorage.Find(obj => obj.name == name);
                // Unknown names fall back to defaultEffect, which may itself be null.
                necessaryGameObj = necessaryGameObj == null ? defaultEffect : necessaryGameObj;
                return necessaryGameObj == null ? defaultEffect : necessaryGameObj;
            }
        }
    }
}
