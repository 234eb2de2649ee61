// Stand-in for DragAndDropCell of the "Simple Drag and Drop" asset, as this game changed it (equipment types, slot button, highlight colours).
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A UI cell that holds at most one DragAndDropItem as a child. A dropped item is placed in it, or swapped with the
/// item it holds; listeners up the hierarchy hear about it through an OnSimpleDragAndDropEvent(DropEventDescriptor)
/// method, and may refuse a drop by clearing permission on the DropRequest.
/// </summary>
public class DragAndDropCell : MonoBehaviour, IDropHandler, IPointerEnterHandler, IPointerExitHandler
{
	public enum CellType
	{
		/// <summary>Takes drops; an item dropped on a full cell swaps with the one there.</summary>
		Swap,
		/// <summary>Takes drops, replacing what it holds; its item is not dropped elsewhere, and leaves the cell when dragged out.</summary>
		DropOnly,
		/// <summary>Its item can be dragged away; nothing is dropped into it.</summary>
		DragOnly
	}

	public enum TriggerType
	{
		/// <summary>Sent before a drop; a listener clears permission to refuse it.</summary>
		DropRequest,
		/// <summary>Sent after an item was placed or swapped into the cell.</summary>
		DropEventEnd,
		/// <summary>Sent before the cell's item is destroyed.</summary>
		ItemWillBeDestroyed
	}

	public class DropEventDescriptor
	{
		public TriggerType triggerType;
		public DragAndDropCell sourceCell;
		public DragAndDropCell destinationCell;
		public DragAndDropItem item;
		public bool permission;
	}

	public CellType cellType = CellType.Swap;
	/// <summary>A drag from this cell takes a copy of its item; the item itself stays.</summary>
	public bool unlimitedSource;
	/// <summary>The groups of items this cell is meant for (the game's own check, see DnDEquipmentCell).</summary>
	public List<UIGroups> equipmentTypes = new List<UIGroups>();
	/// <summary>The highlight behind the item; the game shows it while the item is equipped.</summary>
	public Image background;
	/// <summary>The cell's Image takes full while it holds an item, empty otherwise; the game sets them from the others.</summary>
	public Color empty;
	public Color full;
	public Color activateColor;
	public Color deactivateColor;
	public Color emptyDeactivateColor;
	public Color selectColor;
	public Color blockColor;

	protected DragAndDropItem myDadItem;
	/// <summary>True while the pointer is over the cell or anything in it.</summary>
	protected bool isMouseEnter;

	/// <summary>The slot behaviour on the same object, if this cell is one of the ship's slots.</summary>
	public SlotButton _slotButton { get { return GetComponent<SlotButton>(); } }

	void OnEnable()
	{
		DragAndDropItem.OnItemDragStartEvent += OnAnyItemDragStart;
		DragAndDropItem.OnItemDragEndEvent += OnAnyItemDragEnd;
		UpdateMyItem();
		UpdateBackgroundState();
	}

	void OnDisable()
	{
		DragAndDropItem.OnItemDragStartEvent -= OnAnyItemDragStart;
		DragAndDropItem.OnItemDragEndEvent -= OnAnyItemDragEnd;
		isMouseEnter = false;
	}

	/// <summary>Every cell hears every drag start: items stop taking the pointer, and a DropOnly cell's own item shows no icon.</summary>
	protected virtual void OnAnyItemDragStart(DragAndDropItem item)
	{
		UpdateMyItem();
		if (myDadItem != null)
		{
			myDadItem.MakeRaycast(false);
			if (myDadItem == item && cellType == CellType.DropOnly && DragAndDropItem.icon != null)
				DragAndDropItem.icon.SetActive(false);
		}
	}

	/// <summary>Every cell hears every drag end (after the drop): a DropOnly cell whose item was dragged out of it loses it.</summary>
	protected virtual void OnAnyItemDragEnd(DragAndDropItem item)
	{
		UpdateMyItem();
		if (myDadItem != null)
		{
			myDadItem.MakeRaycast(true);
			if (myDadItem == item && cellType == CellType.DropOnly && !isMouseEnter && DragAndDropItem.sourceCell == this)
				DestroyItem();
		}
		UpdateBackgroundState();
	}

	public void OnPointerEnter(PointerEventData eventData) { isMouseEnter = true; }

	public void OnPointerExit(PointerEventData eventData) { isMouseEnter = false; }

	/// <summary>The item dragged onto this cell, from the cell it was dragged out of.</summary>
	public void OnDrop(PointerEventData eventData)
	{
		Drop(DragAndDropItem.draggedItem, DragAndDropItem.sourceCell, false);
	}

