/*
 * Waits until ShowInfoShipSignal dispatches add up to at least 3 seconds of Time.fixedDeltaTime.
 * It then unsubscribes, pauses the hotkey view and ends the step. No highlight is shown.
 */
using strange.extensions.command.impl;
using System.Collections;
using UnityEngine;

public class Tutorial7WaitShowInfoShipCommand : TutorialCommand
{
    private bool isContinue = false;
    private float currentTime = 0;

    public override void Execute()
    {
        base.Execute();

        // The coroutine runs on Common.mono, not on this component, so destroying this component
        // does not stop it.
        Common.mono.StartCoroutine(IExecute());
    }

    private IEnumerator IExecute()
    {
        yield return new WaitForEndOfFrame();

        isContinue = false;
        currentTime = 0f;
        Common.ShowInfoShipSignal.AddListener(OnShowInfo);

        yield return new WaitWhile(() => isContinue == false);

        Common.ShowInfoShipSignal.RemoveListener(OnShowInfo);

        CombatPlayerHotKeyView.Pause();

        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }

    void OnShowInfo()
    {
        // This uses the same accumulation as the other show-info steps: each dispatch adds one
        // Time.fixedDeltaTime, and the total is checked against 3.
        currentTime += Time.fixedDeltaTime;

        if (currentTime >= 3f)
        {
            isContinue = true;
        }
    }
}
