/*
 * Replaces all loaded scenes with the VNovel scene asynchronously. The coroutine runs on Common's
 * persistent object and passes load progress to LoadScreen each frame until the operation is done.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadNovelSceneCommand {
    public void Execute() {
        Debug.Log(GetType() + ": Execute");
        Common.mono.StartCoroutine(LoadAsync());
    }

    private IEnumerator LoadAsync() 
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync("VNovel", LoadSceneMode.Single);
        while (!operation.isDone) {
            LoadScreen.LoadingProgress(operation.progress);
            yield return null;
        }
    }
}
