/*
 * Tutorial step that shows the tutorial panel at the end of the frame, signals its end and removes
 * its own component.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class TutorialOpenDialogCommand : TutorialCommand
{
    public override void Execute()
    {
        base.Execute();

        StartCoroutine(OpenDialog());
    }

    private IEnumerator OpenDialog()
    {
        yield return new WaitForEndOfFrame();
        Common.TutorialManager.tutorialPanelView.Show();
        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }
}
