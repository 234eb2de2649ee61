/*
 * Adds a 0.0001 ShootRate multiplier to every enemy in the formation except the first two, and
 * sets their weapons' isReloadWeap flag. The coroutine waits for the end of the frame, then one
 * second, applies the multiplier, waits one more second and ends the step.
 */
using strange.extensions.command.impl;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Tutorial7RemoveShootRateDeathCommand : TutorialCommand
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

        RoleSystem.IStatChanger changer = new RoleSystem.SimpleStatMultilier(0.0001f);

        yield return new WaitForSeconds(1f);

        // The loop starts at index 2, so enemies 0 and 1, the two that Tutorial7SetEnemyCommand
        // repositions, are left as they are.
        for (int i = 2; i < enemyFormation.enemies.Count; i++)
        {
            enemyFormation.enemies[i].roleSystem.ShipStats[RoleSystem.RoleSystemInstance.CalculatedStats.ShootRate.ToString()].AddChanger(changer);
            enemyFormation.enemies[i].weapon.isReloadWeap = true;
        }

        yield return new WaitForSeconds(1f);

        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }
}
