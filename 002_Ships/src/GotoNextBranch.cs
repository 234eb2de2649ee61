/*
 * View for the visual-novel overlay buttons and panels; each frame it re-shows the button panel
 * once the interface panel is active and back at its recorded position, and hides it while the
 * interface panel is inactive.
 */
using UnityEngine;
using UnityEngine.UI;

public class GotoNextBranch : BasePopup
{
    public Button autoBtn;
    public Button hideBtn;

    public bool isShowInterface = true;
    public Vector3 oldPositionButtons;

    public Vector3 oldPositionInterface;
    public Button optionsBtn;
    public Button skipBtn;

    public GameObject VNButtons;

    public GameObject VNInterface;

    private void Update()
    {
        if (VNInterface != null && VNButtons != null)
        {
            if (VNInterface.transform.position == oldPositionInterface && VNButtons.activeSelf == false &&
                VNInterface.activeSelf) VNButtons.SetActive(true);
            else if (VNInterface.activeSelf == false) VNButtons.SetActive(false);
        }
    }
}
