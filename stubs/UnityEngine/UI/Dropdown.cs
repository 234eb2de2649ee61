// Stand-in for UnityEngine.UI.Dropdown: the option list, the chosen index (clamped to the options;
// a change sends onValueChanged) and the caption text showing the chosen option. The list does not
// open on screen: choosing an option is setting value.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Dropdown : Selectable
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
