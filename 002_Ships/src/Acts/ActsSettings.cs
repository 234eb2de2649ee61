/*
 * Serializable tuning data for each act, grouped in one container, with one field per act. Every
 * nested settings class derives from ActSettings, so each act also carries a chanceSet value. The
 * Range attributes bound the Inspector sliders. Most fractional fields are limited to 0..1, and
 * EmptyWalls width is limited to 0..0.5. EnemyNumberOneSettings is the only class here whose
 * fields have default values.
 */
using RoleSystem;
using UnityEngine;

namespace Acts
{
    [System.Serializable]
    public class ActsSettings
    {
        public AndTheyShallBowSettings andTheyShallBow;
        public BurntSoulSettings burntSoul;
        public DarkDreamsSettings darkDreams;
        public EmptyWallsSettings emptyWalls;
        public EternalSettings eternal;
        public PowerOfOpressionSettings powerOfOpression;
        public RightHandOfHeavenSettings rightHandOfHeaven;
        public SolitudeOfConfinementSettings solitudeOfConfinement;
        public TerminalPowerSettings terminalPower;
        public TotalTerrorSettings totalTerror;

        public EnemyNumberOneSettings enemyNumberOneSettings;
        public AssassinationSettings assassination;

        /// <summary>
        /// Adds nothing beyond the inherited chanceSet.
        /// </summary>
        [System.Serializable]
        public class AssassinationSettings: ActSettings { }

        [System.Serializable]
        public class RightHandOfHeavenSettings : ActSettings
        {
            public float baseDamage;
            public float changeVelocityTime;
            public SpellProjectile projectile;
            public float respawnedSpirit;
            public float speed;
            public float speedMultiplier;
        }
        [System.Serializable]
        public class TerminalPowerSettings : ActSettings
        {
            /// <summary>
            /// Range only limits the Inspector slider; a value assigned from code is not clamped by
            /// this attribute.
            /// </summary>
            [Range(0f, 1f)]
            public float additionalChancePercent;
            public RoleSystem.RoleSystemInstance.PrimaryStats additionalChanceStat;
            [Range(0f, 1f)]
            public float chanceDestroy;
        }
        [System.Serializable]
        public class AndTheyShallBowSettings : ActSettings
        {
            [Range(0f, 1f)]
            public float additionalTime;
            public RoleSystem.RoleSystemInstance.PrimaryStats additionalTimeStat;
            public float duration;
        }
        [System.Serializable]
        public class DarkDreamsSettings : ActSettings
        {
            [Range(0f, 1f)]
            public float additionalChangeColorChance;
            public RoleSystem.RoleSystemInstance.PrimaryStats additionalChangeColorStat;
            [Range(0f, 1f)]
            public float enemiesToChangeColor;
        }
        [System.Serializable]
        public class EternalSettings : ActSettings
        {
            [Range(0f, 1f)]
            public float additionalMultyStatCount;
            [Range(0f, 1f)]
            public float additionalMultyStatDamageCount;
            public int recoverHealthCount;
        }
        [System.Serializable]
        public class PowerOfOpressionSettings : ActSettings
        {
            [Range(0f, 1f)]
            public float BlueBuffMultiplier;
            [Range(0f, 1f)]
            public float GreenBuffMultiplier;
            [Range(0f, 1f)]
            public float RedBuffMultiplier;
            [Range(0f, 1f)]
            public float YellowBuffMultiplier;
        }
        [System.Serializable]
        public class SolitudeOfConfinementSettings : ActSettings
        {
            public int statsIncreaser;
        }
        [System.Serializable]
        public class BurntSoulSettings : ActSettings
        {
            public int decreaseSoulTime;
            public float multyCount;
            public bool spellUseStructure;
        }
        [System.Serializable]
        public class EmptyWallsSettings : ActSettings
        {
            [Range(0f, 1f)]
            public float height;
            public int hitCount;
            public Vector2 size;
            /// <summary>
            /// The width slider stops at 0.5, half the range allowed for height.
            /// </summary>
            [Range(0f, 0.5f)]
            public float width;
        }
        [System.Serializable]
        public class TotalTerrorSettings : ActSettings
        {
            public float healedEnergyPerEnemy;
            [Range(0f, 1f)]
            public float lastHPForBuff;
        }
        [System.Serializable]
        public class EnemyNumberOneSettings : ActSettings
        {
            /// <summary>
            /// These initializers apply only when a new instance is created; values saved in a
            /// serialized asset replace them.
            /// </summary>
            public float reloadTime = 5.0f;
            public float additionalArmor = 20f;
            public float additionlSpirit = 20f;
        }
        [System.Serializable]
        public class ActSettings
        {
            /// <summary>
            /// The header reads chanceSet as the divisor of the selection chance: a value of 4
            /// means 1/4, or 25%. Range 1..5 keeps it to the listed values, and the default of 1
            /// means always.
            /// </summary>
            [Header("Шанс выбора акта: 1 = 100%, 2 = 50%, 3 = 33%, 4 = 25%, 5 = 20%")]
            [Range(1, 5)]
            public int chanceSet = 1;
        }
    }
}
