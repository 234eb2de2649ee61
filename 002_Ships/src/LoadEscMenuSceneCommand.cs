/*
 * Opens the EscMenuScreen menu through MenuManager, and does nothing if either instance is
 * missing.
 */
using UnityEngine;

public class LoadEscMenuSceneCommand {
    public void Execute() {
        Debug.Log(GetType() + ": Execute");
        Menu<EscMenuScreen>.Open();
    }
}
