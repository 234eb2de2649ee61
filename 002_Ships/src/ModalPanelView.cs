/*
 * View side of a modal panel, holding its button prefab, button container, texts and images.
 * StartModal dispatches StartModalSignal, which the required ModalPanelMediator handles to fill
 * the panel. Show also moves the selection to the first current button, or to the close button
 * when there are none.
 */
using Mgl;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(ModalPanelMediator))]
public class ModalPanelView : BasePopup, IHorizontalModalView, IModalPanelView, IVerticalModalView
{

    public Button buttonPrefab;
    public Transform buttonsParent;
    /// <summary>
    /// Buttons of the dialog currently on screen; the mediator empties and refills this list for
    /// each dialog.
    /// </summary>
    public List<Button> currentButtons;
    public Button closeButton;
    [SerializeField]
    private LocaledText captionText;
    public Image icon;
    public Image image;

    /// <summary>
    /// Decides whether the mediator registers this view in HorInstance or in VertInstance.
    /// </summary>
    public bool isHor;

    public AudioClip openSound;

    [SerializeField]
    private LocaledText questionText;

    public ModalPanelView LastPanel { get; set; }

    public ModalPanelView HorInstance { get; set; }

    public ModalPanelView VertInstance { get; set; }

    

    public Signal<ModalDialogProperties> StartModalSignal = new Signal<ModalDialogProperties>();

    public LocaledText QuestionText
    {
        get
        {
            return questionText;
        }

        set
        {
            questionText = value;
        }
    }

    public LocaledText CaptionText
    {
        get
        {
            return captionText;
        }

        set
        {
            captionText = value;
        }
    }

    public void StartModal(ModalDialogProperties dialog)
    {
        StartModalSignal.Dispatch(dialog);
    }

    public override void Show()
    {
        base.Show();
        if(currentButtons.Count > 0)
        {
            currentButtons[0].Select();
        }
        else if(closeButton != null)
        {
            closeButton.Select();
        }
    }
}
