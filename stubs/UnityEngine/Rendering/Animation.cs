// Stand-in for UnityEngine.Animator and WindZone. Nothing is animated or blown: the Animator keeps the
// parameters the code sets and gives them back; the WindZone keeps its radius and strength.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
		Animator m_BoolsOwner;

		/// <summary>A copy made by Instantiate starts from the values it was copied with, then keeps its own.</summary>
		public void SetBool(string name, bool value)
		{
			if (!ReferenceEquals(m_BoolsOwner, this))
			{
				m_Bools = new Dictionary<string, bool>(m_Bools);
				m_BoolsOwner = this;
			}
			m_Bools[name] = value;
		}

		/// <summary>False for a parameter never set.</summary>
		public bool GetBool(string name)
		{
			bool value;
			return m_Bools.TryGetValue(name, out value) && value;
		}
	}

	public class WindZone : Component
	{
		public float radius { get; set; } = 20f;
		public float windMain { get; set; } = 1f;
	}
}
