/*
 * Shows the shared popup for one piece of equipment, with its enum name as the title and "text_"
 * plus that name as the description key.
 */
using UnityEngine.EventSystems;

public class RogueliteEquipmentInfoButtonView : RogueliteIcon
{
	// Variables
	public RogueliteEquipmentName equipName;
	// Public Methods
	public override void OnPointerEnter (PointerEventData eventData)
	{
		Roguelite.Manager.popupDescriptionView.SetText (equipName.ToString(),"text_" + equipName.ToString());
		Roguelite.Manager.popupDescriptionView.Show ();
	}
}
