/*
 * Highlights the Sacrament shield cell and waits for a click on its button. After one frame it
 * creates backlight objects from the shield-cell prefab and adds OnClick to mainClick of every
 * dominion in the shields list equal to Sacrament. It polls the flag each frame. It then destroys
 * the backlight objects, dispatches EndUseCommandSignal and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.command.impl;
using DarkTonic.MasterAudio;

public class Tutorial11ShowSacramentButtonCommand: TutorialCommand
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
        particles.AddRange(TutorialFeatures.AddBacklight(new List<ShieldNames>{ShieldNames.Sacrament}, Constructor.Manager.constructorTutorialController.backlightShieldCellPrefab));

        foreach (var shield in Constructor.Manager.shields.AllDominions)
        {
            if (shield.dominion == ShieldNames.Sacrament)
            {
                // Only shields whose dominion is Sacrament are subscribed; if none matches, the
                // step waits forever.
                shield.button.mainClick += OnClick;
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
