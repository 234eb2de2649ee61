// Stand-in for UnityEngine.Events.UnityEventBase, UnityEvent and UnityEvent<T0>: the calls set in the
// editor (serialized with the event: a method of a target object, given the event's argument if it
// takes one), then the runtime listeners in the order they were added.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
	/// <summary>A call set in the editor: the public method methodName of target.</summary>
	[Serializable]
	public class PersistentCall
	{
		public Object target;
		public string methodName;
	}

	[Serializable]
	public abstract class UnityEventBase
	{
		[SerializeField]
		List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

		/// <summary>Runs the editor-set calls whose target is alive; args is the event's argument, if any.</summary>
		protected void InvokePersistent(params object[] args)
		{
			foreach (PersistentCall call in m_PersistentCalls.ToArray())
			{
				if (call.target == null || string.IsNullOrEmpty(call.methodName))
					continue;
				// A target given as a GameObject means the first of its components that has the method.
				List<Object> candidates = new List<Object> { call.target };
				GameObject go = call.target as GameObject;
				if (go != null)
					candidates.AddRange(go.GetComponents<Component>());
				bool called = false;
				foreach (Object target in candidates)
				{
					MethodInfo method = target.GetType().GetMethod(call.methodName, BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null);
					object[] arguments = null;
					if (method == null && args.Length == 1 && args[0] != null)
					{
						method = target.GetType().GetMethod(call.methodName, BindingFlags.Instance | BindingFlags.Public, null, new[] { args[0].GetType() }, null);
						arguments = args;
					}
					if (method == null)
						continue;
					method.Invoke(target, arguments);
					called = true;
					break;
				}
				if (!called)
					Debug.LogError("UnityEvent: " + call.target.name + " has no public method " + call.methodName + ".");
			}
		}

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
			InvokePersistent(arg0);
			foreach (Delegate call in CurrentCalls())
				((UnityAction<T0>)call)(arg0);
		}
	}
}
