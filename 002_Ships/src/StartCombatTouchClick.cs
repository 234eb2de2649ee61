/*
 * Takes pointer clicks from the event system, and its handler does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class StartCombatTouchClick : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
    }
}
