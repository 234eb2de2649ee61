// Part of the engine stand-in, with no Unity counterpart: the pointer side of Unity's input module,
// driven by the host (the Player) with named objects instead of raycasts. It sends the events the way
// the comment at the top of ExecuteEvents.cs describes. The host sets Input's mouse position to the
// same point first, since some handlers (DragHandler.OnDrag) read Input.mousePosition.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public static class PointerInput
	{
		const float k_MultiClickTime = 0.3f;

		static List<GameObject> s_Hovered = new List<GameObject>();
		static PointerEventData s_Data;
		static bool s_Pressed;
		static GameObject s_LastPress;
		static PointerEventData.InputButton s_LastButton;
		static float s_LastPressTime;

		static PointerEventData data { get { return s_Data ?? (s_Data = new PointerEventData(EventSystem.current)); } }

		/// <summary>The pointer moves to position, over the object over (null: over nothing). Sends exit and
		/// enter where the hovered chain changes; while a button is held it drags (BeginDrag the first time).</summary>
		public static void Move(GameObject over, Vector2 position)
		{
			PointerEventData d = data;
			d.delta = position - d.position;
			d.position = position;
			SetHovered(over, d);
			if (s_Pressed && d.pointerDrag != null)
			{
				if (!d.dragging)
				{
					d.dragging = true;
					ExecuteEvents.Execute(d.pointerDrag, d, ExecuteEvents.beginDragHandler);
				}
				ExecuteEvents.Execute(d.pointerDrag, d, ExecuteEvents.dragHandler);
			}
		}

		static void SetHovered(GameObject over, PointerEventData d)
		{
			List<GameObject> chain = new List<GameObject>();
			if (over != null)
				for (Transform t = over.transform; t != null; t = t.parent)
					chain.Add(t.gameObject);
			List<GameObject> old = s_Hovered;
			s_Hovered = chain;
			EventSystem.pointerOverObject = over;
			foreach (GameObject go in old)
				if (!chain.Exists(g => ReferenceEquals(g, go)))
					ExecuteEvents.Execute(go, d, ExecuteEvents.pointerExitHandler);
			d.pointerEnter = over;
			foreach (GameObject go in chain)
				if (!old.Exists(g => ReferenceEquals(g, go)))
					ExecuteEvents.Execute(go, d, ExecuteEvents.pointerEnterHandler);
		}

		/// <summary>A button goes down over the hovered object. True if some object took the press or can be dragged.</summary>
		public static bool Down(PointerEventData.InputButton button)
		{
			PointerEventData d = data;
			GameObject over = EventSystem.pointerOverObject;
			d.button = button;
			d.pressPosition = d.position;
			d.delta = Vector2.zero;
			d.dragging = false;
			EventSystem eventSystem = EventSystem.current;
			if (eventSystem != null && ExecuteEvents.GetEventHandler<ISelectHandler>(over) != eventSystem.currentSelectedGameObject)
				eventSystem.SetSelectedGameObject(null, d);
			GameObject press = ExecuteEvents.ExecuteHierarchy(over, d, ExecuteEvents.pointerDownHandler);
			if (press == null)
				press = ExecuteEvents.GetEventHandler<IPointerClickHandler>(over);
			if (press != null && press == s_LastPress && button == s_LastButton && Time.time - s_LastPressTime < k_MultiClickTime)
				d.clickCount++;
			else
				d.clickCount = 1;
			s_LastPress = press;
			s_LastButton = button;
			s_LastPressTime = Time.time;
			d.pointerPress = press;
			d.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(over);
			s_Pressed = true;
			return press != null || d.pointerDrag != null;
		}

		/// <summary>The button comes up over the hovered object: Up to the pressed object, then Click if it is
		/// still the click target and nothing was dragged, or Drop and EndDrag after a drag. True if a click or
		/// a drop was delivered.</summary>
		public static bool Up()
		{
			if (!s_Pressed)
				return false;
			s_Pressed = false;
			PointerEventData d = data;
			GameObject over = EventSystem.pointerOverObject;
			bool delivered = false;
			ExecuteEvents.Execute(d.pointerPress, d, ExecuteEvents.pointerUpHandler);
			if (!d.dragging && d.pointerPress != null && d.pointerPress == ExecuteEvents.GetEventHandler<IPointerClickHandler>(over))
				delivered = ExecuteEvents.Execute(d.pointerPress, d, ExecuteEvents.pointerClickHandler);
			if (d.dragging)
			{
				delivered = ExecuteEvents.ExecuteHierarchy(over, d, ExecuteEvents.dropHandler) != null;
				ExecuteEvents.Execute(d.pointerDrag, d, ExecuteEvents.endDragHandler);
			}
			d.pointerPress = null;
			d.pointerDrag = null;
			d.dragging = false;
			return delivered;
		}

		/// <summary>Hover, press and release on target. True if the click reached a handler.</summary>
		public static bool Click(GameObject target, PointerEventData.InputButton button, Vector2 position)
		{
			Move(target, position);
			Down(button);
			return Up();
		}

		/// <summary>Press on source at from, drag through the midpoint and release over target at to (the drop
		/// target; null drops on nothing). False if source has nothing to drag or the drop reached no handler.</summary>
		public static bool Drag(GameObject source, GameObject target, Vector2 from, Vector2 to)
		{
			Move(source, from);
			Down(PointerEventData.InputButton.Left);
			bool draggable = data.pointerDrag != null;
			Move(source, (from + to) * 0.5f);
			Move(target, to);
			return Up() && draggable;
		}
	}
}
