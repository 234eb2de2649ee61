/*
 * Starts the tutorial chosen by this button. It closes the tutorial screens, shows the load
 * screen, stores the button's index as the current tutorial, and dispatches the combat or
 * constructor tutorial signal that matches that tutorial's scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TutorialBtnMediator : MonoBehaviour
{
    private TutorialBtnView view;

    public void Start()
    {
        view = GetComponent<TutorialBtnView>();

        view.button.onClick.AddListener(OnClick);
    }

    public void Destroy()
    {
        view.button.onClick.RemoveListener(OnClick);
    }

    void OnClick()
    {
        // Unity stops a coroutine when its host object is deactivated, so this one runs on
        // Common.mono rather than on the button.
        Common.mono.StartCoroutine(LoadTutorial());
        
    }

    public IEnumerator LoadTutorial()
    {
        Menu<TutorialScreen>.CloseAll();
        yield return new WaitForSecondsRealtime(0.1f);
        Menu<LoadScreen>.Open();
        yield return new WaitForSecondsRealtime(1f);

        MainMenu.Manager.tutorialSettings.currentTutorialIndex = view.index;
        // A scene group other than Combat or Constructor dispatches nothing.
        if (MainMenu.Manager.tutorialSettings.tutorials[MainMenu.Manager.tutorialSettings.currentTutorialIndex].tutorialScene == SceneGroups.Combat)
        {
            MainMenu.LoadTutorialCombatSceneSignal.Dispatch();
        }
        else if (MainMenu.Manager.tutorialSettings.tutorials[MainMenu.Manager.tutorialSettings.currentTutorialIndex].tutorialScene == SceneGroups.Constructor)
        {

            MainMenu.LoadTutorialConstructorSceneSignal.Dispatch();
        }
    }
}
