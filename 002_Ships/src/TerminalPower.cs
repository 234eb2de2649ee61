/*
 * Component holding TerminalPower settings; adding it also requires its mediator.
 */
using UnityEngine;
using Acts;

[RequireComponent(typeof(TerminalPowerMediator))]
public class TerminalPower : IAct
{
	public ActsSettings.TerminalPowerSettings settings;
}
