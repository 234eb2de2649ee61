/*
 * Fetches SunView first, then runs base registration, then registers the boss.
 */
using DamageNumbersPro;
using UnityEngine;

public class SunMediator : BaseSunMediator
{
    public override void OnRegister()
    {
        sunView = GetComponent<SunView>();

        base.OnRegister();

        RegisterEnemy();
    }
}
