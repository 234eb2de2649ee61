/*
 * Highlights the spirit bar for four seconds. The backlight and arrow are moved to the bar's
 * position, shown, and then hidden, after which the step ends and the component destroys itself.
 */
using System.Collections;
using UnityEngine;

public class Tutorial4ShowSpiritCommand : TutorialCommand
{

	public override void Execute()
	{
		base.Execute();
		StartCoroutine(ShowSpirit());
	}

	private IEnumerator ShowSpirit()
	{
        yield return new WaitForEndOfFrame();
		// Both objects take the bar's world position before they are activated.
		Combat.Manager._settings.hudManager.backlightStat.transform.position = Combat.Manager._settings.hudManager.spiritBar.position;
		Combat.Manager._settings.hudManager.arrow.transform.position = Combat.Manager._settings.hudManager.spiritBar.position;
		Combat.Manager._settings.hudManager.arrow.SetActive(true);
		Combat.Manager._settings.hudManager.backlightStat.SetActive(true);
		yield return new WaitForSeconds(4f);
		Combat.Manager._settings.hudManager.backlightStat.SetActive(false);
		Combat.Manager._settings.hudManager.arrow.SetActive(false);
		EndUseCommandSignal.Dispatch(this);
		Destroy(this);
	}
}
