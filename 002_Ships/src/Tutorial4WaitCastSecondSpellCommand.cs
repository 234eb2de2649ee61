/*
 * Unlocks attacking and waits until the secondSpellFire control is held. Attack stays open 0.1
 * seconds longer, then is locked again, and the step ends five seconds later.
 */
using System.Collections;
using UnityEngine;
using Ships;

public class Tutorial4WaitCastSecondSpellCommand : TutorialCommand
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
		yield return new WaitWhile(() => Common.manager.controls.controlActions.secondSpellFire.IsPressed == false);
		// Attack stays unblocked for 0.1 seconds after the press is seen.
		yield return new WaitForSeconds(0.1f);
		ship.blockAttackController = true;
		yield return new WaitForSeconds(5);
		EndUseCommandSignal.Dispatch(this);
		Destroy(this);
	}
}
