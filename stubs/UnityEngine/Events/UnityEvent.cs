// Stand-in for UnityEngine.Events.UnityEventBase, UnityEvent and UnityEvent<T0>: runtime listeners,
// called in the order they were added; a UnityEvent's calls set in the Inspector (serialized, in a scene
// tree: {"m_PersistentCalls": [{"m_Target": "#path", "m_MethodName": "...", "m_ObjectArgument": "#path"}]})
// are called first.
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
		/// <summary>A call set in the Inspector: a public method of the target (a component, or the first component of a
		/// GameObject that has the method) with no argument or with the given object (a GameObject's component of the
		/// parameter's type).</summary>
		[Serializable]
		public class PersistentCall
		{
			public Object m_Target;
			public string m_MethodName;
			public Object m_ObjectArgument;

			public void Invoke()
			{
				List<Object> targets = new List<Object>();
				if (m_Target is GameObject)
					targets.AddRange(((GameObject)m_Target).GetComponents<Component>());
				else if (m_Target)
					targets.Add(m_Target);
				foreach (Object target in targets)
					foreach (MethodInfo method in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
					{
						ParameterInfo[] parameters = method.GetParameters();
						if (method.Name != m_MethodName || parameters.Length != (m_ObjectArgument ? 1 : 0))
							continue;
						object argument = m_ObjectArgument;
						if (parameters.Length == 1 && m_ObjectArgument is GameObject && typeof(Component).IsAssignableFrom(parameters[0].ParameterType))
							argument = ((GameObject)m_ObjectArgument).GetComponent(parameters[0].ParameterType);
						if (parameters.Length == 1 && !parameters[0].ParameterType.IsInstanceOfType(argument))
							continue;
						method.Invoke(target, parameters.Length == 1 ? new[] { argument } : null);
						return;
					}
				Debug.LogError("No method " + m_MethodName + " on " + (m_Target ? m_Target.name : "a missing target") + " for an Inspector-set call.");
			}
		}

		[SerializeField]
		List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

		public void AddListener(UnityAction call) { AddCall(call); }
		public void RemoveListener(UnityAction call) { RemoveCall(call); }

		public void Invoke()
		{
			foreach (PersistentCall call in m_PersistentCalls.ToArray())
				call.Invoke();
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
