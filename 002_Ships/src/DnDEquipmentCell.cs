/*
 * An equipment slot in a drag-and-drop ship constructor. When an item of an accepted type is
 * dropped here, the slot syncs the matching constructor button and then either clones the item (if
 * it came from an unlimited source cell) or moves the dropped item itself. Drag start records this
 * cell's instance id, so that drag end can recognise an item dragged out of this cell and released
 * outside it, and remove it. Clones react to a left double click within half a second, or to a
 * right click, by removing themselves and sending a Null installer signal for their group.
 * SwapItems exchanges occupants between two slots, with extra handling for universal slots.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class DnDEquipmentCell : DragAndDropCell {
	/// <summary>
	/// Chooses how a placed item is activated: true uses the button's alterClick and marks it
	/// non-main; false uses mainClick and marks it main.
	/// </summary>
	[SerializeField]
	private bool isAlter;
	/// <summary>
	/// Dispatched only after an accepted placement, not when the item's type is rejected.
	/// </summary>
	public Signal PlaceItemSignal = new Signal();
	/// <summary>
	/// Instance id, as a string, of this cell, stored when its own occupant starts being dragged;
	/// drag end compares against it.
	/// </summary>
	private string oldCell = "";
	/// <summary>
	/// Click-counting state shared by every clone in this cell, so only one double-click window
	/// runs at a time.
	/// </summary>
	private DoubleClickVO gunDoubleClick = new DoubleClickVO();


	protected override void PlaceItem(DragAndDropItem item)
	{
		if (item != null) {
			// A cell whose list includes Universal accepts any item type.
			if (equipmentTypes.Contains (item.equipmentType) || equipmentTypes.Contains(UIGroups.Universal)) {
			
				// Clears the current occupant first so the slot holds one item; DestroyItem also
				// fires that occupant's DestroyButton.
				DestroyItem ();

				// The constructor's button is looked up by the item's name and type and
				// deactivated, then reactivated through mainClick or alterClick according to
				// isAlter.
				AlternativeButton button = Constructor.Manager.constructorManagerView.GetButton (item.GetComponent<AlternativeButton>().name, item.equipmentType);
				Constructor.Manager.constructorManagerView.DeactivateButtonSignal.Dispatch (button);
				if (!isAlter) {
					button.mainClick.Invoke ();
					button.isMainBtnActive = true;
					item.GetComponent<AlternativeButton>().isMainBtnActive = true;
				} else {
					button.alterClick.Invoke ();
					button.isMainBtnActive = false;
					item.GetComponent<AlternativeButton>().isMainBtnActive = false;
				}
				button.activeBtn = true;
			
				myDadItem = null;
				DragAndDropCell parent = item.GetComponentInParent<DragAndDropCell>();
				DragAndDropItem newItem = null;
				// Unlimited source cells keep their item, so a copy is placed instead; the name is
				// restored because Unity's Instantiate appends "(Clone)".
				if (parent != null && parent.unlimitedSource) {
					string itemName = item.name;
					newItem = Instantiate(item);
					newItem.name = itemName;
					// Removing the clone resets the installer through the original item's button,
					// which carries the group and main/alternate flag.
					newItem.GetComponent<AlternativeButton>().DestroyButton.AddListener(()=>{
						DestroyButton(null, newItem.gameObject, item.gameObject);
					});
					AddPointerEvent(newItem.gameObject,item.gameObject, EventTriggerType.PointerClick, OnSelect);
					newItem.transform.SetParent(this.transform, false );
					newItem.transform.localPosition = Vector3.zero;
					newItem.MakeRaycast(true);
					myDadItem = newItem;
				}

				// No copy was made, so the dragged item itself is moved into this cell.
				if (newItem == null) {
					item.transform.SetParent(this.transform, false );
					item.transform.localPosition = Vector3.zero;
					item.MakeRaycast(true);
					myDadItem = item;
				}
				PlaceItemSignal.Dispatch ();
			} 
		}
		// Runs even for null or rejected items so the background always matches the occupant.
		UpdateBackgroundState();

	}

	/// <summary>
	/// Runs for every drag. The occupant stops taking raycasts until drag end. Only a drag of this
	/// cell's own item records oldCell, and DropOnly cells also hide the drag icon.
	/// </summary>
	protected override void OnAnyItemDragStart( DragAndDropItem item)
	{
		UpdateMyItem();
		if (myDadItem != null) {
			myDadItem.MakeRaycast (false);
			if (myDadItem == item) { 
				SetOldCell(gameObject.GetInstanceID().ToString());
				switch (cellType) {
					case CellType.DropOnly:
						DragAndDropItem.icon.SetActive (false);
						break;
				}
			}
		}
	}

	private void SetOldCell(string s)
	{
		oldCell = s;
	}

	protected override void OnAnyItemDragEnd( DragAndDropItem item)
	{
		UpdateMyItem();
		if (myDadItem != null) {
			myDadItem.MakeRaycast (true);
		}
		UpdateBackgroundState();

		// Released outside this cell (isMouseEnter false) while the dragged item is still this
		// cell's occupant and the drag began here. Dragging equipment out into empty space
		// deactivates its button and deletes it.
		if (!isMouseEnter && DragAndDropItem.draggedItem == myDadItem && myDadItem!=null) {
			if (oldCell == gameObject.GetInstanceID().ToString()) {
				Constructor.Manager.constructorManagerView.DeactivateButtonSignal.Dispatch (myDadItem.GetComponent<AlternativeButton>());
				DestroyItem ();
			}
		}
	}

	/// <summary>
	/// Observers get ItemWillBeDestroyed with this cell as both source and destination before the
	/// button's DestroyButton listeners run and the object is destroyed.
	/// </summary>
	public override void DestroyItem()
	{
		UpdateMyItem();
		if (myDadItem != null) {
			DropEventDescriptor e = new DropEventDescriptor();
			e.triggerType = TriggerType.ItemWillBeDestroyed;
			e.item = myDadItem;
			e.sourceCell = this;
			e.destinationCell = this;
			SendNotification(e);
			myDadItem.GetComponent<AlternativeButton> ().DestroyButton.Dispatch ();
			if (myDadItem != null) {
				Destroy (myDadItem.gameObject);
			}
		}
		myDadItem = null;
		UpdateBackgroundState();
	}

	/// <summary>
	/// Destroys the clone, then sends the base button's installer signal with the Null name and its
	/// main/alternate flag. A group other than Gun, Tactic, Shield or Spell gets no installer
	/// signal but is still deactivated, and the start button is rechecked.
	/// </summary>
	private void DestroyButton(PointerEventData arg1, GameObject item, GameObject baseItem) {
		Destroy(item);
		AlternativeButton button = baseItem.GetComponent<AlternativeButton>();
		switch (button.group) {
		case UIGroups.Gun:
			Constructor.GunInstallerSignal.Dispatch(GunNames.Null, button.isMainBtnActive);
			break;
		case UIGroups.Tactic:
			Constructor.TacticInstallerSignal.Dispatch(TacticNames.Null, button.isMainBtnActive);
			break;
		case UIGroups.Shield:
			Constructor.ShieldInstallerSignal.Dispatch(ShieldNames.Null, button.isMainBtnActive);
			break;
		case UIGroups.Spell:
			Constructor.SpellInstallerSignal.Dispatch(SpellNames.Null, button.isMainBtnActive);
			break;
		}
		baseItem.GetComponent<AlternativeButton>().activeBtn = false;
		Constructor.Manager.constructorManagerView.CheckStartButton ();
	}

	/// <summary>
	/// Opens a 0.5 s window during which OnSelect increments count. For example, clicks at 0 s and
	/// 0.3 s give count 2, which counts as a double click; a single click gives 1 and nothing
	/// happens. Count is reset at the end either way.
	/// </summary>
	IEnumerator IDoubleClick(DoubleClickVO vo) {
		vo.isStart = true;
		vo.isDoubleClick = false;
		yield return new WaitForSeconds(0.5f);
		if (vo.count > 1) {
			vo.isDoubleClick = true;
		}
		vo.count = 0;
		vo.isStart = false;
	}

	/// <summary>
	/// Waits for the whole window before deciding, so removal happens 0.5 s after the first click,
	/// not on the second.
	/// </summary>
	IEnumerator IOnSelect(PointerEventData arg1, GameObject item, GameObject baseItem) {
		yield return StartCoroutine (IDoubleClick (gunDoubleClick));
		if (gunDoubleClick.isDoubleClick) {
			DestroyButton(arg1, item, baseItem);
		}
	}

	/// <summary>
	/// Every click, whatever the button, first shows the base item's description.
	/// </summary>
	private void OnSelect(PointerEventData arg1, GameObject item, GameObject baseItem) {
		Constructor.Manager.constructorManagerView.DescriptionButtonSignal.Dispatch(baseItem);
		if (arg1.button == PointerEventData.InputButton.Left) {
			gunDoubleClick.count++;
			// Later clicks inside an open window only raise the count; only the first click starts
			// the coroutine.
			if (!gunDoubleClick.isStart) {
				StartCoroutine (IOnSelect (arg1, item, baseItem));
			}			
		} else if (arg1.button == PointerEventData.InputButton.Right) { 
			// Clones carry an AlternativeButton whose DestroyButton listener, added in PlaceItem,
			// calls DestroyButton; the direct call is the fallback.
			if (item.GetComponent<AlternativeButton>()) {
				item.GetComponent<AlternativeButton>().DestroyButton.Dispatch ();
				return;
			}
			DestroyButton(arg1, item, baseItem);				
		}
	}

	/// <summary>
	/// Adds an EventTrigger if absent and appends one entry per call, so repeated calls on the same
	/// object stack handlers. The cast to PointerEventData holds for pointer trigger types.
	/// </summary>
	protected virtual void AddPointerEvent(GameObject obj, GameObject secondObject, EventTriggerType triggerType, Action<PointerEventData, GameObject, GameObject> action)
	{
		if (obj.GetComponent<EventTrigger>()==null) {
			obj.AddComponent<EventTrigger>();
		}
		EventTrigger trigger = obj.GetComponent<EventTrigger>();
		EventTrigger.Entry entry = new EventTrigger.Entry();
		entry.eventID = triggerType;
		entry.callback.AddListener(data=> {
			action((PointerEventData)data, obj, secondObject);
		});
		trigger.triggers.Add(entry);
	}

	public override void SwapItems(DragAndDropCell firstCell, DragAndDropCell secondCell) {
		bool swapFromSecond = false;
		bool swapFromFirst = false;
		// Between two SlotButton cells, which are assumed to both hold items: if neither accepts
		// the other's item the swap is abandoned. If only one side fits, the item that cannot move
		// is destroyed and removed, and the matching swapFrom flag is set.
		if (firstCell.GetComponent<SlotButton>() && secondCell.GetComponent<SlotButton>()) {
			if (!firstCell.equipmentTypes.Contains(secondCell.GetItem().equipmentType)
			    && !secondCell.equipmentTypes.Contains (firstCell.GetItem ().equipmentType)) {
				return;
			} else if (!firstCell.equipmentTypes.Contains(secondCell.GetItem().equipmentType)
				&& secondCell.equipmentTypes.Contains(firstCell.GetItem().equipmentType)) {
				secondCell.GetItem().GetComponent<AlternativeButton> ().DestroyButton.Dispatch ();
				secondCell.RemoveItem ();
				swapFromSecond = true;
			} else if (firstCell.equipmentTypes.Contains(secondCell.GetItem().equipmentType)
				&& !secondCell.equipmentTypes.Contains(firstCell.GetItem().equipmentType)) {
				firstCell.GetItem().GetComponent<AlternativeButton> ().DestroyButton.Dispatch ();
				firstCell.RemoveItem();
				swapFromFirst = true;
			}
		}
		// Buttons of the remaining occupants are deactivated before being reactivated in their new
		// cells.
		AlternativeButton fButton = null;
		AlternativeButton sButton = null;
		if (firstCell.GetItem ()) {
			fButton = Constructor.Manager.constructorManagerView.GetButton (firstCell.GetItem ().GetComponent<AlternativeButton> ().name, firstCell.GetItem ().equipmentType);
			Constructor.Manager.constructorManagerView.DeactivateButtonSignal.Dispatch (fButton);
		}
		if (secondCell.GetItem ()) {
			sButton = Constructor.Manager.constructorManagerView.GetButton (secondCell.GetItem ().GetComponent<AlternativeButton> ().name, secondCell.GetItem ().equipmentType);
			Constructor.Manager.constructorManagerView.DeactivateButtonSignal.Dispatch (sButton);
		}
		// Neither cell is universal: items swap only if each fits the other cell, with an empty
		// side always fitting. Moved items are marked main.
		if (firstCell != null && secondCell != null && firstCell.GetComponent<UniversalSlot>() == null && secondCell.GetComponent<UniversalSlot>() == null) {
			DragAndDropItem itOne = firstCell.GetItem();
			DragAndDropItem itTwo = secondCell.GetItem();
			if ((itTwo == null || firstCell.equipmentTypes.Contains(itTwo.equipmentType)) && (itOne == null || secondCell.equipmentTypes.Contains(itOne.equipmentType))) {

				if (itOne != null) {
					itOne.transform.SetParent(secondCell.transform, false );
					itOne.transform.localPosition = Vector3.zero;
					itOne.MakeRaycast(true);
					if (fButton) {
						fButton.isMainBtnActive = true;
					}
				}
				if (itTwo != null) {
					itTwo.transform.SetParent(firstCell.transform, false );
					itTwo.transform.localPosition = Vector3.zero;
					itTwo.MakeRaycast(true);
					if (sButton) {
						sButton.isMainBtnActive = true;
					}
				}
				// Skipped when the pre-check removed this cell's item.
				if (firstCell._slotButton != null && !swapFromFirst && sButton) {
					sButton.mainClick.Invoke ();
					sButton.activeBtn = true;
				}
				if (secondCell._slotButton != null && !swapFromSecond && fButton) {
					fButton.mainClick.Invoke ();
					fButton.activeBtn = true;
				}
				firstCell.UpdateMyItem();
				secondCell.UpdateMyItem();
				firstCell.UpdateBackgroundState();
				secondCell.UpdateBackgroundState();
			}
		} else if (firstCell != null && secondCell != null && firstCell.GetComponent<UniversalSlot>()) {
			DragAndDropItem itOne = firstCell.GetItem ();
			DragAndDropItem itTwo = secondCell.GetItem ();
			if (itOne.equipmentType != itTwo.equipmentType) {
				foreach (DragAndDropCell cell in Constructor.Manager.constructorManagerView.cells) {
					if (cell.equipmentTypes.Contains (itOne.equipmentType) && cell.GetItem() == null) {
						secondCell = cell;
					}
				}
			}
			if (itOne != null) {
				itOne.transform.SetParent(secondCell.transform, false );
				itOne.transform.localPosition = Vector3.zero;
				itOne.MakeRaycast(true);
				if (fButton) {
					fButton.isMainBtnActive = true;
				}
			}
			if (itTwo != null) {
				itTwo.transform.SetParent(firstCell.transform, false );
				itTwo.transform.localPosition = Vector3.zero;
				itTwo.MakeRaycast(true);
				if (sButton) {
					sButton.isMainBtnActive = false;
				}
			}
			if (firstCell._slotButton != null && !swapFromFirst && sButton) {
				sButton.alterClick.Invoke ();
				sButton.activeBtn = true;
			}
			if (secondCell._slotButton != null && !swapFromSecond && fButton) {
				fButton.mainClick.Invoke ();
				fButton.activeBtn = true;
			}
			firstCell.UpdateMyItem();
			secondCell.UpdateMyItem();
			firstCell.UpdateBackgroundState();
			secondCell.UpdateBackgroundState();
		} else if (firstCell != null && secondCell != null && secondCell.GetComponent<UniversalSlot>()) {
			DragAndDropItem itOne = firstCell.GetItem ();
			DragAndDropItem itTwo = secondCell.GetItem ();
			if (itOne.equipmentType != itTwo.equipmentType) {
				foreach (DragAndDropCell cell in Constructor.Manager.constructorManagerView.cells) {
					if (cell.equipmentTypes.Contains (itTwo.equipmentType) && cell.GetItem() == null) {
						firstCell = cell;
					}
				}
			}
			if (itOne != null) {
				itOne.transform.SetParent(secondCell.transform, false );
				itOne.transform.localPosition = Vector3.zero;
				itOne.MakeRaycast(true);
				if (fButton) {
					fButton.isMainBtnActive = false;
				}
			}
			if (itTwo != null) {
				itTwo.transform.SetParent(firstCell.transform, false );
				itTwo.transform.localPosition = Vector3.zero;
				itTwo.MakeRaycast(true);
				if (sButton) {
					sButton.isMainBtnActive = true;
				}
			}
			if (firstCell._slotButton != null && !swapFromFirst && sButton) {
				sButton.mainClick.Invoke ();
				sButton.activeBtn = true;
			}
			if (secondCell._slotButton != null && !swapFromSecond && fButton) {
				fButton.alterClick.Invoke ();
				fButton.activeBtn = true;
			}
			firstCell.UpdateMyItem();
			secondCell.UpdateMyItem();
			firstCell.UpdateBackgroundState();
			secondCell.UpdateBackgroundState();
		}
	}
}
