/*
 * Fetches the PowerOfOppression component, runs base registration, then registers the act.
 */
using UnityEngine;
using Acts;

public class PowerOfOppressionMediator : BasePowerOfOppressionMediator
{
	public override void OnRegister()
	{
		powerOfOppression = GetComponent<PowerOfOppression>();
		base.OnRegister();
		RegisterAct(powerOfOppression);
	}
}
