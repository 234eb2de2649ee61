/*
 * Hands empressView, set by a subclass beforehand, to boss registration.
 */
using DamageNumbersPro;
using UnityEngine;

public class BaseEmpressMediator : BaseBossMediator
{
    protected EmpressView empressView;

    protected virtual void RegisterEnemy()
    {
        base.RegisterEnemy(empressView);
    }
}
