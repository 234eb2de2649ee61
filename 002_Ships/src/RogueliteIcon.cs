/*
 * Base hover icon. Pointing at it shows the shared popup, with the name field as the title and the
 * lowercased name plus "_help_text" as the description key. Leaving hides the popup.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;

public class RogueliteIcon : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
	public Image image;
	/// <summary>
	/// This field hides the inherited Object.name, so assignments such as icon.name in the wave
	/// panel change this field and not the GameObject's name.
	/// </summary>
	public string name;
	
	// Public Methods
	public virtual void OnPointerEnter (PointerEventData eventData)
	{
		Roguelite.Manager.popupDescriptionView.SetText(this.name,name.ToLower() + "_help_text");
		Roguelite.Manager.popupDescriptionView.Show();
	}
	
	public virtual void OnPointerExit (PointerEventData eventData)
	{
		Roguelite.Manager.popupDescriptionView.Hide();
	}
}
