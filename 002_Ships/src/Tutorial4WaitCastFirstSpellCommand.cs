/*
 * Unlocks attacking and waits until the soulFire control is held. Attack stays open 0.1 seconds
 * longer, then is locked again, and the step ends one second later.
 */
using System.Collections;
using UnityEngine;
using Ships;

public class Tutorial4WaitCastFirstSpellCommand : TutorialCommand
{
	private Ship ship;

	public override void Execute()
	{
		base.Execute();
		ship = FindObjectOfType<Ship>();
		StartCoroutine(ShootSecondWeapon());
	}

	private IEnumerator ShootSecondWeapon()
	{
		yield return new WaitForEndOfFrame();
		ship.blockAttackController = false;
		// IsPressed is polled each frame, so a control already held when the wait starts also ends
		// it.
		yield return new WaitWhile(() => Common.manager.controls.controlActions.soulFire.IsPressed == false);
		yield return new WaitForSeconds(0.1f);
		ship.blockAttackController = true;
		yield return new WaitForSeconds(1);
		EndUseCommandSignal.Dispatch(this);
		Destroy(this);
	}
}
