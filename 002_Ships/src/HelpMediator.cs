/*
 * Wires the help popup so that every button plays a click sound and then returns, opens the
 * manuals, loads the controls scene or files a bug report. A tick listener closes the help menu
 * when the menu action is pressed while the view is active. OnDestroy detaches the tick listener
 * and most button listeners, skipping buttons that were already destroyed.
 */
using UnityEngine;

public class HelpMediator : BasePopupMediator
{
    private HelpView view;

    public void Start()
    {
        view = GetComponent<HelpView>();

        // Sound listeners are added before the action listeners, so the click plays first.
        view.returnBtn.onClick.AddListener(OnAudioButtonClick);
        view.manualsBtn.onClick.AddListener(OnAudioButtonClick);
        view.controlsBtn.onClick.AddListener(OnAudioButtonClick);
        view.bugReportBtn.onClick.AddListener(OnAudioButtonClick);

        view.returnBtn.onClick.AddListener(Return);
        view.manualsBtn.onClick.AddListener(OnManuals);
        view.controlsBtn.onClick.AddListener(OnControls);
        view.bugReportBtn.onClick.AddListener(OnBugReport);

        Common.TickUpdateSignal.AddListener(EscReturn);
        // Selecting the return button gives keyboard or gamepad navigation a starting point.
        view.returnBtn.Select();
    }

    private void OnDestroy()
    {
        if (view)
        {
            if (view.returnBtn != null) view.returnBtn.onClick.RemoveListener(OnAudioButtonClick);
            if (view.manualsBtn != null) view.manualsBtn.onClick.RemoveListener(OnAudioButtonClick);
            if (view.controlsBtn != null) view.controlsBtn.onClick.RemoveListener(OnAudioButtonClick);
            if (view.returnBtn != null) view.returnBtn.onClick.RemoveListener(Return);
            if (view.manualsBtn != null) view.manualsBtn.onClick.RemoveListener(OnManuals);
            if (view.controlsBtn != null) view.controlsBtn.onClick.RemoveListener(OnControls);
        }

        Common.TickUpdateSignal.RemoveListener(EscReturn);
    }

    void OnControls()
    {
        Common.LoadControlsSceneSignal.Dispatch();
    }

    void OnManuals()
    {
        Common.LoadManualSignal.Dispatch();
    }
    
    private void Return()
    {
        Menu<HelpScreen>.Close();
    }

    private void EscReturn()
    {
        if (view.gameObject.activeSelf)
        {
            if (Common.manager.controls.controlActions.menu.WasPressed)
            {
                Return();
            }
        }
    }

    private void OnBugReport()
    {
        Common.manager.bugReporting.CreateBugReport();
        // Only the view object is hidden; the help menu itself stays open in the menu stack.
        view.gameObject.SetActive(false);
    }
}
