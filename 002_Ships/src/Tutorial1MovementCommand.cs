/*
 * Tutorial step that unlocks ship movement and polls every 0.1 s, counting the polls where a left
 * or right move key is held. It completes and removes itself once the count reaches 1.
 */
using System.Collections;
using static Common;
using Ships;
using UnityEngine;

public class Tutorial1MovementCommand : TutorialCommand
{
    public override void Execute()
    {
        base.Execute();
        
        FindObjectOfType<Ship>().blockMovementController = false;
        StartCoroutine(Movement());
        
    }

    private IEnumerator Movement()
    {
        yield return new WaitForEndOfFrame();

        float count = 0;
        while (true)
        {
            if (Common.manager.controls.controlActions.movingLeft.IsPressed 
                || Common.manager.controls.controlActions.movingRight.IsPressed)
            {
                // Each poll with a key held adds 0.1, so about ten such polls, roughly one second
                // of holding, are needed; the polls do not have to be in a row.
                count += 0.1f;
            }
            
            if (count >= 1)
            {
                EndUseCommandSignal.Dispatch(this);
                Destroy(this);
                yield break;
            }
            
            yield return new WaitForSeconds(0.1f);
        }
    }
}
