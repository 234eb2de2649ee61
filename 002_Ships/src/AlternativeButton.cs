/*
 * A Button subclass that adds a selected state and mouse signals. Setting activeBtn toggles drag
 * on an attached DragAndDropItem and its cell background. When set true it also spawns a
 * group-specific backlight through the pool signals, and when set false it hides that backlight.
 * Pointer clicks and enters run the normal Button handling and then dispatch OnMouseClickSignal or
 * OnMouseEnterSignal.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[Serializable]
public class AlternativeButton : Button
{
	public UIGroups group;
	private Image _image;
	/// <summary>
	/// Both actions start as empty lambdas, so they can be invoked without a null check even if
	/// nothing was assigned.
	/// </summary>
	public Action alterClick = () => { };
	public Action mainClick = () => { };
	public bool isMainBtnActive = true;
	private GameObject currentBacklight;
	public string Name;
	public Signal OnMouseEnterSignal = new Signal();
	public Signal OnMouseClickSignal = new Signal();
	public Signal ActivateSignal = new Signal();
	public Signal DestroyButton = new Signal();
	private bool _activeBtn = false;
	private DragAndDropItem _dndItem;

	void Awake()
	{
		_image = GetComponent<Image>();
		// Going through the property rather than the field runs the setter once at startup, which
		// re-enables drag and hides the cell background.
		activeBtn = false;
	}

	/// <summary>
	/// The DragAndDropItem is looked up lazily and cached, because the setter can run before any
	/// other code asks for it.
	/// </summary>
	DragAndDropItem dndItem
	{
		get
		{
			if (_dndItem == null)
			{
				_dndItem = GetComponent<DragAndDropItem>();
			}
			return _dndItem;
		}
	}

	public bool activeBtn
	{
		get { return _activeBtn; }
		set
		{
			_activeBtn = value;

			if (dndItem) 
			{
				// Drag is disabled exactly while the button is active, so a selected item cannot
				// be dragged.
				dndItem.concreteItemDragDisabled = value;
				if (dndItem.GetCell() && dndItem.GetCell().background)
				{
					dndItem.GetCell().background.gameObject.SetActive(value);
				}
			}

			if (_activeBtn)
			{
				var prefab = Constructor.GetSelectBacklight(group);
				// The null check on currentBacklight stops repeated true assignments from spawning
				// more than one backlight.
				if (prefab && currentBacklight == null)
				{
					// The backlight is placed at the parent's position but parented to the
					// great-grandparent, so this button's hierarchy must be at least three levels
					// deep.
					PoolObjectVO poolObjectVO = new PoolObjectVO(prefab, transform.parent.position, Quaternion.identity, transform.parent.parent.parent);
					Common.CreateObjectInPoolSignal.Dispatch(poolObjectVO);
					Common.ReuseObjectInPoolSignal.Dispatch(poolObjectVO);
					currentBacklight = poolObjectVO.newGameObject;
					// Moving it to first sibling draws it behind the other children of that
					// container.
					currentBacklight.transform.SetAsFirstSibling();
				}
			}
			else
			{
				if (currentBacklight != null)
				{
					// The backlight is only deactivated and the reference dropped, so the next
					// activation spawns or reuses another one.
					currentBacklight.SetActive(false);
					currentBacklight = null;
				}
			}
		}
	}

	public override void OnPointerClick(PointerEventData eventData)
	{
		// Calling base first lets Button run its own click handling, including onClick, before the
		// signal is dispatched.
		base.OnPointerClick(eventData);
		OnMouseClickSignal.Dispatch();
	}
	public override void OnPointerEnter(PointerEventData eventData)
	{
		base.OnPointerEnter(eventData);
		OnMouseEnterSignal.Dispatch();
	}
}
