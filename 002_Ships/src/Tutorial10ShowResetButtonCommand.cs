/*
 * Tutorial step that shows the demo panel's reset wave control with its highlight for four
 * seconds. It then hides both, reports completion and destroys itself.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class Tutorial10ShowResetButtonCommand : TutorialCommand
{
    public override void Execute()
    {
        base.Execute();
        StartCoroutine(IExecute());
    }

    private IEnumerator IExecute()
    {
        yield return new WaitForEndOfFrame();
        Constructor.Manager.constructorTutorialController.demoResetRamLight.SetActive(true);
        Constructor.Manager.constructorTutorialController.demoAnimator.SetBool("ShowResetWave", true);
        yield return new WaitForSeconds(4f);
        // Both are reset before EndUseCommandSignal, so the next step starts with the control
        // hidden.
        Constructor.Manager.constructorTutorialController.demoAnimator.SetBool("ShowResetWave", false);
        Constructor.Manager.constructorTutorialController.demoResetRamLight.SetActive(false);
        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }
}
