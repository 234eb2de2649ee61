/*
 * Holds a novel button's Button and localized text, paired with its mediator.
 */
using UnityEngine;
using UnityEngine.UI;
using KVNVisualNovel;

[RequireComponent(typeof(VisualNovelButtonMediator))]
public class VisualNovelButtonView : MonoBehaviour 
{
    public NewLocaledText text;
    public Button button;
}
