/*
 * Serializable inspector data for weapons: a damage cost setup plus one nested settings class per
 * weapon, all grouped under AdditionalWeaponSetup. The classes hold only fields, such as timings,
 * chances, projectile references and primary stat selectors, and contain no logic. Every class is
 * marked Serializable, so Unity stores and edits these values wherever a WeaponSetup field lives.
 */
using RoleSystem;
using System;

using UnityEngine;

using Weapons;


[Serializable]
public class WeaponSetup
{
    public PowersCosts damageSetup;
    public AdditionalWeaponSetup additionalWeaponSetup;

    [Serializable]
    public class AdditionalWeaponSetup
    {
        public AdditionalApparition apparition;
        public AdditionalCommunion communion;
        public AdditionaCondemnation condemnation;
        public AdditionalExodus exodus;
        public AdditionalGehenna gehenna;
        public AdditionalLonginus longinus;
        public AdditionalParable parable;
        public AdditionalPiligrim piligrim;
        public AdditionalPurgatory purgatory;
        public AdditionalSchism schism;
        public AdditionalThorns thorns;
        public AdditionalTithe tithe;
    }

    [Serializable]
    public class AdditionalApparition
    {
        public float mainDebuffTime;
        public float mainDebuffPercentAdditionalTime;
        public Projectile mainProjectile;
        public float distanceForDamage;
        public Projectile alterProjectile;
        public RoleSystemInstance.PrimaryStats mainStat;
    }

    [Serializable]
    public class AdditionalPiligrim
    {
        public float respawnedEnergy;
        public float additionalPercentRespawnedEnergy;
        public Projectile mainProjectile;
        public Projectile alterProjectile;
        public float alterProjectileLivingTime;
        public float mainProjectileLivingTime;
        /// <summary>
        /// Space only inserts a gap in the inspector and has no effect on the values.
        /// </summary>
        [Space]
        public float decreaseCountdownTime;
        [Space]
        public float changeVelocityTime;
        public RoleSystemInstance.PrimaryStats alterStat;
    }

    [Serializable]
    public class AdditionalParable
    {
        public float alterAngle;
        [Space]
        public float alterBonusDamage;
        public Projectile mainProjectile;
        public Projectile alterProjectile;
    }

    [Serializable]
    public class AdditionalSchism
    {
        public float verticalDistanceForAlterEX;
        /// <summary>
        /// Range limits the inspector slider to 0..1; values set from code are not clamped.
        /// </summary>
        [Range(0, 1)] public float verticalDistanceMultiply;

        public DronesShip dronesShips;
        public float speedMultiplier;

        public float movementPoint;
        public float damageForMovementPoint;

        public Projectile alterProjectile;
        public float alterTeleportDistance;

        public RoleSystemInstance.PrimaryStats mainStat;
        public RoleSystemInstance.PrimaryStats alterStat;
    }

    [Serializable]
    public class AdditionalGehenna
    {
        public float width;
        public float chargeTime;

        [Space] public float heigth;

        public Projectile alterProjectile;
        public float purpleColorChance;
        public float purpleColorChanceForMainStat;
        public RoleSystemInstance.PrimaryStats mainStat;
        public float arageddonUndreakableRadius;
    }

    [Serializable]
    public class AdditionaCondemnation
    {
        public float mainBonusDamage;
        public Projectile mainProjectile;

        public float alterDebuffTime;
        public float alterAdditionalDebuffTime;
        public Projectile alterProjectile;
        public float alterBonusDamage;


        public RoleSystemInstance.PrimaryStats alterStat;
    }

    [Serializable]
    public class AdditionalExodus
    {
        /// <summary>
        /// The three 0..1 fields come first, and the remaining timings and distances accept any
        /// float. Three stat selectors cover main, alter and alter debuff time.
        /// </summary>
        [Range(0f, 1f)] public float mainDebuffMultyAdditionalTimeSpeed;
        [Range(0f, 1f)] public float alterAdditionalDestroyChance;
        [Range(0f, 1f)] public float alterAdditionalDebuffTime;

        public float destroyChance;
        public float mainDebuffTime;
        public float mainDebuffSpeedTime;