	/// <summary>
	/// Puts item, which sits in sourceCell, into this cell: a swap when this cell holds an item and is a Swap cell
	/// and the source can take that item back, otherwise a placement (which replaces what the cell held). With
	/// force false this is a pointer drop: it happens only while item is being dragged with its icon showing. With
	/// force true the game moves the item itself (no drag). Either way the cell type and the DropRequest listeners
	/// must allow it; afterwards both cells are brought up to date, listeners get DropEventEnd, and a slot cell's
	/// SlotButton is activated with the item.
	/// </summary>
	public void Drop(DragAndDropItem item, DragAndDropCell sourceCell, bool force)
	{
		if (item == null || sourceCell == this)
			return;
		if (!force && (item != DragAndDropItem.draggedItem || DragAndDropItem.icon == null || !DragAndDropItem.icon.activeSelf))
			return;
		if (cellType == CellType.DragOnly)
			return;
		DropEventDescriptor desc = new DropEventDescriptor();
		desc.triggerType = TriggerType.DropRequest;
		desc.sourceCell = sourceCell;
		desc.destinationCell = this;
		desc.item = item;
		desc.permission = true;
		SendNotification(desc);
		if (!desc.permission)
			return;

		DragAndDropItem before = GetItem();
		if (before != null && cellType == CellType.Swap && sourceCell != null && !sourceCell.unlimitedSource
			&& sourceCell.cellType != CellType.DragOnly && sourceCell.GetItem() == item)
			SwapItems(sourceCell, this);
		else
			PlaceItem(item);

		UpdateMyItem();
		UpdateBackgroundState();
		if (sourceCell != null)
		{
			sourceCell.UpdateMyItem();
			sourceCell.UpdateBackgroundState();
		}
		DragAndDropItem after = GetItem();
		if (after == null || after == before)
			return;
		desc.triggerType = TriggerType.DropEventEnd;
		desc.item = after;
		SendNotification(desc);
		SlotButton slot = _slotButton;
		if (slot != null)
			slot.Activate(item);
	}

	/// <summary>Moves item under this cell (a copy, named as the item, when it comes from an unlimited source); what the cell held is destroyed.</summary>
	protected virtual void PlaceItem(DragAndDropItem item)
	{
		if (item != null)
		{
			DragAndDropCell from = item.GetCell();
			if (myDadItem != null && myDadItem != item)
				DestroyItem();
			DragAndDropItem placed = item;
			if (from != null && from.unlimitedSource)
			{
				placed = Instantiate(item);
				placed.name = item.name;
			}
			placed.transform.SetParent(transform, false);
			placed.transform.localPosition = Vector3.zero;
			placed.MakeRaycast(true);
			myDadItem = placed;
		}
		UpdateBackgroundState();
	}

	/// <summary>Exchanges the items of two cells.</summary>
	public virtual void SwapItems(DragAndDropCell firstCell, DragAndDropCell secondCell)
	{
		if (firstCell == null || secondCell == null)
			return;
		DragAndDropItem first = firstCell.GetItem();
		DragAndDropItem second = secondCell.GetItem();
		if (first != null)
		{
			first.transform.SetParent(secondCell.transform, false);
			first.transform.localPosition = Vector3.zero;
			first.MakeRaycast(true);
		}
		if (second != null)
		{
			second.transform.SetParent(firstCell.transform, false);
			second.transform.localPosition = Vector3.zero;
			second.MakeRaycast(true);
		}
		firstCell.UpdateMyItem();
		secondCell.UpdateMyItem();
		firstCell.UpdateBackgroundState();
		secondCell.UpdateBackgroundState();
	}

	/// <summary>Tells listeners (ItemWillBeDestroyed), then destroys the cell's item (at the end of the frame); the cell is empty at once.</summary>
	public virtual void DestroyItem()
	{
		if (myDadItem != null)
		{
			DropEventDescriptor desc = new DropEventDescriptor();
			desc.triggerType = TriggerType.ItemWillBeDestroyed;
			desc.item = myDadItem;
			desc.sourceCell = this;
			desc.destinationCell = this;
			SendNotification(desc);
			Destroy(myDadItem.gameObject);
		}
		myDadItem = null;
		UpdateBackgroundState();
	}

	/// <summary>
	/// Destroys the cell's item at once, telling no one. GetItem then gives the destroyed item, which equals null
	/// (DnDEquipmentCell.SwapItems reads its equipmentType after removing it and then runs with that side empty).
	/// </summary>
	public void RemoveItem()
	{
		if (myDadItem != null)
			DestroyImmediate(myDadItem.gameObject);
		UpdateBackgroundState();
	}

	/// <summary>The item the cell holds; null, or a destroyed item (which equals null), when it holds none.</summary>
	public DragAndDropItem GetItem()
	{
		return myDadItem;
	}

	/// <summary>
	/// Re-reads the item from the children: the current one while it is still in the cell, else the last one put
	/// in (one the game destroyed this frame is still a child until the frame ends, ahead of its replacement).
	/// </summary>
	public void UpdateMyItem()
	{
		if (myDadItem != null && myDadItem.transform.IsChildOf(transform))
			return;
		myDadItem = null;
		foreach (DragAndDropItem item in GetComponentsInChildren<DragAndDropItem>(true))
			if (item != null)
				myDadItem = item;
	}

	/// <summary>The cell's Image shows full while it holds an item, empty otherwise.</summary>
	public void UpdateBackgroundState()
	{
		Image image = GetComponent<Image>();
		if (image != null)
			image.color = myDadItem != null ? full : empty;
	}

	/// <summary>Sends desc to every OnSimpleDragAndDropEvent(DropEventDescriptor) method of the scripts on this cell and its parents.</summary>
	protected void SendNotification(DropEventDescriptor desc)
	{
		if (desc == null)
			return;
		for (Transform t = transform; t != null; t = t.parent)
		{
			foreach (MonoBehaviour script in t.GetComponents<MonoBehaviour>())
			{
				if (script == null)
					continue;
				MethodInfo method = script.GetType().GetMethod("OnSimpleDragAndDropEvent", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(DropEventDescriptor) }, null);
				if (method == null)
					continue;
				try
				{
					method.Invoke(script, new object[] { desc });
				}
				catch (TargetInvocationException e)
				{
					Debug.LogException(e.InnerException ?? e);
				}
			}
		}
	}
}
