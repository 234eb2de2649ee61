// Stand-in for UnityEngine.GameObject: a named object holding components, with Unity's activation
// rules (Awake once the object is first active, OnEnable/OnDisable as it turns on and off, coroutines
// stopped when it turns off), [RequireComponent] honoured by AddComponent, and the scene it is in.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal int m_Scene;
		bool m_ActiveSelf = true;
		bool m_WasActive;
		Transform m_Transform;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, typeof(Transform)) { }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			m_Scene = Engine.CreationScene;
			Engine.gameObjects.Add(this);
			m_WasActive = true;
			m_Transform = (Transform)AddComponent(typeof(Transform));
			foreach (Type t in components)
				if (t != typeof(Transform))
					AddComponent(t);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is accepted as a tag here; Unity throws for a tag not defined in the project.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }

		public bool CompareTag(string tag) { return this.tag == tag; }

		/// <summary>The scene of its root object (invalid for a prefab template).</summary>
		public Scene scene { get { return new Scene(m_Transform.root.gameObject.m_Scene); } }

		internal bool IsTemplate { get { return m_Transform.root.gameObject.m_Scene == SceneManager.TemplateHandle; } }

		public bool activeSelf { get { return m_ActiveSelf; } }

		[Obsolete("GameObject.active is obsolete. Use GameObject.SetActive(), GameObject.activeSelf or GameObject.activeInHierarchy.")]
		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (m_Destroyed || !m_ActiveSelf)
					return false;
				Transform parent = m_Transform.parent;
				return parent == null || parent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value)
				return;
			m_ActiveSelf = value;
			RefreshActive();
		}

		/// <summary>Sends Awake/OnEnable or OnDisable to this object and its children where their state changed.</summary>
		internal void RefreshActive()
		{
			bool now = activeInHierarchy;
			if (now != m_WasActive)
			{
				m_WasActive = now;
				foreach (Component c in components.ToArray())
				{
					Behaviour b = c as Behaviour;
					if (b == null)
						continue;
					if (now)
						b.Activate();
					else
					{
						if (b.m_Awoken && b.enabled)
							Engine.SendMessage(b, "OnDisable");
						if (b is MonoBehaviour)
							Engine.StopCoroutines((MonoBehaviour)b);
					}
				}
			}
			foreach (Transform child in m_Transform.children.ToArray())
				child.gameObject.RefreshActive();
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			if (m_Transform != null && typeof(Transform).IsAssignableFrom(componentType))
				return ReplaceTransform(componentType);
			foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type required in new[] { require.m_Type0, require.m_Type1, require.m_Type2 })
					if (required != null && !required.IsAbstract && GetComponent(required) == null)
						AddComponent(required);
			Component component = (Component)Activator.CreateInstance(componentType, true);
			component.m_GameObject = this;
			components.Add(component);
			Engine.ComponentCreated(component);
			Behaviour behaviour = component as Behaviour;
			if (behaviour != null && activeInHierarchy)
				behaviour.Activate();
			return component;
		}

		/// <summary>A RectTransform takes the place of the plain Transform, keeping its place in the tree.</summary>
		Component ReplaceTransform(Type transformType)
		{
			if (transformType.IsInstanceOfType(m_Transform))
				return m_Transform;
			Transform replacement = (Transform)Activator.CreateInstance(transformType, true);
			replacement.m_GameObject = this;
			replacement.TakePlaceOf(m_Transform);
			components[components.IndexOf(m_Transform)] = replacement;
			m_Transform.m_Destroyed = true;
			m_Transform = replacement;
			return replacement;
		}

		internal void RemoveComponent(Component component)
		{
			Behaviour b = component as Behaviour;
			if (b != null && b.m_Awoken)
			{
				if (b.enabled && activeInHierarchy)
					Engine.SendMessage(b, "OnDisable");
				Engine.SendMessage(b, "OnDestroy");
			}
			if (component is MonoBehaviour)
				Engine.StopCoroutines((MonoBehaviour)component);
			components.Remove(component);
			component.m_Destroyed = true;
		}

		internal void DestroyTree()
		{
			foreach (Transform child in m_Transform.children.ToArray())
				child.gameObject.DestroyTree();
			bool active = activeInHierarchy;
			foreach (Component c in components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b != null && b.m_Awoken)
				{
					if (active && b.enabled)
						Engine.SendMessage(b, "OnDisable");
					Engine.SendMessage(b, "OnDestroy");
				}
				if (c is MonoBehaviour)
					Engine.StopCoroutines((MonoBehaviour)c);
				c.m_Destroyed = true;
			}
			m_Transform.SetParent(null, false);
			Engine.gameObjects.Remove(this);
			m_Destroyed = true;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (!c.m_Destroyed && type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
				if (!c.m_Destroyed && c is T)
					found.Add((T)(object)c);
			return found.ToArray();
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		/// <summary>This object and its descendants, depth first; inactive ones only when asked.</summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			CollectInChildren(found, includeInactive);
			return found.ToArray();
		}

		void CollectInChildren<T>(List<T> found, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy)
				return;
			found.AddRange(GetComponents<T>());
			foreach (Transform child in m_Transform.children)
				child.gameObject.CollectInChildren(found, includeInactive);
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = m_Transform; t != null; t = t.parent)
			{
				if (!t.gameObject.activeInHierarchy)
					continue;
				T c = t.gameObject.GetComponent<T>();
				if (c != null)
					return c;
			}
			return default(T);
		}

		/// <summary>An active object in a loaded scene by name, or by a path from a root such as "Canvas/Panel".</summary>
		public static GameObject Find(string name)
		{
			// A leading slash is dropped, so "/Hull" finds a Hull at any depth; in Unity it finds
			// only a root object.
			string path = name.TrimStart('/');
			foreach (GameObject go in Engine.gameObjects.ToArray())
			{
				if (!go.activeInHierarchy || go.IsTemplate)
					continue;
				if (path.Contains("/"))
				{
					if (go.transform.parent == null)
					{
						int slash = path.IndexOf('/');
						if (go.name == path.Substring(0, slash))
						{
							Transform found = go.transform.Find(path.Substring(slash + 1));
							if (found != null && found.gameObject.activeInHierarchy)
								return found.gameObject;
						}
					}
				}
				else if (go.name == path)
					return go;
			}
			return null;
		}
	}
}
