/*
 * Tutorial step that shows the start button highlight and its "ShowStart" animation for four
 * seconds. It then hides both, reports completion and destroys itself.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class Tutorial10ShowStartButtonCommand : TutorialCommand
{
    public override void Execute()
    {
        base.Execute();
        StartCoroutine(IExecute());
    }

    private IEnumerator IExecute()
    {
        yield return new WaitForEndOfFrame();
        Constructor.Manager.constructorTutorialController.startBtnRamLight.SetActive(true);
        Constructor.Manager.constructorTutorialController.startAnimator.SetBool("ShowStart", true);
        // This only displays the button; waiting for the click is done by
        // Tutorial10WaitPlayerToClickStartButtonCommand.
        yield return new WaitForSeconds(4f);
        Constructor.Manager.constructorTutorialController.startAnimator.SetBool("ShowStart", false);
        Constructor.Manager.constructorTutorialController.startBtnRamLight.SetActive(false);
        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }
}
