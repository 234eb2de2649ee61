/*
 * Opens the SettingsScreen menu through MenuManager, and does nothing if either instance is
 * missing.
 */
using Settings;
using UnityEngine;

public class LoadSettingsSceneCommand  {
    public void Execute() {
        Debug.Log(GetType() + ": Execute");
        Menu<SettingsScreen>.Open();
    }
}
