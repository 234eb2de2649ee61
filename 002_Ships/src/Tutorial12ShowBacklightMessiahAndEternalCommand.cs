/*
 * Highlights the Eternal tactic cell and the Messiah fighter cell at the same time for four
 * seconds. Each category uses its own backlight prefab. Both sets of returned objects go into one
 * list, which is destroyed after the wait before EndUseCommandSignal is dispatched and the
 * component destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.command.impl;

public class Tutorial12ShowBacklightMessiahAndEternalCommand: TutorialCommand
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
        particles.AddRange(TutorialFeatures.AddBacklight(new List<TacticNames>()
        {
            TacticNames.Eternal
        }, 
            Constructor.Manager.constructorTutorialController.backlightTacticCellPrefab));

        // Added to the same list as the tactic highlight, so the fighter highlight is destroyed in
        // the same loop.
        particles.AddRange(TutorialFeatures.AddBacklight(new List<FighterNames>() { FighterNames.Messiah }, Constructor.Manager.constructorTutorialController.backlightFighterCellPrefab));
        
        yield return new WaitForSeconds(4);

        foreach (var particle in particles)
        {
            Destroy(particle);
        }
        
        EndUseCommandSignal.Dispatch(this);
        Destroy(this);         
    }
}
