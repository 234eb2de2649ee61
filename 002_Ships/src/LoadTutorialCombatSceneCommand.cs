/*
 * Starts the tutorial battle by loading the Combat scene in single mode. The coroutine runs on
 * Common's persistent object and reports progress to LoadScreen each frame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadTutorialCombatSceneCommand
{
    public void Execute()
    {
        Debug.Log(GetType() + ": Execute");
        Common.mono.StartCoroutine(LoadAsync());
    }

    private IEnumerator LoadAsync()
    {
        // Set before the load begins, so the Combat scene already sees TutorialCombat when its
        // objects start.
        Common.manager.gameManager.CurrentType = CombatType.TutorialCombat;
        AsyncOperation operation = SceneManager.LoadSceneAsync("Combat", LoadSceneMode.Single);
        while (!operation.isDone) {
            LoadScreen.LoadingProgress(operation.progress);
            yield return null;
        }
    }
}
