/*
 * Tutorial step that shows the primary type field in the description panel with its highlight for
 * four seconds. It then hides both, reports completion and destroys itself.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class Tutorial10ShowTypeEquipmentCommand : TutorialCommand
{
    public override void Execute()
    {
        base.Execute();
        StartCoroutine(IExecute());
    }

    private IEnumerator IExecute()
    {
        yield return new WaitForEndOfFrame();
        Constructor.Manager.constructorTutorialController.descriptionPrimaryTypeRamLight.SetActive(true);
        Constructor.Manager.constructorTutorialController.descriptionAnimator.SetBool("ShowType", true);
        // Lasts four seconds like the other description steps, so the highlights change in a
        // steady rhythm.
        yield return new WaitForSeconds(4f);
        Constructor.Manager.constructorTutorialController.descriptionAnimator.SetBool("ShowType", false);
        Constructor.Manager.constructorTutorialController.descriptionPrimaryTypeRamLight.SetActive(false);
        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }
}
