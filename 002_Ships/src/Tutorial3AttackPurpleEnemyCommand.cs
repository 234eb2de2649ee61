/*
 * Makes the player hit the purple enemies three times. Non-purple enemies have their HealthPoint
 * disabled, and each TakeDamageSignal from a purple one is counted in OnTakeDamage. After the
 * third hit the purple enemies are healed by 5000, the others' HealthPoint is re-enabled, controls
 * are locked and completion is reported.
 */
using Ships;
using System.Collections;
using System.Collections.Generic;
using strange.extensions.pool.api;
using UnityEngine;

//Атакуем фиолетового врага
public class Tutorial3AttackPurpleEnemyCommand : TutorialCommand
{
    private EnemyFormationView enemyFormation;

    private int needAttack = 3;

    private Ship ship;

    private int currentAttack;

    public override void Execute()
    {
        base.Execute();
        enemyFormation = FindObjectOfType<EnemyFormationView>();
        ship = FindObjectOfType<Ship>();
        // запускаем корутину
        StartCoroutine(WaitAttack());
    }

    IEnumerator WaitAttack()
    {
        yield return new WaitForEndOfFrame();
        // The counter is reset on each run before any listener is attached.
        currentAttack = 0;

        var enemies = enemyFormation.enemies;
        foreach (var enemy in enemies)
        {
            if (enemy.shipColor == EnemyColor.purple)
            {
                enemy.TakeDamageSignal.AddListener(OnTakeDamage);
            }
            else
            {
                enemy.GetComponent<Ships.HealthPoint>().enabled = false;
            }
        }

        ship.blockAttackController = false;
        ship.blockMovementController = false;
      
        
        // Every damage event counts, whatever its amount, so three hits on one purple enemy are
        // enough.
        yield return new WaitWhile(() => currentAttack < needAttack);

        // The same list is walked again so only the purple enemies lose their listener and get
        // healed.
        foreach (var enemy in enemies)
        {
            if (enemy.shipColor == EnemyColor.purple)
            {
                enemy.TakeDamageSignal.RemoveListener(OnTakeDamage);

                enemy.GetComponent<Ships.HealthPoint>().Heal(5000);
            }
            else
            {
                enemy.GetComponent<Ships.HealthPoint>().enabled = true;
            }
        }

        ship.blockAttackController = true;
        ship.blockMovementController = true;

        EndUseCommandSignal.Dispatch(this);

        Object.Destroy(this);
    }

    private void OnTakeDamage(TakeDamageVO obj)
    {
        currentAttack++;
    }
}
