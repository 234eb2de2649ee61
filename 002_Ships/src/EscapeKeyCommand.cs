/*
 * Toggles the escape menu through MenuManager; reading isVisible needs an existing EscMenuScreen
 * instance.
 */
using UnityEngine;

public class EscapeKeyCommand {
    public void Execute() {
        Debug.Log(GetType() + ": Execute");
        if (Menu<EscMenuScreen>.isVisible) {
            Menu<EscMenuScreen>.Close();
        } else {
            Menu<EscMenuScreen>.Open();
        }
    }
}
