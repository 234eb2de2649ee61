/*
 * Holds a tutorial step until the pointer enters any of the constructor's stat objects. After one
 * frame it adds a PointerEnter entry to each stat's EventTrigger. It then polls a flag every
 * frame. When the flag is set, it hides the stats panel and its highlight, dispatches
 * EndUseCommandSignal and destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.command.impl;
using System.Collections;
using MPUIKIT;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class Tutorial10WaitPlayerToEnterCursorInParameterCommand: TutorialCommand
{
    private bool isMouseEnter;
    
    public override void Execute()
    {        
        base.Execute();
        StartCoroutine(IExecute());
    }
    
    private IEnumerator IExecute()
    {
        isMouseEnter = false;
    
        yield return new WaitForEndOfFrame();
        
        foreach (var stat in Constructor.Manager.stats)
        {
            AddPointerEvent(stat, EventTriggerType.PointerEnter, MouseEnter);
        }
        
        yield return new WaitWhile(() => isMouseEnter == false);
        
        Constructor.Manager.constructorTutorialController.statsAnimator.SetBool("ShowPanel", false);
        Constructor.Manager.constructorTutorialController.statsPanelRamLight.SetActive(false);
    
        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }
    
    private void MouseEnter(PointerEventData arg1, GameObject arg2)
    {
        isMouseEnter = true;
    }
    
    /// <summary>
    /// Adds the EventTrigger component only when the object lacks one, then always appends a new
    /// entry. Existing entries are never replaced, so calling this twice with the same object and
    /// type makes the action run twice per event. The lambda captures obj, so the action receives
    /// both the event data and the object it was registered on.
    /// </summary>
    protected virtual void AddPointerEvent(GameObject obj, EventTriggerType triggerType, System.Action<PointerEventData, GameObject> action)
    {
        if (obj.GetComponent<EventTrigger>() == null)
        {
            obj.AddComponent<EventTrigger>();
        }

        var trigger = obj.GetComponent<EventTrigger>();
        var entry = new EventTrigger.Entry();
        entry.eventID = triggerType;
        entry.callback.AddListener((data) => { action((PointerEventData) data, obj); });
        trigger.triggers.Add(entry);
    }
}
