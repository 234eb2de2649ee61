/*
 * Shows the tutorial panel, then moves the rightPos element of its text toward local position
 * (220, -91, 0). The element moves by up to 0.1 units each time TickUpdateSignal fires, and the
 * step ends once the element arrives.
 */
using static Common;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Движение небес в конструкторе
/// </summary>
public class Tutorial14MoveCaelumCommand : TutorialCommand
{
    bool isActivate;

    public override void Execute()
    {
        base.Execute();

        StartCoroutine(IExecute());
    }

    private IEnumerator IExecute()
    {
        // Reset before the wait, so WaitWhile below holds until Move reports arrival.
        isActivate = false;

        yield return new WaitForEndOfFrame();

        Constructor.TutorialManager.tutorialPanelView.Show();

        Common.TickUpdateSignal.AddListener(Move);

        yield return new WaitWhile(() => !isActivate);

        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }

    private void Move()
    {
        // MoveTowards returns the target exactly once it is within 0.1 units; for example, from
        // (200, -91, 0) it takes 200 ticks to arrive.
        Constructor.TutorialManager.tutorialPanelView.tutorialText.rightPos.GetComponent<RectTransform>().localPosition = Vector3.MoveTowards(
            Constructor.TutorialManager.tutorialPanelView.tutorialText.rightPos.GetComponent<RectTransform>().localPosition,
            new Vector3(220f, -91f, 0f),
            0.1f);

        // Vector3 == compares approximately, so arrival is detected, the listener is removed and
        // the coroutine is released.
        if(Constructor.TutorialManager.tutorialPanelView.tutorialText.rightPos.GetComponent<RectTransform>().localPosition == new Vector3(220f, -91f, 0f))
        {
            Common.TickUpdateSignal.RemoveListener(Move);
            isActivate = true;
        }
    }
}
