/*
 * Groups tuning for five throne kinds into one serializable block, which ConstantSetup exposes as
 * throneSettings. Each kind extends ThronesSettings, inheriting offset, resistanceToDamage and
 * speed, and adds its own bonus fields.
 */
using RoleSystem;
using UnityEngine;

namespace Settings
{
    [System.Serializable]
    public class ThroneSettings
    {
        public CrusaderSettings crusader;
        public InquisitorSettings inquisitor;
        public LogosSettings logos;
        public MessiahSettings messiah;
        public PontiffSettings pontiff;
    }

    /// <summary>
    /// ThronesSettings, with the extra s, is the shared base class; ThroneSettings above is only
    /// the container.
    /// </summary>
    [System.Serializable]
    public class MessiahSettings : ThronesSettings
    {
        /// <summary>
        /// The slider keeps this a 0 to 1 fraction, paired with the primary stat chosen in
        /// additionalTimeStat.
        /// </summary>
        [Range(0, 1)] public float additionalTimePercent;
        public RoleSystemInstance.PrimaryStats additionalTimeStat;

        [Space] public int eternalBonus;

        public float immuneTime;

        public int recoverHealthCount;
    }

    [System.Serializable]
    public class CrusaderSettings : ThronesSettings
    {
        [Space] public float additionalDamage;
    }

    [System.Serializable]
    public class InquisitorSettings : ThronesSettings
    {
        [Space] public float additionalDamage;

        public int reduceDebuffTime;
    }

    [System.Serializable]
    public class PontiffSettings : ThronesSettings
    {
        [Space] public float additionalBlastRadius;

        public int additionalStructure;
    }

    [System.Serializable]
    public class LogosSettings : ThronesSettings
    {
        [Space] public float energyBonus;

        public float structureBonus;
    }
}
