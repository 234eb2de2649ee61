/*
 * Fetches the BurntSoul component, runs base registration, then registers the act.
 */
using UnityEngine;
using Acts;

public class BurntSoulMediator : BaseBurntSoulMediator
{
	public override void OnRegister()
	{
		burntSoul = GetComponent<BurntSoul>();
		base.OnRegister();
		RegisterAct(burntSoul);
	}
}
