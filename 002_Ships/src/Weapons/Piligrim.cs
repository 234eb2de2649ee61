/*
 * Piligrim is a player power whose shots come from its required mediator through the Power
 * signals. The alternative shot is refused while one is already running.
 */
using static Combat;
using Ships;
using System;
using System.Collections.Generic;
using UnityEngine;
using static WeaponSetup;

namespace Weapons
{
    [RequireComponent(typeof(PiligrimMediator))]
    public class Piligrim : Power
    {
        public AdditionalPiligrim settings;

        public Action<GameObject, Projectile> EXAlterCollisionAction = (go, proj) => { };
        public bool isAchievementReached = true;
        public bool isAlterRunning;
        public LayerMask playerMask;
        public Dictionary<int, int> counters;
        public GameObject _alterHealEffect;

        public override Projectile MainShoot()
        {
            var vo = new ProjectileVO();
            MainShootSignal.Dispatch(vo);
            return vo.projectile;
        }

        public override Projectile AlternativeShoot()
        {
            // While isAlterRunning is true, the alternative shot is skipped entirely: nothing is
            // dispatched and null is returned.
            if (!isAlterRunning)
            {
                var vo = new ProjectileVO();
                AlternativeShootSignal.Dispatch(vo);
                return vo.projectile;
            }

            return null;
        }
    }
}
