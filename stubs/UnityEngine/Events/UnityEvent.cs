// Stand-in for UnityEngine.Events.UnityEventBase, UnityEvent and UnityEvent<T0>: runtime listeners,
// called in the order they were added.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	[Serializable]
	public abstract class UnityEventBase
	{
		// Runtime listeners are not serialized data: a copy of the component starts without them.
		[NonSerialized]
		List<Delegate> m_Calls;

		List<Delegate> calls { get { return m_Calls ?? (m_Calls = new List<Delegate>()); } }

		protected void AddCall(Delegate call)
		{
			if (call != null)
				calls.Add(call);
		}

		protected void RemoveCall(Delegate call)
		{
			calls.RemoveAll(c => c.Equals(call));
		}

		/// <summary>The listeners as they are when Invoke starts; one added or removed meanwhile counts from the next Invoke.</summary>
		protected Delegate[] CurrentCalls() { return calls.ToArray(); }

		public void RemoveAllListeners() { calls.Clear(); }
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { AddCall(call); }
		public void RemoveListener(UnityAction call) { RemoveCall(call); }

		public void Invoke()
		{
			foreach (Delegate call in CurrentCalls())
				((UnityAction)call)();
		}
	}

	[Serializable]
	public abstract class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { AddCall(call); }
		public void RemoveListener(UnityAction<T0> call) { RemoveCall(call); }

		public void Invoke(T0 arg0)
		{
			foreach (Delegate call in CurrentCalls())
				((UnityAction<T0>)call)(arg0);
		}
	}
}
