/*
 * Waits until any formation enemy is destroyed: every enemy's DestroySignal sets isDestroyEnemy
 * while attacking and movement are unlocked. After the first destruction the listeners are
 * removed, controls are locked, and completion is reported one second later.
 */
using Ships;
using System.Collections;
using System.Collections.Generic;
using strange.extensions.pool.api;
using UnityEngine;

//Убиваем врага
public class Tutorial3KillEnemyCommand : TutorialCommand
{
    private EnemyFormationView enemyFormation;

    private Ship ship;

    public override void Execute()
    {
        base.Execute();
        enemyFormation = FindObjectOfType<EnemyFormationView>();
        ship = FindObjectOfType<Ship>();
        // запускаем корутину
        StartCoroutine(SetColor());
    }

    private bool isDestroyEnemy;

    IEnumerator SetColor()
    {
        yield return new WaitForEndOfFrame();

        isDestroyEnemy = false;
        var enemies = enemyFormation.enemies;
        foreach (var enemy in enemies)
        {
            enemy.DestroySignal.AddListener(OnDestroyEnemy);
        }

        ship.blockAttackController = false;
        ship.blockMovementController = false;

        // A single destruction of any enemy ends the wait.
        yield return new WaitWhile(() => !isDestroyEnemy);

        foreach (var enemy in enemies)
        {
            enemy.DestroySignal.RemoveListener(OnDestroyEnemy);
        }

        ship.blockAttackController = true;
        ship.blockMovementController = true;

        // One-second pause after the controls are locked, before completion is reported.
        yield return new WaitForSeconds(1);

        EndUseCommandSignal.Dispatch(this);

        Object.Destroy(this);
    }

    private void OnDestroyEnemy()
    {
        isDestroyEnemy = true;
    }
}
