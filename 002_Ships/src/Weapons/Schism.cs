/*
 * Schism is a player power that hands both shots to its required mediator through the Power
 * signals. MainShoot returns null after dispatching, and AlternativeShoot returns the projectile
 * the listeners set. Its nested SpeedModifier pushes an enemy sideways by a fixed amount.
 */
using static Combat;
using Ships;
using System;
using UnityEngine;
using static WeaponSetup;

namespace Weapons
{
    [RequireComponent(typeof(SchismMediator))]
    public class Schism : Power
    {
        public AdditionalSchism settings;
        public LayerMask enemyMask;
        public SpeedModifier speedModifier;
        public Ships.EnemyMovement.MultiplySpeedModifier stopModifier;
        public Action breakAction;
        public Action<GameObject, float> mainCollisionAction;
        public Action<GameObject> alterCollisionAction;
        public GameObject beamEffect;
        public float lastTimeCollision;
        public float distance;
        public Func<float> getSpeed;
        public ColorHUD hud;
        public AudioSource beamSFX;
        public GameObject effectCreateEnemy;

        public override Projectile MainShoot()
        {
            var vo = new ProjectileVO();
            MainShootSignal.Dispatch(vo);
            return null;
        }

        public override Projectile AlternativeShoot()
        {
            var vo = new ProjectileVO();
            AlternativeShootSignal.Dispatch(vo);
            return vo.projectile;
        }

        public EnemyColor getColor => hud.GetNextColor();

        /// <summary>
        /// Because this nested type shadows Weapons.SpeedModifier inside Schism, the speedModifier
        /// field above is of this type, not the one that zeroes movement.
        /// </summary>
        public class SpeedModifier : Ships.EnemyMovement.ISpeedModifier
        {
            readonly GameObject provider;

            public float value;
            public SpeedModifier(GameObject provider) { this.provider = provider; }

            public Vector3 Modify(Vector3 current)
            {
                // Example: current (1, 2, 0) with value 3 gives (4, 2, 0), and a negative value
                // moves left.
                return current + Vector3.right * value;
            }

            /// <summary>
            /// Two modifiers are equal when they come from the same provider, so list searches such
            /// as Remove can use a new instance built from that provider.
            /// </summary>
            public override bool Equals(object obj)
            {
                return (obj is SpeedModifier) && ((obj as SpeedModifier).provider == provider);
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
        }
    }
}
