/*
 * Lets a UI object follow the mouse while it is dragged and snap back to where the drag began,
 * publishing the dragged object in a static field for the duration of the drag.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragHandler : MonoBehaviour, IDragHandler, 
    IEventSystemHandler, IBeginDragHandler, IEndDragHandler
{
    public static GameObject itemBeingDragged;
    Vector3 startPosition;
    Transform startParent;

    public void OnDrag(PointerEventData eventData)
    {
        // The mouse position is converted to world space, with z forced to 0.
        Vector3 m = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x,
            Camera.main.ScreenToWorldPoint(Input.mousePosition).y, 0);
        transform.position = m;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        itemBeingDragged = gameObject;
        startPosition = transform.position;
        startParent = transform.parent;
        // Raycasts pass through the dragged item so targets beneath it can receive the drop; this
        // requires a CanvasGroup on the object.
        GetComponent<CanvasGroup>().blocksRaycasts = false;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        GetComponent<CanvasGroup>().blocksRaycasts = true;
        itemBeingDragged = null;
        transform.position = startPosition;
    }
}