        public float verticalDistanceForAlterEX;
        public Projectile mainProjectile;
        public float alterDebuffTime;
        public Projectile alterProjectile;
        public RoleSystemInstance.PrimaryStats mainStat;
        public RoleSystemInstance.PrimaryStats alterStat;
        public RoleSystemInstance.PrimaryStats alterDebuffTimeStat;
    }


    [Serializable]
    public class AdditionalThorns
    {
        /// <summary>
        /// Four fields are limited to 0..1 in the inspector. mainActiveColor picks one EnemyColor
        /// value, and there are three stat selectors.
        /// </summary>
        [Range(0f, 1f)] public float chanceToChangeColor;
        [Range(0f, 1f)] public float restoreHpPercentage;
        [Range(0f, 1f)] public float additionalDebuffTime;
        [Range(0f, 1f)] public float additionalBlastDamage;

        public float verticalDistanceForMainEX;
        public float shootingArc;
        public float mainBonusDamage;
        public EnemyColor mainActiveColor;
        public float maxDebuffStack;
        public float debuffTime;

        public Projectile mainProjectile;

        public Projectile alterProjectile;
        public float thornsCount;
        public float beamWidth;

        public float additionalDamage;
        public RoleSystemInstance.PrimaryStats mainStat;
        public RoleSystemInstance.PrimaryStats alterStat;
        public RoleSystemInstance.PrimaryStats alterTimeStat;
    }

    [Serializable]
    public class AdditionalLonginus
    {
        /// <summary>
        /// Two Space attributes split the inspector into groups, and the two health percentages use
        /// 0..1 sliders.
        /// </summary>
        [Space]
        [Range(0f, 1f)] public float alterHealthPercentStandart;
        [Range(0f, 1f)] public float alterHealthPercentAdditional;

        public float explosionRadius;

        [Space]
        public float beamWidth;

        public Projectile mainProjectile;

        public Projectile alterProjectile;

        public EnemyColor alterActiveColor;
        public float alterBonusDamage;
        public float mainBonusDamage;

        public RoleSystemInstance.PrimaryStats alterStat;
    }

    [Serializable]
    public class AdditionalCommunion
    {
        /// <summary>
        /// mainHit is a plain GameObject reference rather than a Projectile; mainStat and alterStat
        /// pick the stat used by each mode.
        /// </summary>
        public GameObject mainHit;
        public float bonusPart;
        public float bonusDamageMainStat;
        public float debuffDecreasePart;
        public float debuffTime;
        public Projectile mainProjectile;
        public Projectile alterProjectile;
        public float alterEXDebuffIncreaser;

        public RoleSystemInstance.PrimaryStats mainStat;
        public RoleSystemInstance.PrimaryStats alterStat;
    }

    [Serializable]
    public class AdditionalPurgatory
    {
        /// <summary>
        /// A Range written with integer bounds still gives a float slider from 0 to 1.
        /// </summary>
        [Range(0, 1)] public float energyDamagePercent;
        [Range(0, 1)] public float energyAdditiveDamagePercent;
        public float debuffTimeDecrease;

        public float energyRestoring;
        public float mainBonusDamage;
        public Projectile mainProjectile;

        /// <summary>
        /// cloud is a third Projectile besides the main and alter ones, with cloudSize as its
        /// separate 2D size.
        /// </summary>
        public Projectile cloud;
        public Vector2 cloudSize;
        public Projectile alterProjectile;

        public RoleSystemInstance.PrimaryStats mainStat;
        public RoleSystemInstance.PrimaryStats alterStat;
    }



    [Serializable]
    public class AdditionalTithe
    {
        /// <summary>
        /// Three fields use 0..1 sliders. Like Purgatory, this class has a cloud projectile with
        /// its own size alongside the main and alter projectiles.
        /// </summary>
        [Range(0, 1)] public float alterDamageForHealth;
        [Range(0, 1)] public float mainRestoreHpPercentage;
        [Range(0, 1)] public float mainChanceToChangeColor;
        public float mainAdditionalDamage;
        public float energyRestoring;
        public float restoreSpiritCount;
        public float maxDebuffStack;
        public float debuffTime;

        public Projectile mainProjectile;

        public Projectile alterProjectile;




        public Projectile cloud;
        public Vector2 cloudSize;

        public RoleSystemInstance.PrimaryStats mainStat;
        public RoleSystemInstance.PrimaryStats alterStat;
    }
}
