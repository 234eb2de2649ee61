// Stand-in for UnityEngine.EventSystems.BaseEventData and PointerEventData: what a UI event handler
// is told about the event. PointerInput fills them in.
namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public enum InputButton
		{
			Left = 0,
			Right = 1,
			Middle = 2
		}

		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

		public InputButton button { get; set; }
		/// <summary>Screen position of the pointer, in pixels from the bottom left.</summary>
		public Vector2 position { get; set; }
		/// <summary>How far the pointer moved since the last event.</summary>
		public Vector2 delta { get; set; }
		public Vector2 pressPosition { get; set; }
		/// <summary>The object the pointer is over (the innermost one that got pointer-enter).</summary>
		public GameObject pointerEnter { get; set; }
		/// <summary>The object that took the pointer-down (or would take the click).</summary>
		public GameObject pointerPress { get; set; }
		/// <summary>The object being dragged.</summary>
		public GameObject pointerDrag { get; set; }
		public bool dragging { get; set; }
		/// <summary>1 for a single click, 2 for a second click on the same object soon after, and so on.</summary>
		public int clickCount { get; set; }
	}
}
