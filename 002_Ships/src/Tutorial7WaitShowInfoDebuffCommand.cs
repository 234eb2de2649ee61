/*
 * Points the small backlight and the arrow at child 0 of the buff-and-debuff bar. It waits until
 * ShowInfoShipSignal dispatches have added up at least 3 seconds of Time.fixedDeltaTime, then
 * hides both highlights. After that it unsubscribes, pauses the hotkey view and ends the step.
 */
using strange.extensions.command.impl;
using System.Collections;
using UnityEngine;
using Ships;

public class Tutorial7WaitShowInfoDebuffCommand : TutorialCommand
{
    private bool isContinue = false;
    private float currentTime = 0;

    public override void Execute()
    {
        base.Execute();

        StartCoroutine(IExecute());
    }

    private IEnumerator IExecute()
    {
        yield return new WaitForEndOfFrame();

        // The counter is reset only here, before subscribing, so every dispatch during this run
        // adds to the same total.
        isContinue = false;
        currentTime = 0f;
        Common.ShowInfoShipSignal.AddListener(OnShowInfo);

        Combat.Manager._settings.hudManager.backlightDebuffSmall.transform.position = Combat.Manager._settings.hudManager.buffAndDebuffBar.GetChild(0).position;
        Combat.Manager._settings.hudManager.arrow.transform.position = Combat.Manager._settings.hudManager.buffAndDebuffBar.GetChild(0).position;

        Combat.Manager._settings.hudManager.arrow.SetActive(true);
        Combat.Manager._settings.hudManager.backlightDebuffSmall.SetActive(true);

        yield return new WaitWhile(() => isContinue == false);

        Combat.Manager._settings.hudManager.backlightDebuffSmall.SetActive(false);
        Combat.Manager._settings.hudManager.arrow.SetActive(false);

        Common.ShowInfoShipSignal.RemoveListener(OnShowInfo);

        CombatPlayerHotKeyView.Pause();

        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }

    void OnShowInfo()
    {
        // Each dispatch adds one fixed step, whatever real time has passed. For example, at 0.02
        // per step, 150 dispatches reach the 3-second limit.
        currentTime += Time.fixedDeltaTime;

        if (currentTime >= 3f)
        {
            isContinue = true;
        }
    }
}
