// Stand-in for UnityEngine.UI.Dropdown: the option list, the chosen index (clamped to the options;
// a change sends onValueChanged) and the caption text showing the chosen option. A click opens the
// list as the child "Dropdown List" with a toggle "Item <i>: <text>" per option; a click on an item
// chooses it and closes the list, a click on the dropdown again closes it.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Dropdown : Selectable, IPointerClickHandler
	{
		[Serializable]
		public class OptionData
		{
			[SerializeField]
			string m_Text;

			public OptionData() { }
			public OptionData(string text) { m_Text = text; }

			public string text
			{
				get { return m_Text; }
				set { m_Text = value; }
			}
		}

		[Serializable]
		public class DropdownEvent : UnityEvent<int> { }

		[SerializeField]
		Text m_CaptionText;
		[SerializeField]
		List<OptionData> m_Options = new List<OptionData>();
		[SerializeField]
		int m_Value;
		[SerializeField]
		DropdownEvent m_OnValueChanged = new DropdownEvent();

		public Text captionText
		{
			get { return m_CaptionText; }
			set { m_CaptionText = value; RefreshShownValue(); }
		}

		public List<OptionData> options
		{
			get { return m_Options ?? (m_Options = new List<OptionData>()); }
			set { m_Options = value; RefreshShownValue(); }
		}

		public int value
		{
			get { return m_Value; }
			set
			{
				if (options.Count == 0)
					return;
				int v = Mathf.Clamp(value, 0, options.Count - 1);
				if (v == m_Value)
					return;
				m_Value = v;
				RefreshShownValue();
				m_OnValueChanged.Invoke(v);
			}
		}

		public DropdownEvent onValueChanged
		{
			get { return m_OnValueChanged; }
			set { m_OnValueChanged = value; }
		}

		public void AddOptions(List<string> options)
		{
			foreach (string option in options)
				this.options.Add(new OptionData(option));
			RefreshShownValue();
		}

		GameObject m_List;

		public void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || !IsInteractable())
				return;
			if (m_List != null)
			{
				Hide();
				return;
			}
			m_List = new GameObject("Dropdown List", typeof(RectTransform));
			m_List.transform.SetParent(transform, false);
			for (int i = 0; i < options.Count; i++)
			{
				int index = i;
				GameObject item = new GameObject("Item " + i + ": " + options[i].text, typeof(RectTransform));
				item.transform.SetParent(m_List.transform, false);
				Toggle toggle = item.AddComponent<Toggle>();
				toggle.isOn = i == m_Value;
				GameObject label = new GameObject("Item Label", typeof(RectTransform));
				label.transform.SetParent(item.transform, false);
				label.AddComponent<Text>().text = options[i].text;
				toggle.onValueChanged.AddListener(on => { Hide(); value = index; });
			}
		}

		public void Hide()
		{
			if (m_List != null)
				Destroy(m_List);
			m_List = null;
		}

		/// <summary>The caption shows the chosen option's text.</summary>
		public void RefreshShownValue()
		{
			if (m_CaptionText == null)
				return;
			List<OptionData> list = options;
			OptionData shown = list.Count > 0 ? list[Mathf.Clamp(m_Value, 0, list.Count - 1)] : null;
			m_CaptionText.text = shown != null ? shown.text ?? "" : "";
		}
	}
}
