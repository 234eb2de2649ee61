/*
 * Opens only the first alternate gun, frees movement and attack, and waits until the formation
 * holds at least two enemies. One second later it sets every formation enemy to 150 max and
 * current HP, relocks the ship and ends the step. Of the panel's gun flags, only the first main
 * gun is set again at the end.
 */
using System.Collections;
using Ships;
using UnityEngine;

public class Tutorial5WaitAlterAttackFirstWeaponAndDestoyEnemyCommand : TutorialCommand
{
	private EnemyFormationView formation;
	private Ship ship;

	public override void Execute()
	{
		base.Execute();
		ship = FindObjectOfType<Ship>();
		formation = FindObjectOfType<EnemyFormationView>();
		StartCoroutine(IExecute());
	}

	private IEnumerator IExecute()
	{
		yield return new WaitForEndOfFrame();
		ship.blockAttackController = false;
		ship.blockMovementController = false;
		Common.TutorialManager.tutorialPanelView.blockAlterFirstGun = false;
		Common.TutorialManager.tutorialPanelView.blockAlterSecondGun = true;
		Common.TutorialManager.tutorialPanelView.blockMainFirstGun = true;
		Common.TutorialManager.tutorialPanelView.blockMainSecondGun = true;
		// Ends as soon as Count is 2 or more; with a formation of one, it waits until another
		// enemy is added.
		yield return new WaitWhile(() => formation.enemies.Count < 2);
		yield return new WaitForSeconds(1f);
		foreach (var item in formation.enemies)
		{
			item.GetComponent<HealthPoint>().setMaxHP.Invoke(150);
			item.GetComponent<HealthPoint>().setHP.Invoke(150);
		}
		Common.TutorialManager.tutorialPanelView.blockMainFirstGun = true;
		ship.blockMovementController = true;
		ship.blockAttackController = true;
		EndUseCommandSignal.Dispatch(this);
		Destroy(this);
	}
}
