// Stand-in for UnityEngine.UI.Slider, Scrollbar and ScrollRect: the values the code sets and reads
// (a slider's clamped to its range, a scrollbar's to 0..1); a changed slider value sends
// onValueChanged. A press or a drag on a slider sets the value where the pointer is along its
// rectangle, left to right (a click on its middle gives the middle of the range). Nothing scrolls.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Slider : Selectable, IDragHandler
	{
		[Serializable]
		public class SliderEvent : UnityEvent<float> { }

		[SerializeField]
		float m_MinValue;
		[SerializeField]
		float m_MaxValue = 1f;
		[SerializeField]
		bool m_WholeNumbers;
		[SerializeField]
		float m_Value;
		[SerializeField]
		SliderEvent m_OnValueChanged = new SliderEvent();

		public float minValue
		{
			get { return m_MinValue; }
			set { m_MinValue = value; Set(m_Value); }
		}

		public float maxValue
		{
			get { return m_MaxValue; }
			set { m_MaxValue = value; Set(m_Value); }
		}

		public bool wholeNumbers
		{
			get { return m_WholeNumbers; }
			set { m_WholeNumbers = value; Set(m_Value); }
		}

		public float value
		{
			get { return m_Value; }
			set { Set(value); }
		}

		public SliderEvent onValueChanged
		{
			get { return m_OnValueChanged; }
			set { m_OnValueChanged = value; }
		}

		public override void OnPointerDown(PointerEventData eventData)
		{
			base.OnPointerDown(eventData);
			SetFromPointer(eventData);
		}

		public void OnDrag(PointerEventData eventData) { SetFromPointer(eventData); }

		void SetFromPointer(PointerEventData eventData)
		{
			RectTransform area = transform as RectTransform;
			if (eventData.button != PointerEventData.InputButton.Left || area == null || !IsActive() || !IsInteractable() || area.rect.width <= 0f)
				return;
			float local = eventData.position.x - transform.position.x;
			Set(Mathf.Lerp(m_MinValue, m_MaxValue, Mathf.Clamp01((local - area.rect.xMin) / area.rect.width)));
		}

		void Set(float input)
		{
			float v = Mathf.Clamp(input, m_MinValue, m_MaxValue);
			if (m_WholeNumbers)
				v = (float)Math.Round(v);
			if (v == m_Value)
				return;
			m_Value = v;
			m_OnValueChanged.Invoke(v);
		}
	}

	public class Scrollbar : Selectable
	{
		[SerializeField]
		float m_Value;

		/// <summary>The scroll position, 0 to 1 (1 is the top of a vertical bar).</summary>
		public float value
		{
			get { return m_Value; }
			set { m_Value = Mathf.Clamp01(value); }
		}
	}

	[RequireComponent(typeof(RectTransform))]
	public class ScrollRect : UIBehaviour
	{
		[SerializeField]
		bool m_Horizontal = true;
		[SerializeField]
		bool m_Vertical = true;
		[SerializeField]
		Scrollbar m_VerticalScrollbar;

		public bool horizontal
		{
			get { return m_Horizontal; }
			set { m_Horizontal = value; }
		}

		public bool vertical
		{
			get { return m_Vertical; }
			set { m_Vertical = value; }
		}

		public Scrollbar verticalScrollbar
		{
			get { return m_VerticalScrollbar; }
			set { m_VerticalScrollbar = value; }
		}
	}
}
