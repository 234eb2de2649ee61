/*
 * Fetches the TotalTerror component, runs base registration, then registers the act.
 */
using UnityEngine;
using Acts;

public class TotalTerrorMediator : BaseTotalTerrorMediator
{
	public override void OnRegister()
	{
		totalTerror = GetComponent<TotalTerror>();
		base.OnRegister();
		RegisterAct(totalTerror);
	}
}
