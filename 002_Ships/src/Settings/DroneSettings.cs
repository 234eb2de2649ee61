/*
 * Holds enemy drone weapon tuning in one Create-menu asset, with one serialized field per drone
 * kind and a lookup from a Drones value to its field. Each drone settings class extends Drone,
 * which carries damage, projectile and role-system values. Several extend ArcWeaponSettings for
 * spread shots, and the rest add their own special fields. GetSettings returns the base Drone
 * type, so callers must cast to the specific subclass to reach those extra fields. CommonSettings
 * stands apart: it is not a Drone and is read straight from its field.
 */
using RoleSystem;
using UnityEngine;
using Weapons;

namespace Settings
{
    [CreateAssetMenu]
    public class DroneSettings : ScriptableObject
    {
        /// <summary>
        /// Member order fixes the underlying integers (Death is 0, World is 23, Common is 24), so
        /// reordering or inserting members changes any value already stored as a number, for
        /// example in serialized Unity data.
        /// </summary>
        public enum Drones
        {
            Death,
            Tower,
            HighPriestess,
            WheelOfFortune,
            Hierophant,
            Strength,
            Chariot,
            Ace,
            Magician,
            Fool,
            Moon,
            Knave,
            Lovers,
            Justice,
            Temperance,
            Star,
            Hermit,
            HangedMan,
            Sun,
            Empress,
            Emperor,
            Judgment,
            Devil,
            World,
            Common
        }

        /// <summary>
        /// Field names follow the enum, but the types carry other names: ace holds HydraSettings,
        /// death holds BeholderSettings, fool holds SuccubusSettings, and so on; GetSettings below
        /// is the mapping to rely on.
        /// </summary>
        [Space] public HydraSettings ace;

        [Space] public ChariotSttings chariot;

        [Space] public CommonSettings common;

        [Space] public BeholderSettings death;

        [Space] public DevilSettings devil;

        [Space] public EmperorSettings emperor;

        [Space] public EmpressSettings empress;

        [Space] public SuccubusSettings fool;

        [Space] public HangedMangSettings hangedMan;

        [Space] public HermitSettings hermit;

        [Space] public ArchonSettings hierophant;

        [Space] public GargoyleSettings highPriestess;

        [Space] public JudgmentSettings judgment;

        [Space] public JusticeSettings justice;

        /// <summary>
        /// knave and strength use the plain SimpleDrone type and have only the base Drone values.
        /// </summary>
        [Space] public SimpleDrone knave;

        [Space] public LoversSettings lovers;

        [Space] public SimpleArcWeaponSettings magician;

        [Space] public WitchSettings moon;

        [Space] public StarSettings star;

        [Space] public SimpleDrone strength;

        [Space] public SunSettings sun;

        [Space] public TemperanceSettings temperance;

        [Space] public EfreetSettings tower;

        [Space] public GremlinSettings wheelOfFortune;

        [Space] public WorldSettings world;

        /// <summary>
        /// Returns the matching field typed as Drone. For example, GetSettings(Drones.Chariot)
        /// returns the chariot field, and the caller casts it to ChariotSttings to read
        /// percentAdditionalDamage. Drones.Common, and any integer outside the enum, falls to the
        /// default branch and throws, because CommonSettings is not a Drone and has no case here.
        /// </summary>
        public Drone GetSettings(Drones droneType)
        {
            switch (droneType)
            {
                case Drones.Knave:
                    return knave;
                case Drones.Death:
                    return death;
                case Drones.Hierophant:
                    return hierophant;
                case Drones.Moon:
                    return moon;
                case Drones.Fool:
                    return fool;
                case Drones.Magician:
                    return magician;
                case Drones.Ace:
                    return ace;
                case Drones.WheelOfFortune:
                    return wheelOfFortune;
                case Drones.HighPriestess:
                    return highPriestess;
                case Drones.Chariot:
                    return chariot;
                case Drones.Tower:
                    return tower;
                case Drones.Strength:
                    return strength;
                case Drones.Lovers:
                    return lovers;
                case Drones.Justice:
                    return justice;
                case Drones.Temperance:
                    return temperance;
                case Drones.HangedMan:
                    return hangedMan;
                case Drones.Hermit:
                    return hermit;
                case Drones.Star:
                    return star;
                case Drones.Sun:
                    return sun;
                case Drones.Empress:
                    return empress;
                case Drones.Emperor:
                    return emperor;
                case Drones.Judgment:
                    return judgment;
                case Drones.Devil:
                    return devil;
                case Drones.World:
                    return world;
                default:
                    throw new System.Exception("There is no right drone, but you try to get its settings!");
            }
        }

