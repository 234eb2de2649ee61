/*
 * Asset holding the suggestion rules plus a debug flag. Each named group fixes a left and a right
 * gun and lists tactic, shield, fighter and spell combinations; a zero value leaves that slot as
 * it is.
 */
using UnityEngine;
using System;

namespace SuggestSystem
{
    [CreateAssetMenu]
    public class SuggestSystemSettings : ScriptableObject
    {
		public bool runInDebugMode;
		
        [Space]
        public SettingsArray[] settings;

        [Serializable]
        public class Settings
        {
            public TacticNames act;

            public ShieldNames dominion;

            public FighterNames throne;

            public SpellNames soul;
        }

        [Serializable]
        public class SettingsArray
        {
            public string name;

            public GunNames powerLeft;
            public GunNames powerRight;

            public Settings[] settings;
        }
    }
}
