/*
 * Fetches the Eternal component, runs base registration, then registers the act.
 */
using UnityEngine;
using Acts;

public class EternalMediator : BaseEternalMediator
{
	public override void OnRegister()
	{
		eternal = GetComponent<Eternal>();
		base.OnRegister();
		RegisterAct(eternal);
	}
}
