/*
 * Final tutorial step that, after the frame ends, dispatches the combat win signal, then its own
 * end signal, and removes itself.
 */
using System.Collections;
using UnityEngine;

public class TutorialEndCommand : TutorialCommand
{
    public override void Execute()
    {
        base.Execute();
        StartCoroutine(End());
    }

    private IEnumerator End()
    {
        yield return new WaitForEndOfFrame();
        Combat.WinSignal.Dispatch();
        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }
}
