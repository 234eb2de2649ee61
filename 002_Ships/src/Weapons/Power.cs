/*
 * Power is the pooled base of the player's powers. Shooting, velocity calculation and setup are
 * not computed here: each call wraps its arguments in a value object, dispatches it on a signal,
 * and returns whatever the listening mediator wrote back. A mediator must therefore be subscribed
 * before these calls give useful results. The base also lazily supplies the ship's Energy and a
 * parent transform for bullets.
 */
using static Combat;
using UnityEngine;
using Ships;
using RoleSystem;
using System;

namespace Weapons
{
    public abstract class Power : PoolObject
    {
        public enum PowerLocation
        {
            LeftPower,
            RightPower
        }

        public Signal<ProjectileVO> MainShootSignal = new Signal<ProjectileVO>();
        public Signal<ProjectileVO> AlternativeShootSignal = new Signal<ProjectileVO>();
        public Signal<GetVelocityVectorVO> GetVelocityVectorSignal = new Signal<GetVelocityVectorVO>();
        public Signal<bool> SetUpSignal = new Signal<bool>();
        public RoleSystem.RoleSystemInstance roleSystem;

        public PowersCosts.ShotParams mainProjectile, alterProjectile;

        public GameObject _mainProjectileHitEffect,
            _alterProjectileHitEffect,
            _alterAddtitionalDamageEffect;

        private Energy _energy;
        public Func<Projectile> mainShoot, alterShoot;
        public SFXManager.PlayerProjectilesSFX playerSFX;

        private Transform _bulletsParent;
        public float mainShootOffset, alterShootOffset;
        public bool isMainCoroutineStarted, isAlterCoroutineStarted;

        public bool isInitMediator;
        public Ship ship;

        public abstract Projectile MainShoot();

        public abstract Projectile AlternativeShoot();

        /// <summary>
        /// Example: GetVelocityVector(90, 5) packs angle 90 and speed 5 into the value object and
        /// returns whatever result holds after the listeners return.
        /// </summary>
        public Vector3 GetVelocityVector(float angle, float speed) {

            var vo = new GetVelocityVectorVO(angle, speed);
            GetVelocityVectorSignal.Dispatch(vo);

            return vo.result;
        }

        public void SetUp(bool isFirst)
        {
            SetUpSignal.Dispatch(isFirst);
        }

        public Energy energy
        {
            get
            {
                // Retries the lookup while the cached value is null and a ship is set; with no
                // ship it returns null.
                if (_energy == null && ship != null)
                {
                    _energy = ship.GetComponent<Energy>();
                }

                return _energy;
            }
        }

        public Transform bulletsParent
        {
            get
            {
                // Creates a new PlayerBullets object for each Power instance instead of searching
                // for an existing one.
                if (_bulletsParent == null)
                {
                    _bulletsParent = new GameObject("PlayerBullets").transform;
                }

                return _bulletsParent;
            }
        }

        public bool IsRight { get; set; }
    }
}
