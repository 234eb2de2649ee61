/*
 * Triggers a hover tooltip. When the pointer enters, this object's text is written into the main
 * menu description panel and the panel is shown, unless the text is empty. When the pointer
 * leaves, the panel is always hidden.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MainMenuDescriptionObjectView : MonoBehaviour, IPointerEnterHandler, IEventSystemHandler, IPointerExitHandler
{
    public string text;

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (text != "")
        {
            MainMenu.Manager.descriptionPanel.description.text = text;

            MainMenu.Manager.descriptionPanel.Show();
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        MainMenu.Manager.descriptionPanel.Hide();
    }
}
