/*
 * Grace dominion component with a block sound and a HUD manager reference. Its ShieldAction does
 * nothing, so no projectile handling happens here.
 */
using static Combat;
using Ships;
using UnityEngine;

namespace Dominions
{
    [RequireComponent(typeof(GraceMediator))]
    public class Grace : Dominion
    {
        public override string collisionEffectKey { get { return "GraceEffect"; } }

        public AudioClip graceBlock;
        public HUDManager manager;
        public override void ShieldAction(object projectile)
        {
        }
    }
}
