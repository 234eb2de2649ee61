/*
 * Same flow as Tutorial3KillEnemyCommand: waits until any formation enemy is destroyed while
 * controls are unlocked. After that it heals every listed enemy by 2000 before unhooking it, locks
 * the controls, waits one second and reports completion.
 */
using Ships;
using System.Collections;
using System.Collections.Generic;
using strange.extensions.pool.api;
using UnityEngine;

//Убиваем первого врага
public class Tutorial3KillOneEnemyCommand : TutorialCommand
{
    private EnemyFormationView enemyFormation;

    private Ship ship;


    public override void Execute()
    {
        base.Execute();
        enemyFormation = FindObjectOfType<EnemyFormationView>();
        ship = FindObjectOfType<Ship>();
        // запускаем корутину
        StartCoroutine(KillEnemy());
    }

    private bool isDestroyEnemy;

    IEnumerator KillEnemy()
    {
        yield return new WaitForEndOfFrame();

        // The flag is reset after the frame wait and before listeners are attached, so only
        // destructions during this step end it.
        isDestroyEnemy = false;
        var enemies = enemyFormation.enemies;
        foreach (var enemy in enemies)
        {
            enemy.DestroySignal.AddListener(OnDestroyEnemy);
        }


        ship.blockAttackController = false;
        ship.blockMovementController = false;

        yield return new WaitWhile(() => !isDestroyEnemy);

        foreach (var enemy in enemies)
        {
            // The heal applies to each enemy still in the list, so the survivors are topped up
            // before completion is reported.
            enemy.GetComponent<Ships.HealthPoint>().Heal(2000);

            enemy.DestroySignal.RemoveListener(OnDestroyEnemy);
        }

        ship.blockAttackController = true;
        ship.blockMovementController = true;

        yield return new WaitForSeconds(1);

        EndUseCommandSignal.Dispatch(this);

        Object.Destroy(this);
    }

    private void OnDestroyEnemy()
    {
        isDestroyEnemy = true;
    }
}
