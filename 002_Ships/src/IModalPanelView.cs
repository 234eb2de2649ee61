/// <summary>
/// Shows a modal dialog described by ModalDialogProperties, with caption and question texts and
/// vertical and horizontal panel instances.
/// </summary>
public interface IModalPanelView
{
    LocaledText CaptionText { get; set; }
    LocaledText QuestionText { get; set; }
    ModalPanelView VertInstance { get; set; }
    ModalPanelView HorInstance { get; set; }

    void StartModal(ModalDialogProperties dialog);
}
