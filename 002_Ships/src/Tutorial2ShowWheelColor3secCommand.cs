/*
 * Shows the wheel highlight with the arrow on it for three seconds, then hides both and reports
 * completion; unlike Tutorial2ShowWheelColorCommand it hides them again itself.
 */
using System.Collections;
using UnityEngine;
using static Combat;
using strange.extensions.pool.api;

public class Tutorial2ShowWheelColor3secCommand : TutorialCommand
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

        // The arrow is placed before activation so it appears on the wheel straight away.
        Manager._settings.hudManager.arrow.transform.position = Manager._settings.hudManager.backlightWheel.transform.position;

        Manager._settings.hudManager.arrow.SetActive(true);

        yield return new WaitForSeconds(3);

        Manager._settings.hudManager.backlightWheel.SetActive(false);


        Manager._settings.hudManager.arrow.SetActive(false);

        EndUseCommandSignal.Dispatch(this);

        Object.Destroy(this);
    }
}
