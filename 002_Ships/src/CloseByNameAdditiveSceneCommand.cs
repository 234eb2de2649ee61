/*
 * Logs its run, then starts an asynchronous unload of the named scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CloseByNameAdditiveSceneCommand
{
    public void Execute(string name)
    {
        Debug.Log($"{this.GetType()}: Execute");
        SceneManager.UnloadSceneAsync(name);
    }
}
