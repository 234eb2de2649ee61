/*
 * Turns off the wheel highlight and the arrow one frame after Execute and reports completion,
 * undoing what Tutorial2ShowWheelColorCommand leaves visible.
 */
using System.Collections;
using UnityEngine;
using static Combat;
using strange.extensions.pool.api;

//Скрыть колесо
public class Tutorial2HideWheelColorCommand : TutorialCommand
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

        Manager._settings.hudManager.backlightWheel.SetActive(false);

        Manager._settings.hudManager.arrow.SetActive(false);

        EndUseCommandSignal.Dispatch(this);

        Object.Destroy(this);
    }
}
