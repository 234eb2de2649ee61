/*
 * Frees the ship and all four gun flags on the tutorial panel, sets energy to 100, and waits until
 * the formation has no enemies left. Execute caches the formation and ship. The coroutine unlocks
 * everything, waits on the formation's count, then relocks the guns and the ship. Finally it
 * signals the end of the command and destroys this component.
 */
using System.Collections;
using UnityEngine;
using Ships;

public class Tutorial4KillAllEnemyCommand : TutorialCommand
{
	private EnemyFormationView enemyFormation;
	private Ship ship;

	public override void Execute()
	{
		base.Execute();
		enemyFormation = FindObjectOfType<EnemyFormationView>();
		ship = FindObjectOfType<Ship>();
		StartCoroutine(KillEnemy());
	}

	private IEnumerator KillEnemy()
	{
		yield return new WaitForEndOfFrame();
		// Energy is filled before control is released, so the player can fire straight away.
		ship.GetComponent<Ships.Energy>().SetEnergy(100f);
		ship.blockAttackController = false;
		ship.blockMovementController = false;
		Common.TutorialManager.tutorialPanelView.blockMainFirstGun = false;
		Common.TutorialManager.tutorialPanelView.blockAlterFirstGun = false;
		Common.TutorialManager.tutorialPanelView.blockMainSecondGun = false;
		Common.TutorialManager.tutorialPanelView.blockAlterSecondGun = false;
		yield return new WaitWhile(() => enemyFormation.enemies.Count > 0);
		Common.TutorialManager.tutorialPanelView.blockMainFirstGun = true;
		Common.TutorialManager.tutorialPanelView.blockAlterFirstGun = true;
		Common.TutorialManager.tutorialPanelView.blockMainSecondGun = true;
		Common.TutorialManager.tutorialPanelView.blockAlterSecondGun = true;
		ship.blockAttackController = true;
		ship.blockMovementController = true;
		EndUseCommandSignal.Dispatch(this);
		Destroy(this);
	}
}
