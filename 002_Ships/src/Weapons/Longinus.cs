/*
 * Longinus is a player power whose two shots are handled by its required mediator: each dispatches
 * a ProjectileVO on a Power signal and returns the projectile the listeners set. Its fields carry
 * beam geometry, damage and callbacks for those listeners.
 */
using static Combat;
using Ships;
using System;
using UnityEngine;
using UnityEngine.UI;
using static WeaponSetup;

namespace Weapons
{
    [RequireComponent(typeof(LonginusMediator))]
    public class Longinus : Power
    {
        /// <summary>
        /// Every read calls hud.GetNextColor again instead of returning a stored value.
        /// </summary>
        public EnemyColor getColor => hud.GetNextColor();

        public AdditionalLonginus settings;

        public GameObject explosionEffect;

        public Func<Enemy, float, float> alterEXNew;
        public Func<Enemy, float, float> mainEXNew;

        public float offset;
        public LayerMask enemyMask;
        public Vector2 beamSize;
        public float beamBoxHeight;

        public int[] hittedEnemiesColor;
        public float damage;
        public Action mainDeShot;
        public ColorHUD hud;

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
