/*
 * Opens the ControlsScreen menu through MenuManager, and does nothing if either instance is
 * missing.
 */
using Settings;
using UnityEngine;

public class LoadControlsSceneCommand {
    public void Execute() {
        Debug.Log(GetType() + ": Execute");
        Menu<ControlsScreen>.Open();
    }
}
