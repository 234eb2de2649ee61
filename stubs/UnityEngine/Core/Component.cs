// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: components reach their
// GameObject and its other components; a Behaviour's enabled flag sends OnEnable/OnDisable; a
// MonoBehaviour starts and stops coroutines (run by Engine, see Coroutines.cs).
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }

		public override string name
		{
			get { return m_GameObject.name; }
			set { m_GameObject.name = value; }
		}

		public string tag
		{
			get { return m_GameObject.tag; }
			set { m_GameObject.tag = value; }
		}

		public bool CompareTag(string tag) { return m_GameObject.CompareTag(tag); }

		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;
		internal bool m_Awoken;
		internal bool m_AwakePending;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
					return;
				m_Enabled = value;
				if (!gameObject.activeInHierarchy)
					return;
				if (value)
					Activate();
				else if (m_Awoken)
					Engine.SendMessage(this, "OnDisable");
			}
		}

		public bool isActiveAndEnabled { get { return m_Enabled && gameObject.activeInHierarchy; } }

		/// <summary>Awake the first time the object is active, then OnEnable while enabled; nothing while its
		/// scene, prefab or copy is still being made (Engine's deferred awakening).</summary>
		internal void Activate()
		{
			if (m_AwakePending)
				return;
			if (!m_Awoken)
			{
				m_Awoken = true;
				MonoBehaviour script = this as MonoBehaviour;
				if (script != null)
					Engine.Awoken(script);
				Engine.SendMessage(this, "Awake");
			}
			if (m_Enabled && !m_Destroyed && gameObject.activeInHierarchy)
				Engine.SendMessage(this, "OnEnable");
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Started;

		public static void print(object message) { Debug.Log(message); }

		/// <summary>Runs the routine at once to its first yield; the frame loop resumes it. Null on an inactive object, as in Unity.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null)
				throw new ArgumentNullException("routine");
			if (m_Destroyed || !gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return Engine.StartCoroutine(this, routine);
		}

		public void StopCoroutine(Coroutine routine) { Engine.StopCoroutine(this, routine); }

		/// <summary>Stops the coroutine started with that very enumerator; a new one from the same method matches nothing.</summary>
		public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutine(this, routine); }

		/// <summary>In Unity this stops only coroutines started by method name, which the code never does (there is
		/// no StartCoroutine(string) here), so it stops nothing.</summary>
		public void StopCoroutine(string methodName) { }

		public void StopAllCoroutines() { Engine.StopCoroutines(this); }
	}
}
