/*
 * Tutorial step that switches on the demo panel highlight and its "ShowPanel" animation, then
 * reports completion after four seconds. It leaves both on;
 * Tutorial10WaitPlayerToClickEquipmentCommand turns them off after an equipment click.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class Tutorial10ShowDemoPanelCommand : TutorialCommand
{
    public override void Execute()
    {
        base.Execute();
        StartCoroutine(IExecute());
    }

    private IEnumerator IExecute()
    {
        yield return new WaitForEndOfFrame();
        Constructor.Manager.constructorTutorialController.demoPanelRamLight.SetActive(true);
        Constructor.Manager.constructorTutorialController.demoAnimator.SetBool("ShowPanel", true);
        // The fixed four seconds is the only pause; there is no input wait.
        yield return new WaitForSeconds(4f);
        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }
}
