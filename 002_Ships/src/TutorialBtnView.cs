using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A tutorial chapter button: its chapter index, its label and the checkmark of a finished chapter.
/// TutorialBtnMediator starts the chapter on click.
/// </summary>
public class TutorialBtnView : MonoBehaviour
{
    public Button button;
    public Image Checkmark;
    public Text text;
    public int index;
}
