using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The loading overlay over scene changes: the load commands report their progress to its bar, and
/// the scene that has finished loading closes its gates before closing the screen.
/// </summary>
public class LoadScreen : Menu<LoadScreen>
{
    public Slider progressBar;
    public Animator gates;

    public static void LoadingProgress(float progress)
    {
        if (Instance != null && Instance.progressBar != null)
            Instance.progressBar.value = progress;
    }

    public static void OpenGate(bool isOpen)
    {
        if (Instance != null && Instance.gates != null)
            Instance.gates.SetBool("Open", isOpen);
    }

    public override void Show()
    {
        base.Show();
        LoadingProgress(0f);
    }
}
