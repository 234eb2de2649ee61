// Stand-in for UnityEngine.Events.UnityEventBase, UnityEvent and UnityEvent<T0>: runtime listeners,
// called in the order they were added, after the persistent ones (the Inspector's: a target object and
// the name of one of its methods without parameters, in "m_PersistentCalls": {"m_Calls": [...]}).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
	[Serializable]
	public abstract class UnityEventBase
	{
		// Runtime listeners are not serialized data: a copy of the component starts without them.
		[NonSerialized]
		List<Delegate> m_Calls;

		List<Delegate> calls { get { return m_Calls ?? (m_Calls = new List<Delegate>()); } }

		[Serializable]
		class PersistentCall
		{
			[SerializeField]
			Object m_Target = null;
			[SerializeField]
			string m_MethodName = null;

			public void Invoke()
			{
				if (m_Target == null || string.IsNullOrEmpty(m_MethodName))
					return;
				// A GameObject target (how an object tree names one) stands for its component that has the method.
				GameObject go = m_Target as GameObject;
				foreach (Object target in go != null ? (Object[])go.GetComponents<Component>() : new[] { m_Target })
				{
					MethodInfo method = target.GetType().GetMethod(m_MethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
					if (method != null)
					{
						method.Invoke(target, null);
						return;
					}
				}
			}
		}

		[Serializable]
		class PersistentCallGroup
		{
			[SerializeField]
			List<PersistentCall> m_Calls = new List<PersistentCall>();

			public void Invoke()
			{
				foreach (PersistentCall call in m_Calls.ToArray())
					call.Invoke();
			}
		}

		[SerializeField]
		PersistentCallGroup m_PersistentCalls = new PersistentCallGroup();

		/// <summary>Calls the persistent listeners, as Invoke does before the runtime ones.</summary>
		protected void InvokePersistent() { m_PersistentCalls.Invoke(); }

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
			InvokePersistent();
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
			InvokePersistent();
			foreach (Delegate call in CurrentCalls())
				((UnityAction<T0>)call)(arg0);
		}
	}
}
