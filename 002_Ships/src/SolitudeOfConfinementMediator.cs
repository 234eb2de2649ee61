/*
 * Fetches the SolitudeOfConfinement component, runs base registration, then registers it as the
 * act.
 */
using UnityEngine;
using Acts;

public class SolitudeOfConfinementMediator : BaseSolitudeOfConfinementMediator
{
	public override void OnRegister()
	{
		solitudeOfConfinement = GetComponent<SolitudeOfConfinement>();
		base.OnRegister();
		RegisterAct(solitudeOfConfinement);
	}
}
