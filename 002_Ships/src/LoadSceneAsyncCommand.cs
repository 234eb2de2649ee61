/*
 * Starts asynchronous scene loads, refusing to reload a scene that is already loaded unless its
 * name contains "Combat".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadSceneAsyncCommand
{
    public void Execute(string name, LoadSceneMode mode)
    {
        Debug.Log($"{this.GetType()}: Execute");
        LoadSceneAsync(name, mode);
    }
    
    public AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode = LoadSceneMode.Single)
    {
        // A loaded "CombatScene" still reloads; a loaded "Menu" falls to the else branch.
        if (SceneManager.GetSceneByName(name).isLoaded == false || name.Contains("Combat"))
        {
            return SceneManager.LoadSceneAsync(name, mode);
        }
        else
        {
            // Already-loaded EscMenu scenes are skipped without a warning.
            if (!name.Contains("EscMenu"))
            {
                Debug.LogWarningFormat("Scene {0} already loaded. Loading interrupted", name);
            }

            // Callers get null instead of an AsyncOperation and must check for it.
            return null;
        }
    }
}
