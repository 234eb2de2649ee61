/*
 * Hands worldView, set by a subclass beforehand, to boss registration.
 */
using DamageNumbersPro;
using UnityEngine;

public class BaseWorldMediator : BaseBossMediator
{
    protected WorldView worldView;

    protected virtual void RegisterEnemy()
    {
        base.RegisterEnemy(worldView);
    }
}
