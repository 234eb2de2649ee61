// Stand-in for UnityEngine.ScriptableObject: a data object with no GameObject; creating one sends Awake and OnEnable.
using System;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)CreateInstance(typeof(T));
		}

		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject so = CreateBare(type);
			so.Enable();
			return so;
		}

		/// <summary>An instance that has had no message yet (a loaded asset or a copy gets its data first).</summary>
		internal static ScriptableObject CreateBare(Type type)
		{
			return (ScriptableObject)Activator.CreateInstance(type, true);
		}

		internal void Enable()
		{
			Engine.scriptableObjects.Add(this);
			Engine.SendMessage(this, "Awake");
			Engine.SendMessage(this, "OnEnable");
		}
	}
}
