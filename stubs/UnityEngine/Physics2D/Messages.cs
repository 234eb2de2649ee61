// Part of the Physics2D stand-in, with no Unity counterpart: sends a physics or mouse message to every
// script on an object, as Unity does (disabled scripts included), with its argument when the script's
// method takes one.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class ScriptMessages
	{
		static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();

		/// <summary>
		/// Calls the method of that name taking the argument's type on each MonoBehaviour of the object,
		/// or its parameterless form; an exception is logged and the other scripts still get the message.
		/// </summary>
		public static void Send(GameObject target, string message, object argument)
		{
			if (!target)
				return;
			foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
			{
				if (!script)
					continue;
				MethodInfo method = argument == null ? null : Find(script.GetType(), message, argument.GetType());
				if (method == null)
				{
					Engine.SendMessage(script, message);
					continue;
				}
				try
				{
					method.Invoke(script, new[] { argument });
				}
				catch (TargetInvocationException e)
				{
					Debug.LogException(e.InnerException ?? e);
				}
			}
		}

		static MethodInfo Find(Type type, string message, Type argumentType)
		{
			string key = type.AssemblyQualifiedName + ":" + message + ":" + argumentType.FullName;
			MethodInfo found;
			if (s_Methods.TryGetValue(key, out found))
				return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					ParameterInfo[] ps = m.GetParameters();
					if (m.Name == message && ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(argumentType))
					{
						found = m;
						break;
					}
				}
			}
			s_Methods[key] = found;
			return found;
		}
	}
}
