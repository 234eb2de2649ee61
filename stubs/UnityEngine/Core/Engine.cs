// Part of the Unity engine stand-in, with no Unity counterpart: the registry of live objects, the
// destroy queue and the script messages (Awake, OnEnable, ...) that the engine sends by name.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> gameObjects = new List<GameObject>();
		internal static readonly List<ScriptableObject> scriptableObjects = new List<ScriptableObject>();

		struct PendingDestroy
		{
			public Object target;
			public float time;
		}

		static readonly List<PendingDestroy> s_PendingDestroys = new List<PendingDestroy>();
		static readonly Dictionary<string, MethodInfo> s_Messages = new Dictionary<string, MethodInfo>();

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			s_PendingDestroys.Add(new PendingDestroy { target = obj, time = Time.time + delay });
		}

		/// <summary>Destroys what Destroy queued and whose time has come; runs at the end of each frame.</summary>
		public static void ProcessDestroys()
		{
			List<PendingDestroy> due = s_PendingDestroys.FindAll(p => p.time <= Time.time);
			s_PendingDestroys.RemoveAll(p => p.time <= Time.time);
			foreach (PendingDestroy p in due)
				if (p.target)
					DestroyNow(p.target);
		}

		internal static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			Component component = obj as Component;
			if (go != null)
				go.DestroyTree();
			else if (component != null)
				component.gameObject.RemoveComponent(component);
			else
			{
				ScriptableObject so = obj as ScriptableObject;
				if (so != null)
				{
					SendMessage(so, "OnDisable");
					SendMessage(so, "OnDestroy");
					scriptableObjects.Remove(so);
				}
				obj.m_Destroyed = true;
			}
		}

		/// <summary>Live objects assignable to type: components of active GameObjects, GameObjects, ScriptableObjects.</summary>
		internal static IEnumerable<Object> FindObjects(Type type)
		{
			if (typeof(ScriptableObject).IsAssignableFrom(type))
			{
				foreach (ScriptableObject so in scriptableObjects.ToArray())
					if (so && type.IsInstanceOfType(so))
						yield return so;
				yield break;
			}
			foreach (GameObject go in gameObjects.ToArray())
			{
				if (!go || !go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(go))
				{
					yield return go;
					continue;
				}
				foreach (Component c in go.components.ToArray())
					if (c && type.IsInstanceOfType(c))
						yield return c;
			}
		}

		/// <summary>Calls the parameterless instance method of that name, of any visibility, if the script has one.</summary>
		public static bool SendMessage(object target, string message)
		{
			MethodInfo method = FindMessage(target.GetType(), message);
			if (method == null)
				return false;
			try
			{
				method.Invoke(target, null);
			}
			catch (TargetInvocationException e)
			{
				// Unity logs an exception thrown by a script message and goes on with the others.
				Debug.LogException(e.InnerException ?? e);
			}
			return true;
		}

		internal static MethodInfo FindMessage(Type type, string message)
		{
			string key = type.AssemblyQualifiedName + ":" + message;
			MethodInfo method;
			if (s_Messages.TryGetValue(key, out method))
				return method;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType)
			{
				method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (method != null)
					break;
			}
			s_Messages[key] = method;
			return method;
		}
	}
}
