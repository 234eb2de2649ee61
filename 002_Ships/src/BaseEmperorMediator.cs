/*
 * Hands emperorView, set by a subclass beforehand, to boss registration.
 */
using DamageNumbersPro;
using UnityEngine;

public class BaseEmperorMediator : BaseBossMediator
{
    protected EmperorView emperorView;

    protected virtual void RegisterEnemy()
    {
        base.RegisterEnemy(emperorView);
    }
}
