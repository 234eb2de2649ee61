/*
 * Tutorial step that unblocks ship attack, movement and the main guns while keeping the alternate
 * guns blocked, and waits until the first enemy in the formation, a DevilView, has taken damage
 * three times. It then blocks the ship again, unblocks the alternate guns, signals its end and
 * removes its own component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Ships;

public class Tutorial8ThreeAttackDevilCommand : TutorialCommand
{
    private readonly int needCount = 3;
    private EnemyFormationView enemyFormation;
    private Ship ship;
    private int currentCount;

    public override void Execute()
    {
        base.Execute();
        enemyFormation = FindObjectOfType<EnemyFormationView>();
        ship = FindObjectOfType<Ship>();
        StartCoroutine(IExecute());
    }

    private IEnumerator IExecute()
    {
        yield return new WaitForEndOfFrame();
        //setting
        currentCount = 0;
        var devil = enemyFormation.enemies[0].GetComponent<DevilView>();
        devil.TakeDamageSignal.AddListener(OnTakeDamage);

        ship.blockAttackController = false;
        ship.blockMovementController = false;

        Common.TutorialManager.tutorialPanelView.blockAlterFirstGun = true;
        Common.TutorialManager.tutorialPanelView.blockAlterSecondGun = true;

        Common.TutorialManager.tutorialPanelView.blockMainFirstGun = false;
        Common.TutorialManager.tutorialPanelView.blockMainSecondGun = false;

        // Each TakeDamageSignal dispatch counts one hit and the condition is checked every frame;
        // the listener is removed first so later hits are not counted.
        yield return new WaitWhile(() => currentCount < needCount);
        //reset
        devil.TakeDamageSignal.RemoveListener(OnTakeDamage);

        ship.blockAttackController = true;
        ship.blockMovementController = true;

        Common.TutorialManager.tutorialPanelView.blockAlterFirstGun = false;
        Common.TutorialManager.tutorialPanelView.blockAlterSecondGun = false;
        
        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }

    private void OnTakeDamage(TakeDamageVO obj)
    {
        currentCount++;
    }
}
