/*
 * Parable is a player power that hands both shots to its required mediator through the Power
 * signals and returns whatever projectile the listeners put into the ProjectileVO. nextColor calls
 * colorHUD.GetNextColor on every read.
 */
using static Combat;
using Ships;
using System;
using UnityEngine;
using UnityEngine.UI;
using static WeaponSetup;

namespace Weapons
{
    [RequireComponent(typeof(ParableMediator))]
    public class Parable : Power
    {
        public AdditionalParable settings;
        public bool isLastWasRight;
        public AudioClip alterMatchHit;
        public ColorHUD colorHUD;

        public EnemyColor nextColor
        {
            get { return colorHUD.GetNextColor(); }
        }

        public Action<GameObject> mainCollisionAction;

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
