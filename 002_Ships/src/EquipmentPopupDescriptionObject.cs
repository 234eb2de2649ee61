/*
 * Shows an item's description in the combat popup while the pointer is over it. UI pointer events
 * and collider mouse events are handled the same way: enter fills the text and shows the popup,
 * and exit hides it.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

public class EquipmentPopupDescriptionObject : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// This field hides Object.name, so code that sets name through this type changes the field,
    /// not the GameObject's name.
    /// </summary>
    public string name;
    public string description;
    public string alterDescription;
    public Image image;
    
    public virtual void OnPointerEnter(PointerEventData eventData)
    {
        SetTextInPopup();
        Combat.Manager.combatPopupDescriptionView.Show();
    }

    public virtual void OnPointerExit(PointerEventData eventData)
    {
        Combat.Manager.combatPopupDescriptionView.Hide();
    }

    protected virtual void OnMouseEnter()
    {
        SetTextInPopup();
        Combat.Manager.combatPopupDescriptionView.Show();
    }
    
    protected virtual void OnMouseExit()
    {
        Combat.Manager.combatPopupDescriptionView.Hide();
    }
    
    protected virtual void SetTextInPopup()
    {
        // Both texts are built as keys from the item name; the alternate one is passed through
        // I18n first.
        description = "text_"+name;
        alterDescription = Mgl.I18n.Instance.__Null("text_alter_" + name);
        Combat.Manager.combatPopupDescriptionView.SetText(name, description, string.Empty, alterDescription);
    }
}
