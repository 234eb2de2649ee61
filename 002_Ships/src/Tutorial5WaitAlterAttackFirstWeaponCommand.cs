/*
 * Opens attack and only the first alternate gun, then waits for a press whose control depends on
 * the hot-key switch mode, read from CombatPlayerHotKeyView.IsSwitchPower on every check. After
 * the press, attack stays open 0.1 seconds, then attack and that gun are relocked. The step ends
 * one second later.
 */
using System.Collections;
using UnityEngine;
using Ships;

public class Tutorial5WaitAlterAttackFirstWeaponCommand : TutorialCommand
{
	private Ship ship;

	public override void Execute()
	{
		base.Execute();
		ship = FindObjectOfType<Ship>();
		StartCoroutine(IExecute());
	}

	private IEnumerator IExecute()
	{
		yield return new WaitForEndOfFrame();
		ship.blockAttackController = false;
		Common.TutorialManager.tutorialPanelView.blockAlterFirstGun = false;
		Common.TutorialManager.tutorialPanelView.blockAlterSecondGun = true;
		Common.TutorialManager.tutorialPanelView.blockMainFirstGun = true;
		Common.TutorialManager.tutorialPanelView.blockMainSecondGun = true;
		// && binds tighter than ||: while switching is on, it stops when either leftAlterPower or
		// rightPower was pressed this frame; while off, when rightAlterPower was.
		yield return new WaitWhile(
			() => Common.manager.controls.controlActions.leftAlterPower.WasPressed == false
			&& CombatPlayerHotKeyView.IsSwitchPower == true
			&& Common.manager.controls.controlActions.rightPower.WasPressed == false
			||CombatPlayerHotKeyView.IsSwitchPower == false
			&& Common.manager.controls.controlActions.rightAlterPower.WasPressed == false);
		// Attack and the first alternate gun stay unblocked for 0.1 seconds after the press is
		// seen.
		yield return new WaitForSeconds(0.1f);
		ship.blockAttackController = true;
		Common.TutorialManager.tutorialPanelView.blockAlterFirstGun = true;
		yield return new WaitForSeconds(1);
		EndUseCommandSignal.Dispatch(this);
		Destroy(this);
	}
}
