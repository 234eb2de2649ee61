/*
 * Gehenna is a player power whose shots are built by its required mediator. Each shoot method
 * dispatches an empty ProjectileVO on a Power signal for the listeners to fill, and the fields
 * hold effects, sounds and callbacks those listeners share.
 */
using UnityEngine;
using Ships;
using System;
using static WeaponSetup;

namespace Weapons
{
    [RequireComponent(typeof(GehennaMediator))]
    public class Gehenna : Power
    {
        /// <summary>
        /// Every read calls hud.GetNextColor again instead of returning a stored value.
        /// </summary>
        public EnemyColor getColor => hud.GetNextColor();

        public AdditionalGehenna settings;

        public ColorHUD hud;

        public Projectile projectile;

        public Effect armageddonEffect;

        public GameObject _armageddonEffect;
        public GameObject _littleArmageddonEffect;

        public LayerMask layerMask;

        public Action<TakeDamageVO> breakArmageddon;

        public Action<Enemy> mainEX;

        public int armageddonKilled;

        public AudioSource chargeSFX;
        public AudioSource flamethrowerSFX;

        public string projectileName;

        public override Projectile MainShoot()
        {
            var vo = new ProjectileVO();
            MainShootSignal.Dispatch(vo);
            // Callers always get null from the main shot; only AlternativeShoot returns the
            // listeners' projectile.
            return null;
        }

        public override Projectile AlternativeShoot()
        {
            var vo = new ProjectileVO();
            AlternativeShootSignal.Dispatch(vo);
            return vo.projectile;
        }
    }
}