        /// <summary>
        /// Base values inherited by each settings class that GetSettings can return; each subclass
        /// adds the fields its own weapon needs.
        /// </summary>
        public class Drone
        {
            [Space]
            public float baseDamage;

            public bool ignoreArmor;

            public bool isNeedToCheckRaycast;

            [Header("CommonWeaponSettings")] [Space]
            public EnemyProjectile projectile;

            [Space] public float projectileSpeed;

            /// <summary>
            /// The name is fully qualified because inside namespace Settings the bare name
            /// RoleSystemSettings resolves to Settings.RoleSystemSettings, the different class
            /// declared beside ConstantSetup.
            /// </summary>
            [Header("RoleSystemSettings")] [Space]
            public RoleSystem.RoleSystemSettings roleSettings;

            [Tooltip("In seconds")]
            public float shootRateDeviation;
        }

        [System.Serializable]
        public class SimpleDrone : Drone
        {
        }

        [System.Serializable]
        public class ChariotSttings : SimpleDrone
        {
            /// <summary>
            /// The slider keeps this between 0 and 1, so it is stored as a fraction and not as a 0
            /// to 100 percent.
            /// </summary>
            [Header("SpecialWeaponSettings")] [Space] [Range(0, 1)]
            public float percentAdditionalDamage;
        }

        [System.Serializable]
        public class BeholderSettings : Drone
        {
            [Header("SpecialWeaponSettings")] [Space]
            public float damageFromDebuff;

            public float debuffTime;
        }

        [System.Serializable]
        public class ArchonSettings : Drone
        {
            public float debuffTime;

            public float energyDamage;

            public float maxStackCount;

            public Vector2 sinScope;

            [Header("SpecialWeaponSettings")] [Space]
            public float speedDebuffDecreaser;
        }

        [System.Serializable]
        public class EfreetSettings : Drone
        {
            public float damageWhenChecked;

            public float lowerBorderForTeleportSearch;

            [Header("SpecialWeaponSettings")] [Space]
            public float newYPosInPercents;

            public float playerCheckRadius;
        }

        [System.Serializable]
        public class GargoyleSettings : Drone
        {
            public float healedHP;

            [Header("SpecialWeaponSettings")] [Space]
            public float healRadius;
        }

        [System.Serializable]
        public class GremlinSettings : Drone
        {
            public float buffEffectDur;

            [Header("SpecialWeaponSettings")] [Space]
            public float buffRadius;
        }

        /// <summary>
        /// Shared base for spread-shot drones: shootingArc and shootingCount are inherited by the
        /// Magician, Ace, Lovers, Justice, Temperance and Devil settings.
        /// </summary>
        [System.Serializable]
        public class ArcWeaponSettings : Drone
        {
            [Header("SpecialWeaponSettings")] [Space]
            public float shootingArc;

            public float shootingCount;
        }

        [System.Serializable]
        public class SimpleArcWeaponSettings : ArcWeaponSettings
        {
            [Range(0f, 1f)]
            public float percentAdditionalTimeDebuff;
        }


        [System.Serializable]
        public class HydraSettings : ArcWeaponSettings
        {
            /// <summary>
            /// Qualified with Ships because this file does not import that namespace.
            /// </summary>
            public Ships.Enemy instantiatePrefab;

