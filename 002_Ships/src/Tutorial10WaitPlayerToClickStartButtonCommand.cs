/*
 * Tutorial step that adds a click listener to the start combat button and waits until it fires. It
 * then removes that listener, reports completion and destroys itself.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class Tutorial10WaitPlayerToClickStartButtonCommand : TutorialCommand
{
    public override void Execute()
    {
        base.Execute();
        StartCoroutine(IExecute());
    }

    /// <summary>
    /// Set by the MouseEnter callback, which is called on click and not on hover.
    /// </summary>
    private bool isMouseEnter = false;

    private IEnumerator IExecute()
    {
        // Reset before the frame wait so a reused component must see a new click.
        isMouseEnter = false;
        yield return new WaitForEndOfFrame();

        // Tutorial10Start removed all earlier listeners, so this may be the only click handler on
        // the button.
        Constructor.Manager.StartCombatBtn.StartButton.onClick.AddListener(MouseEnter);

        yield return new WaitWhile(() => !isMouseEnter);

        // Removes only this listener, leaving any others added in the meantime.
        Constructor.Manager.StartCombatBtn.StartButton.onClick.RemoveListener(MouseEnter);
        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }

    private void MouseEnter()
    {
        isMouseEnter = true;
    }
}
