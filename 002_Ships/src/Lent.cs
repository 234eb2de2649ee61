/*
 * Dominion that names its collision effect and forwards shielded projectiles through
 * ShieldActionSignal.
 */
using Ships;
using UnityEngine;

[RequireComponent(typeof(LentMediator))]
public class Lent : Dominions.Dominion
{
    public override string collisionEffectKey => "LentEffect";

    public override void ShieldAction(object proj)
    {
        ShieldActionSignal.Dispatch(proj);
    }
}
