/*
 * Sets the roguelite manager's blockPoints flag while the pointer is over this UI element and
 * clears it when the pointer leaves.
 */
using Mgl;
using UnityEngine;
using UnityEngine.EventSystems;

public class BlockRoguelitePointsOverUI : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public void OnPointerEnter(PointerEventData eventData)
    {
        Roguelite.Manager.blockPoints = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        Roguelite.Manager.blockPoints = false;
    }
}
