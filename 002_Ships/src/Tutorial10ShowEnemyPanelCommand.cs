/*
 * Tutorial step that shows the enemy part of the demo panel with its highlight for four seconds.
 * It then hides both, reports completion and destroys itself.
 */
using System.Collections;
using UnityEngine;

public class Tutorial10ShowEnemyPanelCommand : TutorialCommand
{
    public override void Execute()
    {
        base.Execute();
        StartCoroutine(IExecute());
    }

    private IEnumerator IExecute()
    {
        yield return new WaitForEndOfFrame();
        Constructor.Manager.constructorTutorialController.demoEnemyRamLight.SetActive(true);
        Constructor.Manager.constructorTutorialController.demoAnimator.SetBool("ShowEnemy", true);
        yield return new WaitForSeconds(4f);
        // Setting the bool back to false lets the animator return to its previous state before the
        // next step.
        Constructor.Manager.constructorTutorialController.demoAnimator.SetBool("ShowEnemy", false);
        Constructor.Manager.constructorTutorialController.demoEnemyRamLight.SetActive(false);
        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }
}
