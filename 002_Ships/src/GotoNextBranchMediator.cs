/*
 * Wires the visual-novel overlay buttons to the dialogue controller and the options menu. Start
 * adds hover sounds and click handlers and records the panels' starting positions; Update adds
 * keyboard shortcuts and toggles the options screen on the menu action. Hiding moves the panels
 * off screen instead of deactivating them.
 */
using UnityEngine;
using VinomaEngine;

public class GotoNextBranchMediator : BasePopupMediator
{
    private GotoNextBranch view;
    bool isOpenOptions = false;
    public void Start()
    {
        view = GetComponent<GotoNextBranch>();
        AddPointerEnterEventSound(view.skipBtn.gameObject);
        AddPointerEnterEventSound(view.hideBtn.gameObject);
        AddPointerEnterEventSound(view.autoBtn.gameObject);
        AddPointerEnterEventSound(view.optionsBtn.gameObject);

        view.skipBtn.onClick.AddListener(OnSkip);
        view.hideBtn.onClick.AddListener(OnShowInterface);
        view.autoBtn.onClick.AddListener(OnAuto);
        view.optionsBtn.onClick.AddListener(OnShowOptions);

        // Recorded once here, so hiding must not happen before Start runs; the view's Update also
        // compares against this position.
        view.oldPositionInterface = view.VNInterface.transform.position;
        view.oldPositionButtons = view.VNButtons.transform.position;
    }

    public void OnSkip()
    {
        var DEc = VinomaSceneController.Instance;
        var dialogueController = FindObjectOfType<VinomaDialogueController>();
        dialogueController.SkipTillNextButtons();
    }

    public void OnAuto()
    {
        var dialogueController = FindObjectOfType<VinomaDialogueController>();
        dialogueController.SetDialogueAuto(true);
    }

    private void OnShowInterface()
    {
        view.isShowInterface = !view.isShowInterface;
        if (view.isShowInterface == false)
        {
            // Moving far off screen keeps the objects active, and the view's Update, seeing the
            // interface away from its recorded spot, leaves the buttons as they are.
            view.VNInterface.transform.position = new Vector3(5000, 5000, 0);
            view.VNButtons.transform.position = new Vector3(5000, 5000, 0);
        }
        else
        {
            view.VNInterface.transform.position = view.oldPositionInterface;
            view.VNButtons.transform.position = view.oldPositionButtons;
        }
    }

    void OnShowOptions()
    {
        isOpenOptions = true;
        Menu<VNovelEscMenuScreen>.Open();
    }
    void OnCloseOptions()
    {
        isOpenOptions = false;
        Menu<VNovelEscMenuScreen>.Close();
    }
    private void Update()
    {
        if (Common.manager.controls.controlActions.menu.WasPressed)
        {
            // The flag alternates with each press: the first press opens the options, the next
            // closes them.
            if (isOpenOptions)
                OnCloseOptions();
            else
                OnShowOptions();
        }

        if (Input.GetKeyDown(KeyCode.LeftControl)) OnSkip();

        if (Input.GetKeyDown(KeyCode.Space)) OnShowInterface();
    }
}
