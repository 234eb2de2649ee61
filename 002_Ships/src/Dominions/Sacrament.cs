/*
 * Sacrament dominion component that only supplies its collision effect key. Its ShieldAction is
 * empty.
 */
using static Combat;
using Ships;
using UnityEngine;

namespace Dominions
{
    [RequireComponent(typeof(SacramentMediator))]
    public class Sacrament : Dominion
    {
        public override string collisionEffectKey { get { return "SacramentEffect"; } }

        public override void ShieldAction(object projectile)
        {
        }
    }
}
