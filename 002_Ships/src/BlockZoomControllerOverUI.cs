/*
 * Marks the roguelite zoom controller as overUI while the pointer hovers this element, and unmarks
 * it once the pointer exits.
 */
using Mgl;
using UnityEngine;
using UnityEngine.EventSystems;

public class BlockZoomControllerOverUI : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public void OnPointerEnter(PointerEventData eventData)
    {
        Roguelite.Manager.zoomController.overUI = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        Roguelite.Manager.zoomController.overUI = false;
    }
}
