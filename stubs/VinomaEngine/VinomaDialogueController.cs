// Stand-in for VinomaEngine.VinomaDialogueController: holds the line shown (written to the speaker and
// dialogue texts the scene wires to it) and the choices shown (a text per choice under this object),
// and tells the scene controller when the player has moved on: by a click once canUpdate allows it
// (the typewriter clears it while typing), in auto mode once the line has stood autoDelay seconds, or
// at once while skipping, which runs on until the next choices or the end of the scene.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace VinomaEngine
{
	public class VinomaDialogueController : MonoBehaviour
	{
		public Text nameText;
		public Text dialogueText;
		public float autoDelay = 2f;

		bool m_LineShown;
		bool m_Auto;
		bool m_Skip;
		float m_ReadySince;
		Action<int> m_OnChoice;
		readonly List<GameObject> m_Choices = new List<GameObject>();

		public bool canUpdate { get; set; } = true;

		/// <summary>A line or choices are up and the player has not moved on yet.</summary>
		internal bool IsWaiting { get { return m_LineShown || m_OnChoice != null; } }

		public void SetDialogueAuto(bool auto)
		{
			m_Auto = auto;
			m_ReadySince = Time.time;
		}

		public void SkipTillNextButtons()
		{
			m_Skip = true;
		}

		internal void Say(string speaker, string line)
		{
			if (nameText)
				nameText.text = speaker ?? "";
			if (dialogueText)
				dialogueText.text = line ?? "";
			m_LineShown = true;
			m_ReadySince = Time.time;
		}

		internal void ShowChoices(string[] labels, Action<int> onChoice)
		{
			m_Skip = false;
			ClearChoices();
			for (int i = 0; i < labels.Length; i++)
			{
				GameObject choice = new GameObject("Choice " + (i + 1), typeof(Text));
				choice.transform.SetParent(transform, false);
				choice.GetComponent<Text>().text = (i + 1) + ". " + labels[i];
				m_Choices.Add(choice);
			}
			m_OnChoice = onChoice;
		}

		internal void Choose(int index)
		{
			if (m_OnChoice == null || index < 0 || index >= m_Choices.Count)
				return;
			Action<int> onChoice = m_OnChoice;
			m_OnChoice = null;
			ClearChoices();
			onChoice(index);
		}

		/// <summary>A click: the line is done with, unless the text is still typing.</summary>
		internal void Advance()
		{
			if (m_LineShown && canUpdate)
				m_LineShown = false;
		}

		/// <summary>The scene ended or another started: nothing is shown any more.</summary>
		internal void Clear()
		{
			Say("", "");
			m_LineShown = false;
			m_Skip = false;
			m_OnChoice = null;
			ClearChoices();
		}

		void ClearChoices()
		{
			foreach (GameObject choice in m_Choices)
				Destroy(choice);
			m_Choices.Clear();
		}

		void Update()
		{
			if (!m_LineShown)
				return;
			if (m_Skip)
			{
				m_LineShown = false;
				return;
			}
			// The auto delay counts from when the line is fully out.
			if (!canUpdate)
				m_ReadySince = Time.time;
			else if (m_Auto && Time.time - m_ReadySince >= autoDelay)
				m_LineShown = false;
		}
	}
}
