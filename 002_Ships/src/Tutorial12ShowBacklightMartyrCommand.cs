/*
 * Highlights the Martyr spell cell for four seconds using the spell-cell backlight prefab. When
 * the time is up, it destroys every backlight object AddBacklight returned, dispatches
 * EndUseCommandSignal and destroys itself. The step ends on the timer alone, so player input does
 * not change how long it lasts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.command.impl;

public class Tutorial12ShowBacklightMartyrCommand: TutorialCommand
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
        particles.AddRange(TutorialFeatures.AddBacklight(new List<SpellNames> { SpellNames.Martyr }, Constructor.Manager.constructorTutorialController.backlightSpellCellPrefab));
        
        yield return new WaitForSeconds(4);

        foreach (var particle in particles)
        {
            Destroy(particle);
        }
        
        EndUseCommandSignal.Dispatch(this);
        Destroy(this);         
    }
}
