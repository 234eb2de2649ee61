/*
 * Popup trigger that reacts both to UI pointer events and to mouse events on colliders. It shows
 * the shared description popup only when no equipment info is open and map points are not blocked,
 * unless ignoreBlock overrides both checks.
 */
using UnityEngine.EventSystems;

public class RoguelitePopupDescriptionObject : PopupDescriptionObject
{
	public bool ignoreBlock;
	// Public Methods
	public override void OnPointerEnter (PointerEventData eventData)
	{
		if ((!Common.manager.isEquipInfo && !Roguelite.Manager.blockPoints) || ignoreBlock) 
		{
			Roguelite.Manager.popupDescriptionView.SetText (nameText,descriptionText);
			Roguelite.Manager.popupDescriptionView.Show ();
		}
	}
	
	public override void OnPointerExit (PointerEventData eventData)
	{
		// Hiding does not check blockPoints, so the popup still hides while points are blocked,
		// but not while equipment info is open.
		if (!Common.manager.isEquipInfo || ignoreBlock)
		{
			Roguelite.Manager.popupDescriptionView.Hide ();
		}
	}

	private void OnMouseEnter()
	{
		if ((!Common.manager.isEquipInfo && !Roguelite.Manager.blockPoints) || ignoreBlock) 
		{
			Roguelite.Manager.popupDescriptionView.SetText (nameText, descriptionText);
			Roguelite.Manager.popupDescriptionView.Show ();
		}
	}

	private void OnMouseExit()
	{
		if (!Common.manager.isEquipInfo || ignoreBlock) 
		{
			Roguelite.Manager.popupDescriptionView.Hide ();
		}
	}
}
