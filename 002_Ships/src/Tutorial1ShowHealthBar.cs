/*
 * Points the stat highlight and the arrow at the health bar for four seconds, then hides both and
 * reports completion.
 */
using UnityEngine;
using System.Collections;
using static Combat;
using strange.extensions.pool.api;

// здоровье
public class Tutorial1ShowHealthBar : TutorialCommand
{
    public override void Execute()
    {
        base.Execute();

        StartCoroutine(ShowHP());
    }

    IEnumerator ShowHP()
    {
        yield return new WaitForEndOfFrame();

        // backlightStat is shared with the energy bar step; only its position decides which bar it
        // marks.
        Manager._settings.hudManager.backlightStat.transform.position = Manager._settings.hudManager.hpBar.position;

        Manager._settings.hudManager.arrow.transform.position =
            Manager._settings.hudManager.hpBar.position;


        Manager._settings.hudManager.arrow.SetActive(true);
        Manager._settings.hudManager.backlightStat.SetActive(true);

        // Fixed delay; this step does not react to player input.
        yield return new WaitForSeconds(4);

        Manager._settings.hudManager.backlightStat.SetActive(false);


        Manager._settings.hudManager.arrow.SetActive(false);

        EndUseCommandSignal.Dispatch(this);

        Object.Destroy(this);
    }
}
