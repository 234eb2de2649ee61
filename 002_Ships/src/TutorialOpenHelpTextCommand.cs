/*
 * Tutorial step that shows queued help text in the combat HUD; SetHelp enqueues strings before
 * Execute, and the run shows only the oldest one.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class TutorialOpenHelpTextCommand : TutorialCommand
{
    private Queue<string> queueText = new Queue<string>();

    public void SetHelp(string s)
    {
        queueText.Enqueue(s);
    }

    public override void Execute()
    {
        base.Execute();
        StartCoroutine(ShowText());
    }

    private IEnumerator ShowText()
    {
        yield return new WaitForEndOfFrame();
        // Dequeue throws if SetHelp was never called.
        Combat.Manager._settings.hudManager.helpText.text = queueText.Dequeue();
        Combat.Manager._settings.hudManager.helpText.gameObject.SetActive(true);
        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }
}
