/*
 * Liturgy dominion component holding a shield color. Each projectile its shield meets is passed to
 * ShieldActionSignal listeners, and Unity adds a LiturgyMediator with it.
 */
using static Combat;
using Ships;
using Weapons;
using UnityEngine;

namespace Dominions
{
    [RequireComponent(typeof(LiturgyMediator))]
    public class Liturgy : Dominion
    {
        public override string collisionEffectKey { get { return "LiturgyEffect"; } }
        public EnemyColor shieldColor;
        
        public override void ShieldAction(object proj)
        {
            ShieldActionSignal.Dispatch(proj);
        }
    }
}
