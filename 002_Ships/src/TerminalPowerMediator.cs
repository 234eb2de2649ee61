/*
 * Fetches the TerminalPower component, runs base registration, then registers the act.
 */
using UnityEngine;
using Acts;

public class TerminalPowerMediator : BaseTerminalPowerMediator
{
	public override void OnRegister()
	{
		terminalPower = GetComponent<TerminalPower>();
		base.OnRegister();
		RegisterAct(terminalPower);
	}
}