            [Range(0, 1)]
            public float structureLimit;
        }

        [System.Serializable]
        public class SuccubusSettings : Drone
        {
            /// <summary>
            /// The initializer gives 5 to new instances; a value saved in the asset replaces it
            /// when Unity deserializes.
            /// </summary>
            public int MaxStackCount = 5;

            [Header("SpecialWeaponSettings")] [Space]
            public float arcSize;

            public int armorDecreasingInDebuff;

            public float debuffTime;
        }

        [System.Serializable]
        public class WitchSettings : Drone
        {
            [Header("SpecialWeaponSettings")] [Space]
            public float bombLivingTime;
        }

        [System.Serializable]
        public class LoversSettings : ArcWeaponSettings
        {
        }

        [System.Serializable]
        public class JusticeSettings : ArcWeaponSettings
        {
            [Range(0, 1)]
            public float percentAdditionalDamage;
        }

        [System.Serializable]
        public class TemperanceSettings : ArcWeaponSettings
        {
            public float destroyTime;

            public float minCountEnergy;

            [Range(0, 1)]
            public float percentDamageForEnergyPlayer;
        }

        [System.Serializable]
        public class HangedMangSettings : Drone
        {
            public float damageReduceStructure;

            public float radiusBuff;

            public float timeBuff;

            public float timeReduceStructure;
        }

        [System.Serializable]
        public class HermitSettings : Drone
        {
        }

        /// <summary>
        /// Star repeats the Succubus stack, arc, armor and debuff fields instead of inheriting
        /// them, so a change to one class does not reach the other.
        /// </summary>
        [System.Serializable]
        public class StarSettings : Drone
        {
            public int MaxStackCount = 5;

            public float arcSize;

            public int armorDecreasingInDebuff;

            [Header("SpecialWeaponSettings")] [Space]
            public float cooldownStarDamage;

            public float debuffTime;
        }

        [System.Serializable]
        public class SunSettings : Drone
        {
        }

        [System.Serializable]
        public class EmpressSettings : Drone
        {
            [Header("SpecialWeaponSettings")] [Space]
            public DronesShip drones;
        }

        [System.Serializable]
        public class EmperorSettings : Drone
        {
        }

        [System.Serializable]
        public class JudgmentSettings : Drone
        {
            // Пройденная игроком дистанция автоматом понижает урон на данный процент.
            public float distanceStep;

            [Range(0f, 1f)]
            public float percentDamageForDistancePlayer;

            [Header("SpecialWeaponSettings")] [Space]
            public float shootingCount; // Кол-во снарядов

            public float shootingStepPos; // Разброс снарядов по x
        }

        [System.Serializable]
        public class DevilSettings : ArcWeaponSettings
        {
            [Header("SpecialWeaponSettings")] [Space]
            public float cooldownFlameDamage;

            public float destroyProjectileTime;

            public float timeDispelImmune;
        }

        [System.Serializable]
        public class WorldSettings : Drone
        {
            public int chanceDebuff;

            [Header("SpecialWeaponSettings")] [Space]
            public float debuffTime;
        }

        /// <summary>
        /// Not a Drone subclass, so GetSettings cannot return it. It is read through the common
        /// field directly, and each of its four colour fractions is held between 0 and 1 by the
        /// Inspector slider.
        /// </summary>
        [System.Serializable]
        public class CommonSettings
        {
            [Header("Color identity settings")]
            [Tooltip("Additional blast damage")]
            [Range(0, 1)]
            public float redBuff;

            [Tooltip("Additional spirit restore")]
            [Range(0, 1)]
            public float blueBuff;

            [Tooltip("Slow speed")]
            [Range(0, 1)]
            public float greenBuff;

            [Tooltip("Reduce damage")]
            [Range(0, 1)]
            public float yellowBuff;
        }
    }
}
