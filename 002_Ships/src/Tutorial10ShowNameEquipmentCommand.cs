/*
 * Tutorial step that shows the equipment name field in the description panel with its highlight
 * for four seconds. It then hides both, reports completion and destroys itself.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class Tutorial10ShowNameEquipmentCommand : TutorialCommand
{
    public override void Execute()
    {
        base.Execute();
        StartCoroutine(IExecute());
    }

    private IEnumerator IExecute()
    {
        yield return new WaitForEndOfFrame();
        Constructor.Manager.constructorTutorialController.descriptionNameRamLight.SetActive(true);
        Constructor.Manager.constructorTutorialController.descriptionAnimator.SetBool("ShowName", true);
        // The fixed delay sets how long the player sees the highlight; no input ends it early.
        yield return new WaitForSeconds(4f);
        Constructor.Manager.constructorTutorialController.descriptionAnimator.SetBool("ShowName", false);
        Constructor.Manager.constructorTutorialController.descriptionNameRamLight.SetActive(false);
        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }
}
