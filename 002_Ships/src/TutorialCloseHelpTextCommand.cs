/*
 * Tutorial step that, after the current frame ends, clears and hides the combat HUD help text,
 * signals its end and removes its own component.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class TutorialCloseHelpTextCommand : TutorialCommand
{
    public override void Execute()
    {
        base.Execute();
        StartCoroutine(CloseText());
    }

    private IEnumerator CloseText()
    {
        yield return new WaitForEndOfFrame();
        Combat.Manager._settings.hudManager.helpText.text = "";
        Combat.Manager._settings.hudManager.helpText.gameObject.SetActive(false);
        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }
}
