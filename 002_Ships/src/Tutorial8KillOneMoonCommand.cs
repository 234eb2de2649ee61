/*
 * Lets the player attack and move with only the main guns, and waits until any one enemy from
 * index 1 onward is destroyed. Those enemies get their HealthPoint enabled again and are set to
 * 500 HP. Tutorial8SetEnemyCommand had disabled it on these indices. Each enemy is subscribed to
 * OnDestroySignal. When one is destroyed, the controls are blocked again, the alternate guns are
 * unblocked, HealthPoint is turned off on the enemies that remain from index 1, and the step ends.
 */
using strange.extensions.command.impl;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Ships;

public class Tutorial8KillOneMoonCommand : TutorialCommand
{
    private EnemyFormationView enemyFormation;
    private Ship ship;

    /// <summary>
    /// This flag is set by OnDestroySignal and polled by the WaitWhile, so the first destroyed
    /// enemy ends the wait.
    /// </summary>
    private bool isDestroy = false;

    public override void Execute()
    {
        base.Execute();

        enemyFormation = GameObject.FindObjectOfType<EnemyFormationView>();

        ship = GameObject.FindObjectOfType<Ship>();

        StartCoroutine(IExecute());
    }

    private IEnumerator IExecute()
    {
        yield return new WaitForEndOfFrame();

        isDestroy = false;

        ship.blockAttackController = false;
        ship.blockMovementController = false;

        Common.TutorialManager.tutorialPanelView.blockAlterFirstGun = true;
        Common.TutorialManager.tutorialPanelView.blockAlterSecondGun = true;

        // The loop starts at index 1, so enemy 0 keeps its current health and is not watched.
        for (int i = 1; i < enemyFormation.enemies.Count; i++)
        {
            enemyFormation.enemies[i].GetComponent<Ships.HealthPoint>().enabled = true;
            enemyFormation.enemies[i].GetComponent<Ships.HealthPoint>().setMaxHP(500f);
            enemyFormation.enemies[i].GetComponent<Ships.HealthPoint>().setHP(500f);
            enemyFormation.enemies[i].destroySignal.AddListener(OnDestroySignal);
        }

        yield return new WaitWhile(() => isDestroy == false);

        ship.blockAttackController = true;
        ship.blockMovementController = true;

        Common.TutorialManager.tutorialPanelView.blockAlterFirstGun = false;
        Common.TutorialManager.tutorialPanelView.blockAlterSecondGun = false;

        // The list is read again here, so only the enemies present after the destruction have
        // their HealthPoint disabled.
        for (int i = 1; i < enemyFormation.enemies.Count; i++)
        {
            enemyFormation.enemies[i].GetComponent<Ships.HealthPoint>().enabled = false;
        }

        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }

    void OnDestroySignal(Enemy enemy)
    {
        // Only the destroyed enemy's subscription is removed here.
        enemy.destroySignal.RemoveListener(OnDestroySignal);
        isDestroy = true;
    }
}
