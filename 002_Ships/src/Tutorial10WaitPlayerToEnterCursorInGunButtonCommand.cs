/*
 * Holds a tutorial step until the player clicks any alter button on the first gun's powers. After
 * one frame it subscribes MouseEnter to each button's OnMouseClickSignal and shows the description
 * panel with its highlight. It then polls a flag every frame. Once the flag is set, it hides the
 * panel, unsubscribes, dispatches EndUseCommandSignal and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.command.impl;
using DarkTonic.MasterAudio;
using UnityEngine.EventSystems;

public class Tutorial10WaitPlayerToEnterCursorInGunButtonCommand: TutorialCommand
{
    /// <summary>
    /// Set only by the click handler and polled by the coroutine. It is reset at the start of each
    /// run so the wait starts from false.
    /// </summary>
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

        foreach (var power in Constructor.Manager.firstGun.AllPowers)
        {
            power.alterButton.OnMouseClickSignal.AddListener(MouseEnter);
        }
        
        Constructor.Manager.constructorTutorialController.descriptionPanelRamLight.SetActive(true);
        Constructor.Manager.constructorTutorialController.descriptionAnimator.SetBool("ShowPanel", true);
        
        yield return new WaitWhile(() => isMouseEnter == false);
        
        Constructor.Manager.constructorTutorialController.descriptionAnimator.SetBool("ShowPanel", false);
        Constructor.Manager.constructorTutorialController.descriptionPanelRamLight.SetActive(false);
        
        // Removes the same handler from the same buttons, so later clicks stop setting the flag of
        // this destroyed command.
        foreach (var power in Constructor.Manager.firstGun.AllPowers)
        {
            power.alterButton.OnMouseClickSignal.RemoveListener(MouseEnter);
        }
    
        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }
    
    private void MouseEnter()
    {
        isMouseEnter = true;
    }
}
