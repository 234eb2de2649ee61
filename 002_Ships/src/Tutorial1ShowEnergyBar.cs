/*
 * Moves the stat highlight and the arrow onto the energy bar, shows them, waits four seconds and
 * reports completion. Both stay active afterwards; Tutorial1RegenEnergyCommand and
 * Tutorial2WaitFireAllMainWeaponCommand turn them off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using static Combat;
using strange.extensions.pool.api;

// энергия
public class Tutorial1ShowEnergyBar : TutorialCommand
{
    public override void Execute()
    {
        base.Execute();
        StartCoroutine(ShowEnergy());
    }

    IEnumerator ShowEnergy()
    {
        yield return new WaitForEndOfFrame();

        Manager._settings.hudManager.backlightStat.transform.position = Manager._settings.hudManager.energyBar.position;

        Manager._settings.hudManager.arrow.transform.position = Manager._settings.hudManager.energyBar.position;


        Manager._settings.hudManager.arrow.SetActive(true);
        Manager._settings.hudManager.backlightStat.SetActive(true);


        // Unlike the health bar step, nothing is hidden after this wait.
        yield return new WaitForSeconds(4);

        EndUseCommandSignal.Dispatch(this);

        Object.Destroy(this);
    }
}
