/*
 * Exodus is a player power whose shots come from its required mediator through the Power signals,
 * and both return the projectile the listeners set. Two plain helpers sit beside it: FireModifier
 * always forbids firing, and SpeedModifier cancels movement by returning a zero vector whatever
 * velocity it receives.
 */
using static Combat;
using Ships;
using System;
using UnityEngine;
using static WeaponSetup;

namespace Weapons
{
    [RequireComponent(typeof(ExodusMediator))]
    public class Exodus : Power
    {
        public AdditionalExodus settings;

        public Action<Enemy> alterAction;

        public LayerMask enemyMask;

        public Transform buffedProjectile;

        public SpeedModifier speedModifier;

        void ClearMemory()
        {
            buffedProjectile = null;
        }

        public override Projectile MainShoot()
        {
            var vo = new ProjectileVO();
            MainShootSignal.Dispatch(vo);
            return vo.projectile;
        }

        public override Projectile AlternativeShoot()
        {
            var vo = new ProjectileVO();
            AlternativeShootSignal.Dispatch(vo);
            return vo.projectile;
        }
    }

    public class FireModifier : IFIreModifier
    {
        public Ships.Enemy.FireModes Modify()
        {
            return Ships.Enemy.FireModes.CannotFire;
        }
    }

    /// <summary>
    /// Inside Schism, the nested type of the same name is used instead of this one.
    /// </summary>
    public class SpeedModifier : Ships.EnemyMovement.ISpeedModifier
    {
        public Vector3 Modify(Vector3 current)
        {
            return Vector3.zero;
        }
    }
}
