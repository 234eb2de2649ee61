/*
 * Logs, then forwards the scene name and load mode to the common load signal.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadSceneByNameCommand
{
    public void Execute(string name, SceneGroups group, LoadSceneMode mode)
    {
        Debug.Log($"{this.GetType()}: Execute");
        Common.LoadSceneAsyncSignal.Dispatch(name, mode);
    }
}
