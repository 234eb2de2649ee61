/*
 * Conversion dominion component with a color HUD, a shield color and particle systems set in the
 * inspector. Projectiles its shield meets go to ShieldActionSignal listeners, and Unity adds a
 * ConversionMediator with it.
 */
using System.Collections.Generic;
using Thrones;
using Weapons;
using UnityEngine;
using static Combat;
using Ships;

namespace Dominions
{
    [RequireComponent(typeof(ConversionMediator))]
    public class Conversion : Dominion
    {
        public override string collisionEffectKey
        {
            get { return "ConversionEffect"; }
        }

        public ColorHUD colorHUD;
        public EnemyColor shieldColor;
        public List<ParticleSystem> pSystem;
        public override void ShieldAction(object projectile)
        {
            ShieldActionSignal.Dispatch(projectile);
        }

    }
}
