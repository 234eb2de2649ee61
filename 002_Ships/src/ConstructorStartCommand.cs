using System.Collections;
using UnityEngine;

/// <summary>
/// Runs when the hangar starts (Constructor.Start, after every Awake of the scene): resets what the
/// scene before may have changed, wires the sounds, starts the hangar music, opens the load gate
/// and, in a tutorial chapter, queues the chapter's steps.
/// </summary>
public class ConstructorStartCommand
{
    public void Execute()
    {
        Common.mono.StartCoroutine(IExecute());
    }

    IEnumerator IExecute()
    {
        Common.TutorialManager.tutorialPanelView.Hide();

        // A battle left through the pause menu leaves time stopped and the cursor hidden.
        Time.timeScale = 1f;
        Cursor.visible = true;

        Common.manager.QueueControl.ClearQueue();
        Common.manager.gameSceneManager.Initialize();
        Common.manager.isEquipInfo = false;

        Common.manager.SFXManager.source = Common.manager.musicManager.effectSource;
        Common.manager.SFXManager.uiSource = Common.manager.musicManager.uiSource;
        if (Common.manager.gameManager.CurrentType == CombatType.TutorialCombat)
        {
            MusicInstaller.sceneMusicInstance(SceneGroups.Tutorial);
        }
        else
        {
            MusicInstaller.sceneMusicInstance(SceneGroups.Constructor);
        }

        LoadScreen.OpenGate(false);
        yield return new WaitForSeconds(0.5f);
        // Builds the step queue only in a tutorial chapter (see TutorialPanelView.Init).
        Common.TutorialManager.tutorialPanelView.Init();
        Menu<LoadScreen>.CloseAll();
    }
}
