/*
 * Frees the ship's movement and attack with only the first alternate gun still locked on the
 * panel, then waits until the formation is empty. Afterwards it locks the ship and ends the step.
 * The panel's gun flags are left as set here.
 */
using System.Collections;
using UnityEngine;
using Ships;

public class Tutorial5KillAllEnemyCommand : TutorialCommand
{
	private EnemyFormationView enemyFormation;
	private Ship ship;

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
		ship.blockAttackController = false;
		ship.blockMovementController = false;
		Common.TutorialManager.tutorialPanelView.blockAlterFirstGun = true;
		Common.TutorialManager.tutorialPanelView.blockAlterSecondGun = false;
		Common.TutorialManager.tutorialPanelView.blockMainFirstGun = false;
		Common.TutorialManager.tutorialPanelView.blockMainSecondGun = false;
		// Polled each frame; the wait ends only when the formation's count reaches zero.
		yield return new WaitWhile(() => enemyFormation.enemies.Count > 0);
		ship.blockAttackController = true;
		ship.blockMovementController = true;
		EndUseCommandSignal.Dispatch(this);
		Destroy(this);
	}
}
