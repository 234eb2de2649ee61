/*
 * Highlights the Purgatory gun cell and waits until it is clicked. After one frame, backlight
 * objects are created from the gun-cell prefab and OnClick is hooked to mainClick of every
 * first-gun power equal to Purgatory. The flag is polled each frame. Afterwards the backlight
 * objects are destroyed, EndUseCommandSignal is dispatched and the component destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.command.impl;
using DarkTonic.MasterAudio;

public class Tutorial11ShowPurgatoryButtonCommand: TutorialCommand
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
        particles.AddRange(TutorialFeatures.AddBacklight(new List<GunNames>{GunNames.Purgatory}, Constructor.Manager.constructorTutorialController.backlightGunCellPrefab));

        foreach (var gun in Constructor.Manager.firstGun.AllPowers)
        {
            if (gun.power == GunNames.Purgatory)
            {
                // With no matching power, no handler is attached and the wait below never ends.
                gun.alterButton.mainClick += OnClick;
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
