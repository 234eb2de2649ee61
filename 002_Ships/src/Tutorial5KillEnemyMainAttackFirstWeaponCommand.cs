/*
 * Opens only the first main gun and frees movement and attack. It recolors every formation enemy
 * with the first enemy's color and sets each to 50 max and current HP, then waits until at most
 * one enemy remains. Afterwards it relocks the first main gun, movement and attack, and ends the
 * step.
 */
using System.Collections;
using Ships;
using UnityEngine;

public class Tutorial5KillEnemyMainAttackFirstWeaponCommand : TutorialCommand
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
		Common.TutorialManager.tutorialPanelView.blockAlterFirstGun = true;
		Common.TutorialManager.tutorialPanelView.blockAlterSecondGun = true;
		Common.TutorialManager.tutorialPanelView.blockMainFirstGun = false;
		Common.TutorialManager.tutorialPanelView.blockMainSecondGun = true;
		foreach (var item in formation.enemies)
		{
			// Reads enemies[0] on every pass, and the first pass invokes it with its own color;
			// the formation must not be empty.
			item.setNewCrystal.Invoke(formation.enemies[0].shipColor);
			item.GetComponent<HealthPoint>().setMaxHP.Invoke(50);
			item.GetComponent<HealthPoint>().setHP.Invoke(50);
		}
		// With three enemies this waits for two kills; with one enemy it ends at once.
		yield return new WaitWhile(() => formation.enemies.Count > 1);
		Common.TutorialManager.tutorialPanelView.blockMainFirstGun = true;
		ship.blockMovementController = true;
		ship.blockAttackController = true;
		EndUseCommandSignal.Dispatch(this);
		Destroy(this);
	}
}
