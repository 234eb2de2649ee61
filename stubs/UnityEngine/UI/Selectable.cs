// Stand-in for UnityEngine.UI.Selectable, ColorBlock and Navigation: the base of the UI controls,
// with the interactable flag, the selection a left press gives, and the navigation links the code
// sets. Colour transitions are drawing only.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[Serializable]
	public struct ColorBlock
	{
		public Color normalColor;
		public Color highlightedColor;
		public Color pressedColor;
		public Color selectedColor;
		public Color disabledColor;

		public static ColorBlock defaultColorBlock
		{
			get
			{
				return new ColorBlock
				{
					normalColor = new Color32(255, 255, 255, 255),
					highlightedColor = new Color32(245, 245, 245, 255),
					pressedColor = new Color32(200, 200, 200, 255),
					selectedColor = new Color32(245, 245, 245, 255),
					disabledColor = new Color32(200, 200, 200, 128)
				};
			}
		}
	}

	[Serializable]
	public struct Navigation
	{
		public enum Mode
		{
			None = 0,
			Horizontal = 1,
			Vertical = 2,
			Automatic = 3,
			Explicit = 4
		}

		[SerializeField]
		Mode m_Mode;
		Selectable m_SelectOnUp;
		Selectable m_SelectOnDown;
		Selectable m_SelectOnLeft;
		Selectable m_SelectOnRight;

		public Mode mode { get { return m_Mode; } set { m_Mode = value; } }
		public Selectable selectOnUp { get { return m_SelectOnUp; } set { m_SelectOnUp = value; } }
		public Selectable selectOnDown { get { return m_SelectOnDown; } set { m_SelectOnDown = value; } }
		public Selectable selectOnLeft { get { return m_SelectOnLeft; } set { m_SelectOnLeft = value; } }
		public Selectable selectOnRight { get { return m_SelectOnRight; } set { m_SelectOnRight = value; } }

		public static Navigation defaultNavigation { get { return new Navigation { m_Mode = Mode.Automatic }; } }
	}

	[RequireComponent(typeof(RectTransform))]
	public class Selectable : UIBehaviour,
		IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
	{
		[SerializeField]
		bool m_Interactable = true;
		[SerializeField]
		ColorBlock m_Colors = ColorBlock.defaultColorBlock;
		[SerializeField]
		Navigation m_Navigation = Navigation.defaultNavigation;
		// Not serialized data here (Graphic is abstract, so no placeholder can fill it): see targetGraphic.
		Graphic m_TargetGraphic;

		/// <summary>A selectable that stops being interactable loses the selection.</summary>
		public bool interactable
		{
			get { return m_Interactable; }
			set
			{
				if (m_Interactable == value)
					return;
				m_Interactable = value;
				EventSystem eventSystem = EventSystem.current;
				if (!value && eventSystem != null && eventSystem.currentSelectedGameObject == gameObject)
					eventSystem.SetSelectedGameObject(null);
			}
		}

		public ColorBlock colors
		{
			get { return m_Colors; }
			set { m_Colors = value; }
		}

		public Navigation navigation
		{
			get { return m_Navigation; }
			set { m_Navigation = value; }
		}

		/// <summary>The graphic the control tints; unless set, the object's own Graphic, as the editor sets a new control up.</summary>
		public Graphic targetGraphic
		{
			get
			{
				if (m_TargetGraphic == null)
					m_TargetGraphic = GetComponent<Graphic>();
				return m_TargetGraphic;
			}
			set { m_TargetGraphic = value; }
		}

		public Image image
		{
			get { return targetGraphic as Image; }
			set { m_TargetGraphic = value; }
		}

		public virtual bool IsInteractable() { return m_Interactable; }

		public virtual void Select()
		{
			EventSystem eventSystem = EventSystem.current;
			if (eventSystem == null || eventSystem.alreadySelecting)
				return;
			eventSystem.SetSelectedGameObject(gameObject);
		}

		/// <summary>A left press selects an interactable control that takes part in navigation.</summary>
		public virtual void OnPointerDown(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left)
				return;
			EventSystem eventSystem = EventSystem.current;
			if (IsInteractable() && m_Navigation.mode != Navigation.Mode.None && eventSystem != null)
				eventSystem.SetSelectedGameObject(gameObject, eventData);
		}

		// These only change how the control is drawn.
		public virtual void OnPointerUp(PointerEventData eventData) { }
		public virtual void OnPointerEnter(PointerEventData eventData) { }
		public virtual void OnPointerExit(PointerEventData eventData) { }
		public virtual void OnSelect(BaseEventData eventData) { }
		public virtual void OnDeselect(BaseEventData eventData) { }
	}
}
