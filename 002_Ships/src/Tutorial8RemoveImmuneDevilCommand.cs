using strange.extensions.command.impl;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lifts the damage immunity from the first enemy after a one-second wait.
/// </summary>
public class Tutorial8RemoveImmuneDevilCommand : TutorialCommand
{
    private EnemyFormationView enemyFormation;

    public override void Execute()
    {
        base.Execute();

        enemyFormation = GameObject.FindObjectOfType<EnemyFormationView>();

        StartCoroutine(IExecute());
    }

    private IEnumerator IExecute()
    {
        yield return new WaitForEndOfFrame();

        DevilWeaponView devil = enemyFormation.enemies[0].GetComponent<DevilWeaponView>();

        yield return new WaitForSeconds(1f);

        devil.ImmuneDamage(false);

        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }
}
