/*
 * Highlights child 2 of the buff-and-debuff bar with the middle backlight and the arrow. It waits
 * for 3 seconds' worth of ShowInfoShipSignal dispatches, measured in fixed steps, then hides the
 * highlights, unsubscribes, pauses the hotkey view and ends the step.
 */
using strange.extensions.command.impl;
using System.Collections;
using UnityEngine;
using Ships;

public class Tutorial7WaitShowInfoSpellBuffCommand : TutorialCommand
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

        isContinue = false;
        currentTime = 0f;
        Common.ShowInfoShipSignal.AddListener(OnShowInfo);

        // The backlight and the arrow are both moved to the bar child's position before they are
        // turned on, so they never appear at an old spot.
        Combat.Manager._settings.hudManager.backlightDebuffMiddle.transform.position = Combat.Manager._settings.hudManager.buffAndDebuffBar.GetChild(2).position;
        Combat.Manager._settings.hudManager.arrow.transform.position = Combat.Manager._settings.hudManager.buffAndDebuffBar.GetChild(2).position;

        Combat.Manager._settings.hudManager.arrow.SetActive(true);
        Combat.Manager._settings.hudManager.backlightDebuffMiddle.SetActive(true);

        yield return new WaitWhile(() => isContinue == false);
        
        Combat.Manager._settings.hudManager.backlightDebuffMiddle.SetActive(false);
        Combat.Manager._settings.hudManager.arrow.SetActive(false);
        
        Common.ShowInfoShipSignal.RemoveListener(OnShowInfo);

        CombatPlayerHotKeyView.Pause();

        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }

    void OnShowInfo()
    {
        // The count goes up by one fixed step per dispatch. When it reaches 3 or more, the
        // WaitWhile in IExecute is released.
        currentTime += Time.fixedDeltaTime;

        if (currentTime >= 3f)
        {
            isContinue = true;
        }
    }
}
