/*
 * Holds the Sermon dominion's debuff duration, effect prefab and shared speed modifier, which its
 * mediator fills in; shield hits are forwarded through ShieldActionSignal, and as a fire modifier
 * it reports CannotFire.
 */
using Achievements;
using DG.Tweening;
using Ships;
using UnityEngine;

[RequireComponent(typeof(SermonMediator))]
public class Sermon : Dominions.Dominion, IFIreModifier
{
    public float debuffTime;
    public GameObject buffPrefab;
    public EnemyMovement.ISpeedModifier changer;
    public override string collisionEffectKey => "SermonEffect";

    public override void ShieldAction(object proj)
    {
        ShieldActionSignal.Dispatch(proj);
    }

    public Enemy.FireModes Modify()
    {
        return Enemy.FireModes.CannotFire;
    }
}
