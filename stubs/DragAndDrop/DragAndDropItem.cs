// Stand-in for DragAndDropItem of the "Simple Drag and Drop" asset, as this game changed it (equipment type, per-item drag lock).
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// An item that the pointer drags out of its DragAndDropCell. While it is dragged it is draggedItem, its cell is
/// sourceCell and an icon (a copy of its image) follows the pointer; the item itself stays in its cell until the
/// cell it is dropped on moves it. The drop reaches that cell (IDropHandler) before the drag ends here.
/// </summary>
public class DragAndDropItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	/// <summary>Sent to every listener (each enabled cell) when a drag begins, after the icon is made.</summary>
	public static event Action<DragAndDropItem> OnItemDragStartEvent;
	/// <summary>Sent when a drag ends, after the drop; draggedItem, sourceCell and icon are still set during it.</summary>
	public static event Action<DragAndDropItem> OnItemDragEndEvent;

	public static DragAndDropItem draggedItem { get; private set; }
	public static DragAndDropCell sourceCell { get; private set; }
	/// <summary>The image that follows the pointer during a drag; a cell may hide it, and a hidden icon drops nowhere.</summary>
	public static GameObject icon { get; private set; }

	/// <summary>The game's equipment group of this item.</summary>
	public UIGroups equipmentType;
	/// <summary>This item can't be dragged while it is set.</summary>
	public bool concreteItemDragDisabled;

	public void OnBeginDrag(PointerEventData eventData)
	{
		if (concreteItemDragDisabled || draggedItem != null)
			return;
		draggedItem = this;
		sourceCell = GetCell();
		icon = MakeIcon(eventData.position);
		if (OnItemDragStartEvent != null)
			OnItemDragStartEvent(this);
	}

	public void OnDrag(PointerEventData eventData)
	{
		if (draggedItem == this && icon != null)
			icon.transform.position = eventData.position;
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		if (draggedItem != this)
			return;
		try
		{
			if (icon != null)
				Destroy(icon);
			if (OnItemDragEndEvent != null)
				OnItemDragEndEvent(this);
		}
		finally
		{
			draggedItem = null;
			sourceCell = null;
			icon = null;
		}
	}

	/// <summary>An item destroyed while it is dragged gets no EndDrag: its drag is dropped here, without the end event.</summary>
	void OnDestroy()
	{
		if (!ReferenceEquals(draggedItem, this))
			return;
		if (icon != null)
			Destroy(icon);
		draggedItem = null;
		sourceCell = null;
		icon = null;
	}

	/// <summary>The cell the item is in, or null.</summary>
	public DragAndDropCell GetCell()
	{
		return GetComponentInParent<DragAndDropCell>();
	}

	/// <summary>Whether the pointer hits the item (off while items are dragged, so that drops reach the cell under it):
	/// its CanvasGroup's blocksRaycasts, when it has one. The host names drop targets itself.</summary>
	public void MakeRaycast(bool condition)
	{
		CanvasGroup group = GetComponent<CanvasGroup>();
		if (group != null)
			group.blocksRaycasts = condition;
	}

	/// <summary>A copy of the item's image, drawn last under its canvas, at the pointer.</summary>
	GameObject MakeIcon(Vector2 position)
	{
		GameObject go = new GameObject("Icon", typeof(RectTransform));
		Canvas canvas = GetComponentInParent<Canvas>();
		go.transform.SetParent(canvas != null ? canvas.transform : transform.root, false);
		go.transform.SetAsLastSibling();
		go.transform.position = position;
		Image mine = GetComponent<Image>();
		Image image = go.AddComponent<Image>();
		if (mine != null)
		{
			image.sprite = mine.sprite;
			image.color = mine.color;
		}
		return go;
	}
}
