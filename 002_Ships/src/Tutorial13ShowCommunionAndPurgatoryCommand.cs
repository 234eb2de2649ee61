/*
 * Highlights the Communion and Purgatory gun cells for four seconds using the gun-cell prefab. It
 * then hides the backlight objects with SetActive(false) instead of destroying them and clears the
 * local list. Finally it dispatches EndUseCommandSignal and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.command.impl;

public class Tutorial13ShowCommunionAndPurgatoryCommand: TutorialCommand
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
        particles.AddRange(TutorialFeatures.AddBacklight(new List<GunNames>()
        {
            GunNames.Communion,
            GunNames.Purgatory,
        }, 
            Constructor.Manager.constructorTutorialController.backlightGunCellPrefab));
        
        yield return new WaitForSeconds(4);

        foreach (var particle in particles)
        {
            // Deactivated objects remain in the scene; Clear drops only this command's references
            // to them.
            particle.gameObject.SetActive(false);
        }
        particles.Clear();

        EndUseCommandSignal.Dispatch(this);
        Destroy(this);         
    }
}
