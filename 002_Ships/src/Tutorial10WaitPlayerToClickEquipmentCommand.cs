/*
 * Tutorial step that waits until the player clicks any equipment button whose parent is active,
 * across guns, fighters, spells, shields and tactics. After the click it hides the demo panel and
 * its highlight, clears the click entries, and waits eight more seconds. It then reports
 * completion and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class Tutorial10WaitPlayerToClickEquipmentCommand : TutorialCommand
{
    public override void Execute()
    {
        base.Execute();
        StartCoroutine(IExecute());
    }

    /// <summary>
    /// Turned true by Activate from any registered button and polled by the WaitWhile below.
    /// </summary>
    private bool isActivate = false;
    /// <summary>
    /// One EventTrigger per active button, kept so the entries can be cleared after the click.
    /// </summary>
    private List<EventTrigger> triggers = new List<EventTrigger>();

    private IEnumerator IExecute()
    {
        // Reset before the frame wait so an earlier true value cannot end the wait at once.
        isActivate = false;
        yield return new WaitForEndOfFrame();

        foreach (var gun in Constructor.Manager.firstGun.AllPowers)
        {
            // Only buttons whose parent is active get a trigger, so hidden equipment does not
            // count.
            if (gun.alterButton.transform.parent.gameObject.activeSelf)
            {
                triggers.Add(TriggerFeatures.AddTrigger(gun.alterButton.gameObject));
            }
        }

        foreach (var fighter in Constructor.Manager.fighters.AllThrones)
        {
            if (fighter.button.transform.parent.gameObject.activeSelf)
            {
                triggers.Add(TriggerFeatures.AddTrigger(fighter.button.gameObject));
            }
        }

        foreach (var spell in Constructor.Manager.spells.AllSouls)
        {
            if (spell.button.transform.parent.gameObject.activeSelf)
            {
                triggers.Add(TriggerFeatures.AddTrigger(spell.button.gameObject));
            }
        }

        foreach (var shield in Constructor.Manager.shields.AllDominions)
        {
            if (shield.button.transform.parent.gameObject.activeSelf)
            {
                triggers.Add(TriggerFeatures.AddTrigger(shield.button.gameObject));
            }
        }

        foreach (var tactic in Constructor.Manager.tactics.AllActs)
        {
            if (tactic.button.transform.parent.gameObject.activeSelf)
            {
                triggers.Add(TriggerFeatures.AddTrigger(tactic.button.gameObject));
            }
        }
  
        // Every trigger gets the same Activate callback, so the first click on any of them ends
        // the wait.
        foreach (var trigger in triggers)
        {
            trigger.triggers.Add(TriggerFeatures.CreateEntry(EventTriggerType.PointerClick, Activate));
        }

        // If no button was active, no trigger exists and the wait never ends.
        yield return new WaitWhile(() => !isActivate);
        Constructor.Manager.constructorTutorialController.demoAnimator.SetBool("ShowPanel", false);
        Constructor.Manager.constructorTutorialController.demoPanelRamLight.SetActive(false);
        // Only the entries are cleared; the EventTrigger components stay on the buttons.
        foreach (var trigger in triggers)
        {
            trigger.triggers.Clear();
        }
        // This eight second pause comes after the click and before the next step starts.
        yield return new WaitForSeconds(8f);
        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }

    private void Activate()
    {
        isActivate = true;
    }
}
