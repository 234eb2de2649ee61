// Stand-in for UnityEngine.EventSystems.ExecuteEvents: sends a UI event to the components of an
// object that implement its handler interface.
//
// How the pointer reaches the game (PointerInput does exactly this; a host may also do it by hand):
// - hover: the pointer moves over object X. pointerExitHandler goes (Execute) to each object of the
//   previous hovered chain (the old object and its parents) that is not a parent of X, innermost first;
//   pointerEnterHandler goes to X and each parent of X that was not already hovered, innermost first.
//   EventSystem.pointerOverObject is then X, and EventSystem.IsPointerOverGameObject() is true.
// - click on X (after the hover on X): if the selectable (ISelectHandler) object above X is not the
//   current selection, the selection is cleared; then
//   press = ExecuteHierarchy(X, pointerDownHandler) (the first object from X upwards that takes it),
//   or, if none did, GetEventHandler<IPointerClickHandler>(X); then Execute(press, pointerUpHandler);
//   then, if GetEventHandler<IPointerClickHandler>(X) is that same press object,
//   Execute(press, pointerClickHandler). A left button down on a Selectable selects it (Select and
//   Deselect reach EventTrigger entries). The pointer stays over X.
// - drag from X to Y: hover X, press on X as above, then the drag object
//   D = GetEventHandler<IDragHandler>(X) gets beginDragHandler and dragHandler at each move (with the
//   hover following the pointer); on release over Y: pointerUpHandler to the press object, no click,
//   ExecuteHierarchy(Y, dropHandler), then endDragHandler to D.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public static class ExecuteEvents
	{
		public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

		public static EventFunction<IPointerEnterHandler> pointerEnterHandler { get; } = (h, d) => h.OnPointerEnter(ValidateEventData<PointerEventData>(d));
		public static EventFunction<IPointerExitHandler> pointerExitHandler { get; } = (h, d) => h.OnPointerExit(ValidateEventData<PointerEventData>(d));
		public static EventFunction<IPointerDownHandler> pointerDownHandler { get; } = (h, d) => h.OnPointerDown(ValidateEventData<PointerEventData>(d));
		public static EventFunction<IPointerUpHandler> pointerUpHandler { get; } = (h, d) => h.OnPointerUp(ValidateEventData<PointerEventData>(d));
		public static EventFunction<IPointerClickHandler> pointerClickHandler { get; } = (h, d) => h.OnPointerClick(ValidateEventData<PointerEventData>(d));
		public static EventFunction<IBeginDragHandler> beginDragHandler { get; } = (h, d) => h.OnBeginDrag(ValidateEventData<PointerEventData>(d));
		public static EventFunction<IDragHandler> dragHandler { get; } = (h, d) => h.OnDrag(ValidateEventData<PointerEventData>(d));
		public static EventFunction<IEndDragHandler> endDragHandler { get; } = (h, d) => h.OnEndDrag(ValidateEventData<PointerEventData>(d));
		public static EventFunction<IDropHandler> dropHandler { get; } = (h, d) => h.OnDrop(ValidateEventData<PointerEventData>(d));
		public static EventFunction<ISelectHandler> selectHandler { get; } = (h, d) => h.OnSelect(d);
		public static EventFunction<IDeselectHandler> deselectHandler { get; } = (h, d) => h.OnDeselect(d);

		public static T ValidateEventData<T>(BaseEventData data) where T : class
		{
			T typed = data as T;
			if (typed == null)
				throw new ArgumentException(string.Format("Invalid type: {0} passed to event expecting {1}", data == null ? "null" : data.GetType().Name, typeof(T).Name));
			return typed;
		}

		/// <summary>The components of an active object that implement T and would receive it (behaviours only while enabled).</summary>
		static List<T> Handlers<T>(GameObject target) where T : IEventSystemHandler
		{
			List<T> found = new List<T>();
			if (target == null || !target.activeInHierarchy)
				return found;
			foreach (T handler in target.GetComponents<T>())
			{
				Behaviour behaviour = handler as Behaviour;
				if (behaviour == null || behaviour.isActiveAndEnabled)
					found.Add(handler);
			}
			return found;
		}

		/// <summary>Calls the handler on every component of target implementing T; true if there was one.</summary>
		public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
		{
			List<T> handlers = Handlers<T>(target);
			foreach (T handler in handlers)
			{
				Object component = handler as Object;
				if (component != null && !component)
					continue;
				try
				{
					functor(handler, eventData);
				}
				catch (Exception e)
				{
					// A throwing handler is logged and the others still run, as in Unity.
					Debug.LogException(e);
				}
			}
			return handlers.Count > 0;
		}

		/// <summary>Executes on the first object from root upwards that has a T handler; returns that object or null.</summary>
		public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
		{
			GameObject handler = GetEventHandler<T>(root);
			if (handler == null)
				return null;
			Execute(handler, eventData, callbackFunction);
			return handler;
		}

		public static bool CanHandleEvent<T>(GameObject go) where T : IEventSystemHandler
		{
			return Handlers<T>(go).Count > 0;
		}

		/// <summary>The first object from root upwards that can handle T.</summary>
		public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
		{
			if (root == null)
				return null;
			for (Transform t = root.transform; t != null; t = t.parent)
				if (CanHandleEvent<T>(t.gameObject))
					return t.gameObject;
			return null;
		}
	}
}
