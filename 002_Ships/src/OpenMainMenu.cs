/*
 * In Start, opens the main menu unless the tutorial screen is active, then hides the description
 * panel.
 */
using UnityEngine;

public class OpenMainMenu : MonoBehaviour
{
    void Start()
    {
        if (!Menu<TutorialScreen>.Instance.gameObject.activeSelf)
        {
            Menu<MainMenuScreen>.Open();
        }

        MainMenu.Manager.descriptionPanel.Hide();
    }
}
