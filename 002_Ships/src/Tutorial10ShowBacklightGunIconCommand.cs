/*
 * Tutorial step that plays the gun animator's "Activate" state. It waits until the pointer enters
 * the gun animator's object, then stops the animation, reports completion and destroys itself.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class Tutorial10ShowBacklightGunIconCommand : TutorialCommand
{
    public override void Execute()
    {
        base.Execute();
        StartCoroutine(IExecute());
    }

    private bool isActivate = false;

    private IEnumerator IExecute()
    {
        // Reset before the frame wait so a reused component does not skip the wait.
        isActivate = false;
        yield return new WaitForEndOfFrame();
        Constructor.Manager.constructorTutorialController.gunAnimator.SetBool("Activate", true);
        // The trigger added here is neither cleared nor destroyed in this step.
        var trigger = TriggerFeatures.AddTrigger(Constructor.Manager.constructorTutorialController.gunAnimator.gameObject);
        trigger.triggers.Add(TriggerFeatures.CreateEntry(EventTriggerType.PointerEnter, MouseEnter));
        yield return new WaitWhile(() => !isActivate);
        Constructor.Manager.constructorTutorialController.gunAnimator.SetBool("Activate", false);

        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }

    private void MouseEnter()
    {
        isActivate = true;
    }
}
