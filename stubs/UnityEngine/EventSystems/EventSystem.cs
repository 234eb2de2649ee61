// Stand-in for UnityEngine.EventSystems.EventSystem: the current selection (with Select/Deselect
// sent to the objects) and, for the host, which object the pointer is over.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public class EventSystem : UIBehaviour
	{
		static readonly List<EventSystem> s_Enabled = new List<EventSystem>();
		static GameObject s_PointerOver;

		// Not serialized data here: a blank placeholder would become a selection target.
		GameObject m_FirstSelected;
		GameObject m_CurrentSelected;
		bool m_SelectionGuard;

		/// <summary>The first enabled EventSystem.</summary>
		public static EventSystem current { get { return s_Enabled.Count > 0 ? s_Enabled[0] : null; } }

		public GameObject firstSelectedGameObject
		{
			get { return m_FirstSelected; }
			set { m_FirstSelected = value; }
		}

		public GameObject currentSelectedGameObject { get { return m_CurrentSelected; } }

		public bool alreadySelecting { get { return m_SelectionGuard; } }

		protected override void OnEnable()
		{
			base.OnEnable();
			s_Enabled.Add(this);
		}

		protected override void OnDisable()
		{
			s_Enabled.Remove(this);
			base.OnDisable();
		}

		public void SetSelectedGameObject(GameObject selected) { SetSelectedGameObject(selected, new BaseEventData(this)); }

		/// <summary>Deselect goes to the old selection, then Select to the new one.</summary>
		internal void SetSelectedGameObject(GameObject selected, BaseEventData data)
		{
			if (m_SelectionGuard)
			{
				Debug.LogError("Attempting to select " + selected + " while already selecting an object.");
				return;
			}
			m_SelectionGuard = true;
			try
			{
				if (selected == m_CurrentSelected)
					return;
				ExecuteEvents.Execute(m_CurrentSelected, data, ExecuteEvents.deselectHandler);
				m_CurrentSelected = selected;
				ExecuteEvents.Execute(m_CurrentSelected, data, ExecuteEvents.selectHandler);
			}
			finally
			{
				m_SelectionGuard = false;
			}
		}

		/// <summary>Stand-in only: the innermost object the pointer is over (PointerInput keeps it), null once it is gone or inactive.</summary>
		public static GameObject pointerOverObject
		{
			get { return s_PointerOver != null && s_PointerOver.activeInHierarchy ? s_PointerOver : null; }
			internal set { s_PointerOver = value; }
		}

		/// <summary>True while the pointer is over an object that the host hovered (see PointerInput).</summary>
		public bool IsPointerOverGameObject() { return pointerOverObject != null; }
	}
}
