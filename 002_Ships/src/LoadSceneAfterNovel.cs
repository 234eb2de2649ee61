/*
 * On Start, loads the "Constructor" scene in Single mode and passes the operation's progress to
 * LoadScreen every frame until it is done; the coroutine runs on Common.mono rather than on this
 * component.
 */
using System.Collections;
using UnityEngine;

public class LoadSceneAfterNovel : MonoBehaviour
{
    protected void Start()
    {
        Common.mono.StartCoroutine(LoadAsync());
    }

    private IEnumerator LoadAsync()
    {
        var operation = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("Constructor",
            UnityEngine.SceneManagement.LoadSceneMode.Single);

        while (!operation.isDone)
        {
            LoadScreen.LoadingProgress(operation.progress);
            yield return null;
        }
    }
}
