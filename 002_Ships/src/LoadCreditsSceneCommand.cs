/*
 * Opens the CreditsScreen menu through MenuManager, and does nothing if either instance is
 * missing.
 */
using Settings;
using UnityEngine;

public class LoadCreditsSceneCommand
{
    public void Execute() {
        Debug.Log(GetType() + ": Execute");
        Menu<CreditsScreen>.Open();
    }
}
