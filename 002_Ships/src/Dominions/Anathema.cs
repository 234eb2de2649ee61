/*
 * Anathema dominion component: it names its collision effect, passes each projectile its shield
 * meets to ShieldActionSignal listeners, and keeps a lazily found HealthPoint. Unity adds an
 * AnathemaMediator with it.
 */
using static Combat;
using Ships;
using Weapons;
using UnityEngine;

namespace Dominions
{
    [RequireComponent(typeof(AnathemaMediator))]
    public class Anathema : Dominion
    {
        public override string collisionEffectKey
        {
            get { return effectName; }
        }

        const string effectName = "AnathemaEffect";

        public float additionalDamage;

        public AudioClip damageSFX;

        public override void ShieldAction(object proj)
        {
            ShieldActionSignal.Dispatch(proj);
        }

        private HealthPoint _HP;
        public HealthPoint HP
        {
            get
            {
                // Looked up once and then cached, apart from the base class's own healthPoint
                // cache.
                if (_HP == null) _HP = GetComponent<HealthPoint>();
                return _HP;
            }
        }
    }
}
