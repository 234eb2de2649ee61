/*
 * Highlights two fighter cells, one shield cell and one spell cell together for four seconds. Each
 * AddBacklight call uses the prefab for its own category. All returned objects go into one list,
 * so a single loop destroys them after the wait. Then EndUseCommandSignal is dispatched and the
 * component destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.command.impl;

public class Tutorial12ShowBacklightAllStructureEquipsCommand: TutorialCommand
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
            FighterNames.Pontiff,
            FighterNames.Messiah,
        },
            Constructor.Manager.constructorTutorialController.backlightFighterCellPrefab));       

        // Shield and spell highlights share the list with the fighter ones, so all four appear and
        // vanish together.
        particles.AddRange(TutorialFeatures.AddBacklight(new List<ShieldNames>()
        {
            ShieldNames.Anathema
        },
            Constructor.Manager.constructorTutorialController.backlightShieldCellPrefab));

        particles.AddRange(TutorialFeatures.AddBacklight(new List<SpellNames>()
        {
            SpellNames.Iconoclast
        },
            Constructor.Manager.constructorTutorialController.backlightSpellCellPrefab));
        
        yield return new WaitForSeconds(4);

        foreach (var particle in particles)
        {
            Destroy(particle);
        }
        
        EndUseCommandSignal.Dispatch(this);
        Destroy(this);         
    }
}
