/*
 * Help popup view that exposes its four buttons and requires a HelpMediator.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(HelpMediator))]
public class HelpView : BasePopup
{
    [SerializeField]
    public Button returnBtn, manualsBtn,
        controlsBtn, bugReportBtn;
}
