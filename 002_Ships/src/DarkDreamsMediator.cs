/*
 * Fetches the DarkDreams component, runs base registration, then registers the act.
 */
using Acts;
using RoleSystem;
using UnityEngine;

public class DarkDreamsMediator : BaseDarkDreamsMediator
{
	public override void OnRegister()
	{
		darkDreams = GetComponent<DarkDreams>();
		base.OnRegister();
		RegisterAct(darkDreams);
	}
}
