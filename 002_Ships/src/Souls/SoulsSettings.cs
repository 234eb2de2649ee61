/*
 * Inspector-serialized tuning for the souls. SoulsSettings holds one settings object per soul plus
 * a shared soulCountdown. Each soul's class derives from SpellSettings, so each has baseDamage and
 * cost. The classes hold data only, and fields marked Range are limited to 0 to 1 in the
 * inspector.
 */
using System;
using Ships;
using UnityEngine;
using RoleSystem;
using Weapons;

namespace Souls
{
    [Serializable]
    public class SoulsSettings
    {
        public AbsolutionSettings absolution;
        public AlmsSettings alms;
        public DiscipleSettings disciple;
        public FallSettings fall;
        public HumilitySettings humility;
        public IconoclastSettings iconoclast;
        public MaranathaSettings maranatha;
        public MartyrSettings martyr;
        public PenanceSettings penance;
        public DogmaSettings dogma;
        public EpistleSettings epistle;
        public DamnationSettings damnation;
        /// <summary>
        /// A single value for all souls, kept outside the per-soul classes.
        /// </summary>
        public float soulCountdown;

        /// <summary>
        /// Nested inside SoulsSettings, so these classes are referenced as SoulsSettings members,
        /// as Lamenter does with MartyrSettings.
        /// </summary>
        [Serializable]
        public class SpellSettings
        {
            public float baseDamage;
            public float cost;
        }
        #region Souls

        /// <summary>
        /// Has the same fields as DamnationSettings: a spell projectile and its speed.
        /// </summary>
        [Serializable]
        public class EpistleSettings : SpellSettings
        {
            public SpellProjectile projectile;
            public float speed;
        }

        [Serializable]
        public class DamnationSettings : SpellSettings
        {
            public SpellProjectile projectile;
            public float speed;
        }

        [Serializable]
        public class MartyrSettings : SpellSettings
        {
            [Range(0,1)]
            public float damageMultiplier;
        }

        [Serializable]
        public class FallSettings : SpellSettings
        {
            public float armorIncreaser;
            public float pushDistance;
            public float transitionTime;
        }

        /// <summary>
        /// Adds no fields, but the separate type still gives this soul its own serialized
        /// baseDamage and cost.
        /// </summary>
        [Serializable]
        public class DiscipleSettings : SpellSettings
        {

        }

        [Serializable]
        public class PenanceSettings : SpellSettings
        {
            public float debuffDecreasePart;
            public float debuffTime;
            public RoleSystemInstance.PrimaryStats additionalDebuffTimeStat;
            [Range(0, 1)]
            public float additionalDebuffTimeMulty;
        }

        [Serializable]
        public class HumilitySettings : SpellSettings
        {
            public float abilitiesOffTime;
            public RoleSystemInstance.PrimaryStats additionalDebuffTimeStat;
            [Range(0,1)]
            public float additionalDebuffTimeMulty;
        }

        [Serializable]
        public class AlmsSettings : SpellSettings
        {
            public SpellProjectile projectile;
            /// <summary>
            /// Typed as a plain Projectile, unlike the SpellProjectile field above it.
            /// </summary>
            public Projectile healProjectile;
            public float speed;
            public float debuffDuration;
            public float healProjectileSpeed;
            [Range(0, 1)]
            public float energyRecoverMulty;
            public RoleSystemInstance.PrimaryStats energyRecoverStat;

        }

        [Serializable]
        public class IconoclastSettings : SpellSettings
        {
            public SpellProjectile projectile;
            public float speed;
            public float additionalDamagePercent;
            public float decreaseCountdown;
            public int additionalStructure;
            public RoleSystemInstance.PrimaryStats additionalDamageStat;
        }

        [Serializable]
        public class MaranathaSettings : SpellSettings
        {
            public float buffTime;
            public RoleSystemInstance.PrimaryStats additionalTimeStat;
            [Range(0, 1)]
            public float additionalTimePercent;
        }

        /// <summary>
        /// Like DiscipleSettings, this holds only the inherited baseDamage and cost.
        /// </summary>
        [Serializable]
        public class AbsolutionSettings : SpellSettings
        {

        }

        /// <summary>
        /// Also holds only the inherited baseDamage and cost.
        /// </summary>
        [Serializable]
        public class DogmaSettings : SpellSettings
        {

        }
        #endregion
    }
}
