/*
 * Opens only the first main gun and counts how long the player holds it, finishing after one
 * second of accumulated hold time. IExecute resets the timer, subscribes TickUpdate to the shared
 * tick signal and waits on currentTime. TickUpdate adds the frame's delta only while the matching
 * control is held. The listener is removed before attack is relocked.
 */
using System.Collections;
using UnityEngine;
using Ships;

public class Tutorial5WaitMainAttackFirstWeaponCommand : TutorialCommand
{
	private Ship ship;
	

	private float currentTime;
	/// <summary>
	/// Seconds of held input needed; the hold does not have to be continuous.
	/// </summary>
	private float needTime = 1f;

	public override void Execute()
	{
		base.Execute();
		ship = FindObjectOfType<Ship>();
		StartCoroutine(IExecute());
	}

	private IEnumerator IExecute()
	{
		yield return new WaitForEndOfFrame();
		currentTime = 0;
		ship.blockAttackController = false;
		Common.TutorialManager.tutorialPanelView.blockAlterFirstGun = true;
		Common.TutorialManager.tutorialPanelView.blockAlterSecondGun = true;
		Common.TutorialManager.tutorialPanelView.blockMainFirstGun = false;
		Common.TutorialManager.tutorialPanelView.blockMainSecondGun = true;
		Common.TickUpdateSignal.AddListener(TickUpdate);
		yield return new WaitWhile(() => currentTime < needTime);
		Common.TutorialManager.tutorialPanelView.blockMainFirstGun = true;
		Common.TickUpdateSignal.RemoveListener(TickUpdate);
		ship.blockAttackController = true;
		EndUseCommandSignal.Dispatch(this);
		Destroy(this);
	}

	private void TickUpdate()
	{
		// && binds tighter than ||, so leftMainPower counts in either mode and leftPower only
		// while switching is on; if deltaTime is 0.02, 50 held ticks reach one second.
		if (Common.manager.controls.controlActions.leftMainPower.IsPressed
			|| CombatPlayerHotKeyView.IsSwitchPower && Common.manager.controls.controlActions.leftPower.IsPressed)
		{
			currentTime += Time.deltaTime;
		}
	}
}
