/*
 * Tutorial step that shows the equipment description panel and its highlight for four seconds,
 * then hides both, reports completion and destroys itself.
 */
using System.Collections;
using UnityEngine;

public class Tutorial10ShowDescriptionEquipmentCommand : TutorialCommand
{
    public override void Execute()
    {
        base.Execute();
        StartCoroutine(IExecute());
    }

    private IEnumerator IExecute()
    {
        yield return new WaitForEndOfFrame();
        Constructor.Manager.constructorTutorialController.descriptionAnimator.SetBool("ShowDescription", true);
        Constructor.Manager.constructorTutorialController.descriptionsRamLight.SetActive(true);
        // The same animator bool and highlight are set back to false after this pause, so the step
        // leaves the panel hidden.
        yield return new WaitForSeconds(4f);
        Constructor.Manager.constructorTutorialController.descriptionAnimator.SetBool("ShowDescription", false);
        Constructor.Manager.constructorTutorialController.descriptionsRamLight.SetActive(false);
        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }
}
