/*
 * Hands sunView, set by a subclass beforehand, to boss registration.
 */
using DamageNumbersPro;
using UnityEngine;

public class BaseSunMediator : BaseBossMediator
{
    protected SunView sunView;

    protected virtual void RegisterEnemy()
    {
        base.RegisterEnemy(sunView);
    }
}
