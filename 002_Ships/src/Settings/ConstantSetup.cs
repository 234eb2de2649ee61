/*
 * Collects the game's constant configuration into one asset that can be made from Unity's Create
 * menu. It is a ScriptableObject holding serializable sub-settings for acts, dominions, generation
 * counts, role-system point tables, souls, thrones and weapons. Unity stores these nested plain
 * classes inline inside the asset, so they are edited together in the Inspector and not as
 * separate assets.
 */
using Acts;
using Dominions;
using RoleSystem;
using Souls;
using UnityEngine;

namespace Settings
{
    [CreateAssetMenu]
    public class ConstantSetup : ScriptableObject
    {
        [Space] public ActsSettings actsSettings;
        [Space] public DominionsAdditionalSetup dominionSettings;
        [Space] public GenerateSettings generatorSettings;

        public RoleSystemSettings roleSystemSettings;
        [Space] public SoulsSettings soulSettings;
        [Space] public ThroneSettings throneSettings;
        [Space] public WeaponSetup weaponSettings;
    }

    [System.Serializable]
    public class RoleSystemSettings
    {
        public ActsAdditionalPoints actsAdditionalConstants;
        public DominionsAdditionalPoints dominionsAdditionalConstants;
        public PowersAdditionalPoints powersAdditionalConstants;
        public RoleSystemMagicConstants roleSystemConstants;
        public SoulsAdditionalPoints spellsAdditionalConstants;
        public ThronesAdditionalPoints thronesAdditionalConstants;
    }

    [System.Serializable]
    public class GenerateSettings
    {
        /// <summary>
        /// Each Range only clamps the Inspector slider: actsCount moves between 0 and 12, and a
        /// value assigned from code is not limited.
        /// </summary>
        [Range(0, 12)] public int actsCount;

        [Range(0, 8)] public int dominionsCount;

        [Range(0, 12)] public int powersCount;

        [Range(0, 10)] public int spellsCount;

        [Range(0, 5)] public int thronesCount;
    }
}
