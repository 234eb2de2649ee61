/*
 * Inspector-serialized tuning for the dominions. DominionsAdditionalSetup holds one settings
 * object per dominion, and each of those classes derives from DominionSettings, so it carries
 * resistanceToDamage besides its own values. The classes hold data only. Range attributes limit
 * the marked fields to 0 to 1 in the inspector, and Space adds a gap above a field.
 */
using System;
using static Combat;
using Ships;
using UnityEngine;
using Weapons;
using RoleSystem;

namespace Dominions
{
    /// <summary>
    /// Serializable so that Unity saves these nested settings inside whichever component holds the
    /// object.
    /// </summary>
    [Serializable]
    public class DominionsAdditionalSetup
    {
        public AnathemaSettings anathema;
        public ConversionSettings conversion;
        public GraceSettings grace;
        public LiturgySettings liturgy;
        public SacramentSettings sacrament;
        public IndulgenceSettings indulgence;
        public RemorseSettings remorse;
        public RosarySettings rosary;
        public LentSettings lent;
        public SermonSettings sermon;
    }

    [Serializable]
    public class DominionSettings
    {
        /// <summary>
        /// Shared by every dominion's settings through inheritance.
        /// </summary>
        public int resistanceToDamage;
    }

    [Serializable]
    public class LentSettings: DominionSettings
    {
        public int additionalEnergy;
    }

    [Serializable]
    public class SermonSettings : DominionSettings
    {
        public float debuffTime;
        public RoleSystemInstance.PrimaryStats speedDebuffStat;
        [Range(0, 1)]
        public float speedDebuffPercent;
    }

    [Serializable]
    public class AnathemaSettings : DominionSettings
    {
        [Space]
        public float damage;
        public int additionalStructure;
    }

    [Serializable]
    public class SacramentSettings : DominionSettings
    {
        [Space]
        public float sacramentStructureRegen;
        public float additionalArmor;
        public RoleSystemInstance.PrimaryStats additionalArmorStat;
        [Range(0, 1)]
        public float additionalArmorPercent;

    }

    [Serializable]
    public class ConversionSettings : DominionSettings
    {
        [Space]
        public float conversionTimeForColorChange;
    }

    [Serializable]
    public class GraceSettings : DominionSettings
    {
        public GameObject GraceEffect;
        [Space]
        public float spiritCount;
    }

    [Serializable]
    public class LiturgySettings : DominionSettings
    {
        [Space]
        [Range(0, 1)]
        public float liturgyPreserveDamagePercentage;
    }

    [Serializable]
    public class IndulgenceSettings : DominionSettings
    {
        public RoleSystemInstance.PrimaryStats additionalTimeStat;

        /// <summary>
        /// These initial values apply only to new objects, and values saved in a scene or prefab
        /// take their place.
        /// </summary>
        public float immuneTime = 2;
        public float reloadImmuneTime = 10;
        [Range(0, 1)]
        public float multiplyAdditionalTime = 0.1f;
    }

    [Serializable]
    public class RosarySettings : DominionSettings
    {
        public float baseDamage;
        public float rotationSpeed;
        public float rotationOffset;
        public Projectile projectile;
        public float speed;
    }

    [Serializable]
    public class RemorseSettings : DominionSettings
    {
        /// <summary>
        /// The default of 100 applies only until the value is set in the inspector.
        /// </summary>
        public int needTakeDamage = 100;
    }
}
