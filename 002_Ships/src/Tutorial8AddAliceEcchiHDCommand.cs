/*
 * Shows a full-screen illustration loaded from Resources, then finishes the tutorial. The picture
 * closes when the button is deactivated elsewhere, or when Update sees Escape or a left mouse
 * press. Half a second later, the current tutorial index is added to the saved progress list if it
 * is not there yet, and its main-menu checkmark is turned on. The main menu scene is then
 * requested, a global save runs, and the step ends.
 */
using strange.extensions.command.impl;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Tutorial8AddAliceEcchiHDCommand : TutorialCommand
{
    private bool end;

    public override void Execute()
    {
        base.Execute();

        StartCoroutine(IExecute());
    }

    IEnumerator IExecute()
    {
        yield return new WaitForEndOfFrame();

        // The flag is reset only after the end-of-frame wait, so a key press caught by Update in
        // the frame Execute ran is thrown away.
        end = false;

        Combat.Manager._settings.hudManager.fullScreenButton.GetComponent<Image>().sprite = Resources.Load<Sprite>("Novel/Illustrations/Tutorial/ALICE Echi HD");
        Combat.Manager._settings.hudManager.fullScreenButton.gameObject.SetActive(true);

        // The wait ends on either condition: the button turning inactive, or end becoming true.
        yield return new WaitWhile(() => Combat.Manager._settings.hudManager.fullScreenButton.gameObject.activeSelf == true && end == false);

        Combat.Manager._settings.hudManager.fullScreenButton.gameObject.SetActive(false);

        yield return new WaitForSeconds(0.5f);

        TutorialProgress progress = Common.manager.SaveManager.LoadTutorialProgress();

        // The Contains check keeps the list free of duplicates. If the index is already there,
        // neither the list nor the checkmark changes.
        if (progress.tutorialFinish.Contains(Common.TutorialManager.tutorialSettings.currentTutorialIndex) == false)
        {
            progress.tutorialFinish.Add(Common.TutorialManager.tutorialSettings.currentTutorialIndex);
            TutorialScreen.TutorialPanelInMainMenuView.buttons[Common.TutorialManager.tutorialSettings.currentTutorialIndex].Checkmark.gameObject.SetActive(true);
        }

        Common.LoadMainMenuSceneSignal.Dispatch();

        GlobalSaveAction.save(Screens.Novel);

        EndUseCommandSignal.Dispatch(this);
        Destroy(this);
    }

    private void Update()
    {
        // Update runs every frame while this component exists, so any Escape or left-click sets
        // end.
        if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Mouse0))
        {
            end = true;
        }
    }
}
