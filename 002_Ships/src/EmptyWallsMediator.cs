/*
 * Fetches the EmptyWalls component, runs base registration, then registers the act.
 */
using UnityEngine;
using Acts;

public class EmptyWallsMediator : BaseEmptyWallsMediator
{
	public override void OnRegister()
	{
		emptyWalls = GetComponent<EmptyWalls>();
		base.OnRegister();
		RegisterAct(emptyWalls);
	}
}
