/*
 * Replaces all loaded scenes with MainMenu asynchronously. The coroutine runs on Common's
 * persistent object and reports load progress to LoadScreen every frame until the operation is
 * done.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadMainMenuSceneCommand {
    public void Execute() {
        Debug.Log(GetType() + ": Execute");
        Common.mono.StartCoroutine(LoadAsync());
    }

    private IEnumerator LoadAsync() 
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync("MainMenu", LoadSceneMode.Single);
        while (!operation.isDone)
        {
            LoadScreen.LoadingProgress(operation.progress);
            yield return null;
        }
    }
}
