/*
 * Thorns is a player power whose two shots are handled by its required mediator: each dispatches a
 * ProjectileVO on a Power signal and returns the projectile the listeners set. Its fields hold
 * beam geometry, damage callbacks and debuff effects for those listeners.
 */
using static Combat;
using Ships;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static WeaponSetup;

namespace Weapons
{
    [RequireComponent(typeof(ThornsMediator))]
    public class Thorns : Power
    {
        public AdditionalThorns settings;
        public float damage;

        public System.Func<Enemy, float, float> mainEX;

        public System.Func<float, GameObject, float> alterEX;
        public int[] hittedEnemiesColor;

        public float offset;
        public LayerMask enemyMask;
        public Vector2 beamSize;
        public float beamBoxHeight;

        public Debuff mainDebuff;

        public GameObject alterDebuffEffect;

        public GameObject hitEffect,
            mainHitEffect;

        /// <summary>
        /// Keyed by ship GameObject, each entry holds a first-in, first-out queue of Effects.
        /// </summary>
        public Dictionary<GameObject, Queue<Effect>> debuffedShips;

        public Effect currentEffect;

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
}
