/*
 * Dominion that names its collision effect and passes any projectile given to ShieldAction through
 * ShieldActionSignal; Unity adds an IndulgenceMediator alongside it.
 */
using Ships;
using UnityEngine;

[RequireComponent(typeof(IndulgenceMediator))]
public class Indulgence : Dominions.Dominion
{
    public GameObject buffEffect;
    public GameObject ImmuneEffect;

    public Ship ship;
    public override string collisionEffectKey => "IndulgenceEffect";

    public override void ShieldAction(object proj)
    {
        ShieldActionSignal.Dispatch(proj);
    }
}
