/*
 * Tutorial step that turns on every enemy stats highlight and the "ShowEnemyStats" animation for
 * four seconds. It then turns them all off, reports completion and destroys itself.
 */
using System.Collections;
using UnityEngine;

public class Tutorial10ShowEnemyStatsCommand : TutorialCommand
{
    public override void Execute()
    {
        base.Execute();
        StartCoroutine(IExecute());
    }

    private IEnumerator IExecute()
    {
        yield return new WaitForEndOfFrame();
        // Every object in the list is switched; an empty list shows only the animation.
        foreach (var ramLight in Constructor.Manager.constructorTutorialController.demoEnemyStatsRamLights)
        {
            ramLight.SetActive(true);
        }
        Constructor.Manager.constructorTutorialController.demoAnimator.SetBool("ShowEnemyStats", true);
        yield return new WaitForSeconds(4f);
        Constructor.Manager.constructorTutorialController.demoAnimator.SetBool("ShowEnemyStats", false);
        // The same list is walked again, so highlights added during the wait are turned off too.
        foreach (var ramLight in Constructor.Manager.constructorTutorialController.demoEnemyStatsRamLights)
        {
            ramLight.SetActive(false);
        }
        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }
}
