/*
 * Shows the wheel highlight and puts the arrow on it, then reports completion at once, leaving
 * both visible; Tutorial2HideWheelColorCommand is the step that turns them off.
 */
using System.Collections;
using UnityEngine;
using static Combat;
using strange.extensions.pool.api;

//Показать колесо
public class Tutorial2ShowWheelColorCommand : TutorialCommand
{
    public override void Execute()
    {
        base.Execute();
        // запускаем корутину
        StartCoroutine(ShowWheel());
    }

    IEnumerator ShowWheel()
    {
        yield return new WaitForEndOfFrame();

        Manager._settings.hudManager.backlightWheel.SetActive(true);

        Manager._settings.hudManager.arrow.transform.position = Manager._settings.hudManager.backlightWheel.transform.position;

        Manager._settings.hudManager.arrow.SetActive(true);

        // No wait here: completion is reported in the same frame the highlight is shown.
        EndUseCommandSignal.Dispatch(this);

        Object.Destroy(this);
    }
}
