/*
 * Opens only the second main gun and waits until the first two formation enemies share a crystal
 * color. OnSetNewColor is subscribed to every enemy's color-change signal and compares enemies[0]
 * with enemies[1] whenever any of them changes. A match sets the flag that ends the wait. The
 * listeners are then removed, the gun and attack are relocked, and the step ends one second later.
 */
using System.Collections;
using UnityEngine;
using Ships;

public class Tutorial5WaitMainAttackSecondWeaponCommand : TutorialCommand
{
	private Ship ship;
	private EnemyFormationView formation;
	private bool isColorEquals;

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
		Common.TutorialManager.tutorialPanelView.blockAlterFirstGun = true;
		Common.TutorialManager.tutorialPanelView.blockAlterSecondGun = true;
		Common.TutorialManager.tutorialPanelView.blockMainFirstGun = true;
		Common.TutorialManager.tutorialPanelView.blockMainSecondGun = false;
		isColorEquals = false;
		foreach(var item in formation.enemies)
		{
			item.SetNewCrystalSignal.AddListener(OnSetNewColor);
		}
		yield return new WaitWhile(() => isColorEquals == false);
		foreach (var item in formation.enemies)
		{
			item.SetNewCrystalSignal.RemoveListener(OnSetNewColor);
		}
		Common.TutorialManager.tutorialPanelView.blockMainSecondGun = true;
		ship.blockAttackController = true;
		yield return new WaitForSeconds(1);
		EndUseCommandSignal.Dispatch(this);
		Destroy(this);
	}

	private void OnSetNewColor(EnemyColor obj)
	{
		// Only indices 0 and 1 are compared, so the formation needs two entries, and a change on a
		// third enemy still runs this check; colors that already match at start are not seen until
		// some color change fires.
		if(formation.enemies[0].shipColor == formation.enemies[1].shipColor)
		{
			isColorEquals = true;
		}
	}
}
