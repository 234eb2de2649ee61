/*
 * Tutorial step that picks the first gun whose button's parent is active and adds a backlight to
 * its cell. It also shows the description panel with its highlight. The step then waits until that
 * gun button is clicked. After the click it hides the description, removes the click trigger and
 * backlight objects, reports completion and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

public class Tutorial10ShowBacklightDescriptionAndFirstGunCommand : TutorialCommand
{
    public override void Execute()
    {
        base.Execute();
        StartCoroutine(IExecute());
    }

    /// <summary>
    /// Set only by MouseEnter and polled by the WaitWhile below.
    /// </summary>
    private bool isActivate = false;

    private IEnumerator IExecute()
    {
        yield return new WaitForEndOfFrame();
        Transform item = null;
        EventTrigger trigger = null;
        List<GameObject> particles = new List<GameObject>();
        // Stops at the first active gun, so at most one gun is backlit and made clickable.
        foreach (var parameter in Constructor.Manager.firstGun.AllPowers)
        {
            if (parameter.alterButton.transform.parent.gameObject.activeSelf)
            {
                item = parameter.alterButton.transform;
                particles.AddRange(TutorialFeatures.AddBacklight(new List<GunNames>() { parameter.power }, Constructor.Manager.constructorTutorialController.backlightGunCellPrefab));
                break;
            }
        }
        // With no active gun there is no trigger, so isActivate never turns true and the wait
        // below never ends.
        if (item != null)
        {
            trigger = TriggerFeatures.AddTrigger(item.gameObject);
            // Registered for PointerClick, so hovering alone does not satisfy the wait.
            trigger.triggers.Add(TriggerFeatures.CreateEntry(EventTriggerType.PointerClick, MouseEnter));
        }

        Constructor.Manager.constructorTutorialController.descriptionAnimator.SetBool("ShowDescription", true);
        Constructor.Manager.constructorTutorialController.descriptionsRamLight.SetActive(true);
        yield return new WaitWhile(() => !isActivate);
        Constructor.Manager.constructorTutorialController.descriptionAnimator.SetBool("ShowDescription", false);
        Constructor.Manager.constructorTutorialController.descriptionsRamLight.SetActive(false);

        // The trigger is removed as well as cleared, so the gun button carries no leftover
        // EventTrigger.
        if (trigger != null)
        {
            trigger.triggers.Clear();
            Destroy(trigger);
        }
        foreach (var particle in particles)
        {
            Destroy(particle);
        }

        // Dispatched before Destroy, so listeners get the component while it still exists.
        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }

    private void MouseEnter()
    {
        isActivate = true;
    }

}
