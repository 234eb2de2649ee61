/*
 * Tutorial step that waits one second, hides the tutorial panel, signals its end and removes its
 * own component.
 */
using System.Collections;
using UnityEngine;

public class TutorialCloseDialogCommand : TutorialCommand
{
    public override void Execute()
    {
        base.Execute();

        StartCoroutine(CloseDialog());
    }

    private IEnumerator CloseDialog()
    {
        yield return new WaitForSeconds(1.0f);
        Common.TutorialManager.tutorialPanelView.Hide();
        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }
}
