/*
 * Holds name and description strings for a hoverable element. Both pointer handlers are empty
 * virtual methods, so any hover behavior must come from a subclass.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PopupDescriptionObject : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
	public string nameText;
	public string descriptionText;

	public virtual void OnPointerEnter(PointerEventData eventData)
	{
	}
	public virtual void OnPointerExit(PointerEventData eventData)
	{
	}
}
