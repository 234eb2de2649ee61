/*
 * Highlights four gun cells for a fixed four seconds, then removes the highlights. After one frame
 * it collects the backlight objects that AddBacklight returns for the listed guns, using the
 * gun-cell prefab. After the wait it destroys each one, dispatches EndUseCommandSignal and
 * destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.command.impl;

public class Tutorial12ShowBacklightAllGunsCommand: TutorialCommand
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
            GunNames.Condemnation,
            GunNames.Longinus,
            GunNames.Thorns,
            GunNames.Communion
        }, 
        Constructor.Manager.constructorTutorialController.backlightGunCellPrefab));
        
        // WaitForSeconds uses scaled time, so a Time.timeScale of 0 would keep this step from
        // finishing.
        yield return new WaitForSeconds(4);

        foreach (var particle in particles)
        {
            Destroy(particle);
        }
        
        EndUseCommandSignal.Dispatch(this);
        Destroy(this);         
    }
}
