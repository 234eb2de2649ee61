/*
 * Fetches EmpressView first, then runs base registration, then registers the boss.
 */
using DamageNumbersPro;
using UnityEngine;

public class EmpressMediator : BaseEmpressMediator
{
    public override void OnRegister()
    {
        empressView = GetComponent<EmpressView>();

        base.OnRegister();

        RegisterEnemy();
    }
}
