/*
 * Fetches DevilView first, then runs base registration, then registers the boss.
 */
using DamageNumbersPro;
using UnityEngine;

public class DevilMediator : BaseDevilMediator
{
    public override void OnRegister()
    {
        devilView = GetComponent<DevilView>();

        base.OnRegister();

        RegisterEnemy();
    }
}
