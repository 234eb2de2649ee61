/*
 * Fetches the RightHandOfHeaven component, runs base registration, then registers it as the act.
 */
using Acts;
using static Combat;
using UnityEngine;

public class RightHandOfHeavenMediator : BaseRightHandOfHeavenMediator
{
	public override void OnRegister()
	{
		rightHandOfHeaven = GetComponent<RightHandOfHeaven>();
		base.OnRegister();
		RegisterAct(rightHandOfHeaven);
	}
}
