/*
 * Fetches EmperorView first, then runs base registration, then registers the boss.
 */
using DamageNumbersPro;
using UnityEngine;

public class EmperorMediator : BaseEmperorMediator
{
    public override void OnRegister()
    {
        emperorView = GetComponent<EmperorView>();

        base.OnRegister();

        RegisterEnemy();
    }
}
