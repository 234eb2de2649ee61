/*
 * Condemnation is a player power that hands both shots to its required mediator through the Power
 * signals and returns the projectile the listeners set. It is also a fire modifier that always
 * forbids firing, and it reads its next color from a ColorHUD.
 */
using static Combat;
using Ships;
using System.Collections.Generic;
using UnityEngine;
using static WeaponSetup;

namespace Weapons
{
    [RequireComponent(typeof(CondemnationMediator))]
    public class Condemnation : Power, IFIreModifier
    {
        public float alterDebuffTime;

        public AdditionaCondemnation settings;
        public List<Projectile> alterProjectiles;
        public Transform alterParent;
        public ColorHUD colorHUD;
        public float percentForEX;
        public AudioClip mainMatchHit;
        public AudioClip alterMatchHit;

        public GameObject alterDebuffEffect;

        /// <summary>
        /// Every read calls GetNextColor again instead of returning a stored value.
        /// </summary>
        public EnemyColor getMainColor => colorHUD.GetNextColor();

        protected void OnDestroy()
        {
            // Unity calls OnDestroy when the component is destroyed, and at that point this drops
            // the inherited alterProjectile shot parameters.
            alterProjectile = null;
        }

        public Ships.Enemy.FireModes Modify()
        {
            return Ships.Enemy.FireModes.CannotFire;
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

        public Ships.EnemyMovement.ISpeedModifier changer;
    }
}
