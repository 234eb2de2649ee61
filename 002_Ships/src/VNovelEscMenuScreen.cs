/*
 * Pause menu for visual novel scenes, with resume, settings and main-menu buttons wired in Start;
 * resume uses the menu's back handling, and showing the menu makes the cursor visible.
 */
using Assets.Scripts.UI;
using UnityEngine;
using UnityEngine.UI;

public class VNovelEscMenuScreen : Menu<VNovelEscMenuScreen>
{
    public Button resumeGameBtn, settingsBtn, exitBtn;

    protected override void Start()
    {
        base.Start();
        settingsBtn.onClick.AddListener(OnSettingsClick);
        exitBtn.onClick.AddListener(OnMainMenuClick);
        resumeGameBtn.onClick.AddListener(OnResumeClick);
    }

    private void OnResumeClick()
    {
        OnBackPressed();
    }
    
    private void OnSettingsClick()
    {
        Menu<SettingsScreen>.Open();
    }

    private void OnMainMenuClick()
    {
        Common.LoadMainMenuSceneSignal.Dispatch();
    }

    public override void Show()
    {
        base.Show();
        Cursor.visible = true;
    }
}
