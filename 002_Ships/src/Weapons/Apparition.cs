/*
 * Apparition is a player power whose shots are produced by its required mediator. Each shoot
 * method wraps an empty ProjectileVO, dispatches it on the matching Power signal, and lets the
 * listeners fill it in.
 */
using static Combat;
using Ships;
using System;
using System.Collections.Generic;
using UnityEngine;
using static WeaponSetup;

namespace Weapons
{
    [RequireComponent(typeof(ApparitionMediator))]
    public class Apparition : Power
    {
        public AdditionalApparition settings;
        public GameObject _alterDebuffEffect;
        public LayerMask enemyMask;
        public Action<GameObject> EXMainCollisionAction = (go) => { };
        public Transform buffedProjectile;
        public GameObject buffedShip;
        public List<GameObject> debuffedShip = new List<GameObject>();
        public Action<GameObject, GameObject> mainAction;
        public SpeedModifier speedModifier;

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
            // The dispatch still runs, but callers always get null here, whatever the listeners
            // put in vo.
            return null;
        }
    }
}
