/*
 * Shows one backlight object for four seconds through the pool signals instead of
 * TutorialFeatures. It builds a PoolObjectVO from the controller's backlight name and
 * structureNameImage, then dispatches create and reuse. It sets the spawned object's local
 * position to zero and destroys that object after the wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.command.impl;

public class Tutorial12ShowBacklightStructureCommand: TutorialCommand
{
    public override void Execute()
    {        
        base.Execute();
        StartCoroutine(IExecute());        
    }
    
    private IEnumerator IExecute()
    {            
        yield return new WaitForEndOfFrame();
        
        var newObject = new PoolObjectVO(Constructor.Manager.constructorTutorialController.backlightStatsName, Vector3.zero, Quaternion.identity, Constructor.Manager.constructorTutorialController.structureNameImage, 1);
        Common.CreateObjectInPoolSignal.Dispatch(newObject);
        // Reuse follows create, and newGameObject is read right after both. This relies on these
        // dispatches filling it in before returning.
        Common.ReuseObjectInPoolSignal.Dispatch(newObject);
        newObject.newGameObject.transform.localPosition = new Vector3(0, 0, 0);

        yield return new WaitForSeconds(4);

        Destroy(newObject.newGameObject);

        EndUseCommandSignal.Dispatch(this);
        Destroy(this);         
    }
}
