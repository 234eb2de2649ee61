using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadCombatSceneCommand {
    public void Execute() {
        Debug.Log(GetType() + ": Execute");
        // The caller has set the combat type; the coroutine runs on Common's DontDestroyOnLoad
        // object, so it survives the Single-mode unload it triggers.
        Common.mono.StartCoroutine(LoadAsync());
    }

    private IEnumerator LoadAsync() {
        AsyncOperation operation = SceneManager.LoadSceneAsync("Combat", LoadSceneMode.Single);
        while (!operation.isDone) {
            LoadScreen.LoadingProgress(operation.progress);
            yield return null;
        }
    }
}
