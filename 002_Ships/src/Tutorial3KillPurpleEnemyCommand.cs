/*
 * Has the player destroy a purple enemy. Purple enemies get a DestroySignal listener and their HP
 * set to 1500, and all others have HealthPoint disabled. When a purple enemy is destroyed,
 * HealthPoint is re-enabled on every enemy, controls are locked and completion is reported.
 */
using Ships;
using System.Collections;
using System.Collections.Generic;
using strange.extensions.pool.api;
using UnityEngine;

//Убиваем фиолетового врага
public class Tutorial3KillPurpleEnemyCommand : TutorialCommand
{
    private EnemyFormationView enemyFormation;

    private Ship ship;

    public override void Execute()
    {
        base.Execute();
        enemyFormation = FindObjectOfType<EnemyFormationView>();
        ship = FindObjectOfType<Ship>();
        // запускаем корутину
        StartCoroutine(WaitAttack());
    }

    private bool isDestroy;

    IEnumerator WaitAttack()
    {
        yield return new WaitForEndOfFrame();

        isDestroy = false;

        var enemies = enemyFormation.enemies;
        foreach (var enemy in enemies)
        {
            if (enemy.shipColor == EnemyColor.purple)
            {
                enemy.DestroySignal.AddListener(OnDestroySignal);

                // Only the current HP is set here, not the maximum.
                enemy.GetComponent<Ships.HealthPoint>().setHP.Invoke(1500);
            }
            else
            {
                enemy.GetComponent<Ships.HealthPoint>().enabled = false;
            }
        }


        ship.blockAttackController = false;
        ship.blockMovementController = false;

        // Only purple enemies have the listener, so the wait ends when one of them is destroyed.
        yield return new WaitWhile(() => !isDestroy);

        foreach (var enemy in enemies)
        {
            // Re-enables all listed enemies, including the purple ones whose HealthPoint was never
            // disabled.
            enemy.GetComponent<Ships.HealthPoint>().enabled = true;
        }

        ship.blockAttackController = true;
        ship.blockMovementController = true;

        EndUseCommandSignal.Dispatch(this);

        Object.Destroy(this);
    }

    private void OnDestroySignal()
    {
        isDestroy = true;
    }
}
