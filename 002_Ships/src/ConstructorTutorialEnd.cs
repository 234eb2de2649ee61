/*
 * Final constructor tutorial step: waits for the end of the frame, then requests the main menu
 * scene. It marks the current tutorial index as finished in the loaded progress and ticks its
 * checkmark. It then opens the tutorial screen, reports completion through EndUseCommandSignal and
 * removes itself.
 */
using System.Collections;
using UnityEngine;

public class ConstructorTutorialEnd : TutorialCommand
{
    /// <summary>
    /// The base Execute runs first, then the sequence runs as a coroutine on this component.
    /// </summary>
    public override void Execute()
    {
        base.Execute();
        StartCoroutine(IExecute());
    }

    private IEnumerator IExecute()
    {
        yield return new WaitForEndOfFrame();
        Common.LoadMainMenuSceneSignal.Dispatch();
        var progress = Common.manager.SaveManager.LoadTutorialProgress();
        // The Contains check keeps the index from being added twice. A tutorial already finished
        // gets no second entry, and its checkmark is not set again here.
        if (!progress.tutorialFinish.Contains(Common.TutorialManager.tutorialSettings.currentTutorialIndex))
        {
            progress.tutorialFinish.Add(Common.TutorialManager.tutorialSettings.currentTutorialIndex);
            // The index doubles as the position in the main menu tutorial buttons array, so that
            // array must have an entry for every tutorial index.
            TutorialScreen.TutorialPanelInMainMenuView.buttons[Common.TutorialManager.tutorialSettings.currentTutorialIndex].Checkmark.gameObject.SetActive(true);
        }
        Menu<TutorialScreen>.Open();
        // Dispatched before Destroy, so listeners still receive a live component.
        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }
}
