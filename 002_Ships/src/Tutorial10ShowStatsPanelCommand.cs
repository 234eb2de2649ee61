/*
 * Tutorial step that turns on the stats panel highlight and its "ShowPanel" animation, then at
 * once reports completion and destroys itself.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class Tutorial10ShowStatsPanelCommand : TutorialCommand
{
    public override void Execute()
    {
        base.Execute();
        StartCoroutine(IExecute());
    }

    private IEnumerator IExecute()
    {
        yield return new WaitForEndOfFrame();
        Constructor.Manager.constructorTutorialController.statsPanelRamLight.SetActive(true);
        Constructor.Manager.constructorTutorialController.statsAnimator.SetBool("ShowPanel", true);
        // Completion is reported with no delay, and nothing in this step turns the panel or
        // highlight off.
        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }
}
