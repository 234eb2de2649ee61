/*
 * Wires the credits popup's return button to a click sound and to closing the credits menu, and
 * checks each tick whether the menu action should close it instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditsMediator : BasePopupMediator 
{
    private CreditsView view;

    public void Start () {

        view = GetComponent<CreditsView>();

        view.returnBtn.onClick.AddListener(OnAudioButtonClick);

        view.returnBtn.onClick.AddListener(Return);

        Common.TickUpdateSignal.AddListener(OnTick);
    }

    public void Destroy()
    {

        view.returnBtn.onClick.RemoveListener(OnAudioButtonClick);

        view.returnBtn.onClick.RemoveListener(Return);

        view.returnBtn.Select();

    }

    private void Return()
    {
        Menu<CreditsScreen>.Close(); 
    }

    void OnTick()
    {

        // Ticks arrive whether or not the popup is shown, so the menu action is ignored while the
        // view is inactive.
        if (view.gameObject.activeSelf)
        {
            if (Common.manager.controls.controlActions.menu.WasPressed)
            {
                Return();
            }
        }
    }
}
