/*
 * Offers a modal choice between resuming a roguelite run and a skirmish. The chosen action
 * switches the game mode, swaps the main menu for the load screen and dispatches a scene-loading
 * signal. Each choice runs as a coroutine on Common.mono and waits one real-time second before
 * loading.
 */
using Mgl;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class LoadSaveGameCommand
{
    public void Execute()
    {
        Debug.Log(this.GetType() + ": Execute");
        LoadGame();
    }

    private void LoadGame()
    {
        var manager = Common.manager.verticalModalPanelView;

        ModalDialogProperties modalPanel = new ModalDialogProperties();

        // The keys become the button labels and the values run on click, after the modal panel has
        // hidden itself.
        Dictionary<string, UnityAction> actions = new Dictionary<string, UnityAction>();

        actions.Add("Roguelite", () => Common.mono.StartCoroutine(LoadRoguelite()));

        actions.Add("Skirmish", () =>
            Common.mono.StartCoroutine(LoadSkirmish()));

        modalPanel.buttonsHeaderAndAction = actions;

        modalPanel.caption = "CampaignOrSkrimishCaption";

        manager.StartModal(modalPanel);
    }

    private System.Collections.IEnumerator LoadSkirmish()
    {
        Common.manager.gameManager.CurrentType = CombatType.EternalBattle;
        Common.manager.gameManager.LastType = CombatType.None;

        Menu<MainMenuScreen>.Close();

        Menu<LoadScreen>.Open();

        // WaitForSecondsRealtime ignores Time.timeScale, so this wait still ends when game time is
        // paused.
        yield return new WaitForSecondsRealtime(1f);

        Common.LoadConstructorSceneSignal.Dispatch();

    }

    private System.Collections.IEnumerator LoadRoguelite()
    {
        Common.manager.gameManager.CurrentType = CombatType.Roguelite;
        Common.manager.gameManager.LastType = CombatType.None;
        // Marks the loaded combat data as not to be generated anew before the run resumes.
        Common.manager.SaveManager.LoadCurrentCombatData().shouldGenerateNew = false;

        Menu<MainMenuScreen>.Close();

        Menu<LoadScreen>.Open();

        yield return new WaitForSecondsRealtime(1f);

        // The saved roguelite flag decides whether the run resumes in the constructor scene or in
        // the roguelite scene.
        if (Common.manager.SaveManager.LoadRogueliteData().isLoadConstructor)
        {
            Common.LoadConstructorSceneSignal.Dispatch();
        }
        else
        {
            Common.LoadRogueliteSceneSignal.Dispatch();
        }

    }
}
