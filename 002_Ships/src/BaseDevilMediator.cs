/*
 * Hands devilView, set by a subclass beforehand, to boss registration.
 */
using DamageNumbersPro;
using UnityEngine;

public class BaseDevilMediator : BaseBossMediator
{
    protected DevilView devilView;

    protected virtual void RegisterEnemy()
    {
        base.RegisterEnemy(devilView);
    }
}
