/*
 * Highlights the change-weapon HUD element with the arrow placed on it for four seconds, then
 * hides both and reports completion.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using static Combat;
using strange.extensions.pool.api;

// Изменение оружия
public class Tutorial1ShowChangeWeaponCommand : TutorialCommand
{
    public override void Execute()
    {
        base.Execute();

        StartCoroutine(ShowChangeWeaponBacklight());
    }

   

    IEnumerator ShowChangeWeaponBacklight()
    {
        yield return new WaitForEndOfFrame();

        Manager._settings.hudManager.backlightChangeWeapon.SetActive(true);

        // The arrow is moved before it is activated, so it first appears on the highlight.
        Manager._settings.hudManager.arrow.transform.position = Manager._settings.hudManager.backlightChangeWeapon.transform.position;

        Manager._settings.hudManager.arrow.SetActive(true);

        yield return new WaitForSeconds(4);

        Manager._settings.hudManager.backlightChangeWeapon.SetActive(false);


        Manager._settings.hudManager.arrow.SetActive(false);

        // As in the other steps, the command reports itself on EndUseCommandSignal and then
        // destroys this component.
        EndUseCommandSignal.Dispatch(this);

        Object.Destroy(this);
    }
}
