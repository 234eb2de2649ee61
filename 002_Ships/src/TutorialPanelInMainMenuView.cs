using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The tutorial chapter list of the main menu: one button per chapter, in chapter order, in a
/// scrolled view. TutorialPanelInMainMenuMediator fills and locks them.
/// </summary>
public class TutorialPanelInMainMenuView : MonoBehaviour
{
    public List<TutorialBtnView> buttons = new List<TutorialBtnView>();
    public Scrollbar scrollbar;
}
