/*
 * Highlights the TotalTerror tactic cell and waits for its button to be clicked. After one frame
 * it creates backlight objects from the tactic-cell prefab and attaches OnClick to mainClick of
 * each tactic whose act is TotalTerror. It polls the flag every frame. Then it destroys the
 * backlight objects, dispatches EndUseCommandSignal and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.command.impl;
using DarkTonic.MasterAudio;

public class Tutorial11ShowTotalTerrorButtonCommand: TutorialCommand
{
    private bool isMouseClick;
    private List<GameObject> ramLights = new List<GameObject>();
    
    public override void Execute()
    {        
        base.Execute();
        StartCoroutine(IExecute());
    }
    
    private IEnumerator IExecute()
    {
        isMouseClick = false;
    
        yield return new WaitForEndOfFrame();

        var particles = new List<GameObject>();
        particles.AddRange(TutorialFeatures.AddBacklight(new List<TacticNames>{TacticNames.TotalTerror}, Constructor.Manager.constructorTutorialController.backlightTacticCellPrefab));

        foreach (var tactic in Constructor.Manager.tactics.AllActs)
        {
            if (tactic.act == TacticNames.TotalTerror)
            {
                // Clicks on other tactics do nothing here; with no TotalTerror tactic present, the
                // wait below never ends.
                tactic.button.mainClick += OnClick;
            }            
        }
        
        yield return new WaitWhile(() => isMouseClick == false);
        
        foreach (var particle in particles)
        {
            Destroy(particle);
        }
    
        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }
    
    private void OnClick()
    {
        isMouseClick = true;
    }
}
