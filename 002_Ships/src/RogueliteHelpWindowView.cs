/*
 * Shows the help window on the first roguelite run only and blocks map point clicks while the help
 * coroutine runs.
 */
using System.Collections;

public class RogueliteHelpWindowView : HelpWindowView
{
	// Protected Methods
	protected override void Start()
	{
		base.Start ();
		CommonSettings settings = Common.manager.SaveManager.LoadSettings();
		if(settings.firstRunRoguelite)
		{
			StartCoroutine(ShowHelp());
			// The first-run flag is cleared and saved as soon as the help starts, not when it
			// ends.
			settings.firstRunRoguelite = false;
			GlobalSaveAction.save(Screens.Constructor);
		}
	}
	protected override IEnumerator ShowHelp()
	{
		Roguelite.Manager.blockPoints = true;
		yield return StartCoroutine(base.ShowHelp());
		Roguelite.Manager.blockPoints = false;
	}
}
