/*
 * Dominion whose shield action ignores the projectile and only dispatches ShieldActionSignal.
 * Listeners decide the response, using the HUD and the damage counters held here.
 */
using Ships;
using UnityEngine;
using UnityEngine.UI;

namespace Dominions
{
    [RequireComponent(typeof(RemorseMediator))]
    public class Remorse : Dominion
    {
        public override string collisionEffectKey => "Remorse";

        public GameObject hud;
        public Text hudText;
        public int countTakeDamage;
        public int needTakeDamage;

        public Signal ShieldActionSignal = new Signal();

        public override void ShieldAction(object projectile)
        {
            ShieldActionSignal.Dispatch();
        }
    }
}
