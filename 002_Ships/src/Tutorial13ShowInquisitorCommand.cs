/*
 * Highlights the Inquisitor fighter cell for four seconds using the fighter-cell prefab. It then
 * deactivates the returned backlight objects rather than destroying them and clears the local
 * list. Finally it dispatches EndUseCommandSignal and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.command.impl;

public class Tutorial13ShowInquisitorCommand: TutorialCommand
{
    public override void Execute()
    {        
        base.Execute();
        StartCoroutine(IExecute());        
    }
    
    private IEnumerator IExecute()
    {            
        yield return new WaitForEndOfFrame();

        var particles = new List<GameObject>();
        particles.AddRange(TutorialFeatures.AddBacklight(new List<FighterNames>()
        {
            FighterNames.Inquisitor
        }, 
            Constructor.Manager.constructorTutorialController.backlightFighterCellPrefab));       
        
        yield return new WaitForSeconds(4);

        foreach (var particle in particles)
        {
            // The objects are only hidden, so they still exist after this command is gone.
            particle.gameObject.SetActive(false);
        }
        particles.Clear();

        EndUseCommandSignal.Dispatch(this);
        Destroy(this);         
    }
}
