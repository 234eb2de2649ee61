/*
 * Loads the Constructor scene in single mode for the tutorial. The coroutine runs on Common's
 * persistent object and reports progress to LoadScreen every frame until done.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadTutorialConstructorSceneCommand {
    public void Execute() {
        Debug.Log(GetType() + ": Execute");
        Common.mono.StartCoroutine(LoadAsync());
    }

    private IEnumerator LoadAsync() {
        // Both LastType and CurrentType are set to TutorialCombat before the Constructor scene
        // starts loading.
        Common.manager.gameManager.LastType = CombatType.TutorialCombat;
        Common.manager.gameManager.CurrentType = CombatType.TutorialCombat;
        AsyncOperation operation = SceneManager.LoadSceneAsync("Constructor", LoadSceneMode.Single);
        while (!operation.isDone) {
            LoadScreen.LoadingProgress(operation.progress);
            yield return null;
        }
    }
}
