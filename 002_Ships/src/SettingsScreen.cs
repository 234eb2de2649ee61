/*
 * Runs the global save for Settings before the base back-button handling.
 */
using InControl;
using UnityEngine;

public class SettingsScreen : Menu<SettingsScreen>
{
	public override void OnBackPressed()
	{
		GlobalSaveAction.save.Invoke(Screens.Settings);
		base.OnBackPressed();
	}
}
