/*
 * Fetches WorldView first, then runs base registration, then registers the boss.
 */
using DamageNumbersPro;
using UnityEngine;

public class WorldMediator : BaseWorldMediator
{
    public override void OnRegister()
    {
        worldView = GetComponent<WorldView>();

        base.OnRegister();

        RegisterEnemy();
    }
}
