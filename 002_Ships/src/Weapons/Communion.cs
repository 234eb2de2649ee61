/*
 * Communion is a player power that passes both shots to its required mediator through the Power
 * signals, and the listeners fill the ProjectileVO. Its fields hold state those listeners share,
 * such as stat changers and a map from each enemy to its coroutine.
 */
using static Combat;
using Ships;
using System;
using System.Collections.Generic;
using UnityEngine;
using static RoleSystem.RoleSystemInstance;
using static WeaponSetup;

namespace Weapons
{
    [RequireComponent(typeof(CommunionMediator))]
    public class Communion : Power
    {
        public AdditionalCommunion settings;
        public Func<float> mainDamage;
        public float alterDebuffTime;
        public RoleSystem.SimpleStatMultilier statChanger;
        public RoleSystem.SimpleStatMultilier armorStatChanger;
        public HealthPoint hp;
        public GameObject communionAlterDebuff;
        public Dictionary<Enemy, Coroutine> debuffedShips;
        public LayerMask enemyMask;
        public Dictionary<int, int> counters;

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
            // This always returns null, even if the listeners set vo.projectile.
            return null;
        }
    }
}
