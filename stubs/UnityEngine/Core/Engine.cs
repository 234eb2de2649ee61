// Part of the Unity engine stand-in, with no Unity counterpart: the registry of live objects, the
// frame loop the host drives (RunFrame), the destroy queue, the script messages (Awake, Start, Update,
// ...) sent by name, and deferred awakening: objects that a scene builder, a prefab or Instantiate
// creates get their serialized references (and, for scene data, blank placeholders) before any Awake.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static partial class Engine
	{
		internal static readonly List<GameObject> gameObjects = new List<GameObject>();
		internal static readonly List<ScriptableObject> scriptableObjects = new List<ScriptableObject>();

		/// <summary>The real time one frame lasts (stand-in only); Time.deltaTime is this times Time.timeScale.</summary>
		public static float frameTime = 1f / 60f;

		// Awoken MonoBehaviours in the order of their Awake, and those still waiting for Start.
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> s_PendingStart = new List<MonoBehaviour>();

		struct PendingDestroy
		{
			public Object target;
			public float time;
		}

		static readonly List<PendingDestroy> s_PendingDestroys = new List<PendingDestroy>();
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_Messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		/// <summary>Runs one frame (stand-in only): time, scene loads, Start, the fixed steps, Update, coroutines, LateUpdate, end of frame, destroys.</summary>
		public static void RunFrame()
		{
			Time.BeginFrame(frameTime);
			Input.NextFrame();
			SceneManager.ProcessOperations();
			RunStarts();
			while (Time.NextFixedStep())
			{
				SendToStarted("FixedUpdate");
				Physics2D.Simulate(Time.fixedDeltaTime);
				ResumeCoroutines(Wait.FixedUpdate);
			}
			Physics2D.UpdateMouseMessages(Input.mousePosition, Input.GetMouseButtonDown(0), Input.GetMouseButtonUp(0));
			SendToStarted("Update");
			ResumeCoroutines(Wait.Frame);
			SendToStarted("LateUpdate");
			// What this frame awoke starts before its end (a coroutine waiting for the end of the frame finds it started).
			RunStarts();
			ResumeCoroutines(Wait.EndOfFrame);
			ProcessDestroys();
			s_Behaviours.RemoveAll(b => b.m_Destroyed);
			s_Coroutines.RemoveAll(c => c.finished || c.owner.m_Destroyed);
		}

		/// <summary>Start for each behaviour awoken before this frame, once it is enabled on an active object;
		/// none for one that Destroy (with no delay) takes before it started, itself or with its object.</summary>
		static void RunStarts()
		{
			foreach (MonoBehaviour b in s_PendingStart.ToArray())
			{
				if (b.m_Destroyed || b.m_Started || !b.isActiveAndEnabled || DestroyIsDue(b))
					continue;
				b.m_Started = true;
				SendMessage(b, "Start");
			}
			s_PendingStart.RemoveAll(b => b.m_Destroyed || b.m_Started);
		}

		static bool DestroyIsDue(MonoBehaviour b)
		{
			return s_PendingDestroys.Exists(p => p.time <= Time.time && (p.target == b || p.target is GameObject go && b.transform.IsChildOf(go.transform)));
		}

		static void SendToStarted(string message)
		{
			foreach (MonoBehaviour b in s_Behaviours.ToArray())
				if (b.m_Started && !b.m_Destroyed && FindMessage(b.GetType(), message) != null && b.isActiveAndEnabled)
					SendMessage(b, message);
		}

		internal static void Awoken(MonoBehaviour b)
		{
			s_Behaviours.Add(b);
			s_PendingStart.Add(b);
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			s_PendingDestroys.Add(new PendingDestroy { target = obj, time = Time.time + delay });
		}

		/// <summary>Destroys what Destroy queued and whose time has come; runs at the end of each frame.</summary>
		public static void ProcessDestroys()
		{
			float now = Time.time;
			List<PendingDestroy> due = s_PendingDestroys.FindAll(p => p.time <= now);
			s_PendingDestroys.RemoveAll(p => p.time <= now);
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

		/// <summary>Live objects assignable to type in loaded scenes (prefab templates are not): active GameObjects and their components, ScriptableObjects.</summary>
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
				if (!go || !go.activeInHierarchy || go.IsTemplate)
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

		/// <summary>The root objects of a scene, in creation order.</summary>
		internal static GameObject[] RootsOf(int sceneHandle)
		{
			return gameObjects.FindAll(go => !go.m_Destroyed && go.transform.parent == null && go.m_Scene == sceneHandle).ToArray();
		}

		/// <summary>Calls the parameterless instance method of that name, of any visibility, if the script has one;
		/// a method returning IEnumerator runs as a coroutine. Exceptions are logged and the caller goes on.</summary>
		public static bool SendMessage(object target, string message)
		{
			return Send(target, FindMessage(target.GetType(), message), null);
		}

		/// <summary>As SendMessage, for a message with one parameter (OnTriggerEnter2D(Collider2D) ...); the
		/// script's method may also take none, as Unity allows.</summary>
		public static bool SendMessage(object target, string message, object argument)
		{
			return Send(target, FindMessage(target.GetType(), message, true), argument);
		}

		static bool Send(object target, MethodInfo method, object argument)
		{
			if (method == null)
				return false;
			try
			{
				object result = method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { argument });
				IEnumerator routine = result as IEnumerator;
				MonoBehaviour behaviour = target as MonoBehaviour;
				if (routine != null && behaviour != null)
					behaviour.StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				// Unity logs an exception thrown by a script message and goes on with the others.
				Debug.LogException(e.InnerException ?? e);
			}
			return true;
		}

		/// <summary>The script's method of that name declared by the script or a base below MonoBehaviour: with no
		/// parameter, or (withArgument) with one parameter, else none.</summary>
		internal static MethodInfo FindMessage(Type type, string message, bool withArgument = false)
		{
			Dictionary<string, MethodInfo> methods;
			if (!s_Messages.TryGetValue(type, out methods))
				s_Messages[type] = methods = new Dictionary<string, MethodInfo>();
			string key = withArgument ? message + "/1" : message;
			MethodInfo method;
			if (methods.TryGetValue(key, out method))
				return method;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					int count = m.GetParameters().Length;
					if (m.Name != message || m.IsGenericMethod || count > (withArgument ? 1 : 0))
						continue;
					if (method == null || count == 1)
						method = m;
				}
				if (method != null)
					break;
			}
			methods[key] = method;
			return method;
		}

		// ---- deferred awakening ----

		/// <summary>Objects being created together (a scene, a prefab, an instantiated copy): their Awake waits for the end.</summary>
		internal sealed class CreationBatch
		{
			public readonly List<Component> created = new List<Component>();
			public bool template;
			public bool placeholders;
			public int scene;
		}

		static readonly List<CreationBatch> s_Batches = new List<CreationBatch>();

		/// <summary>The scene a new root object goes to: the one being built, the prefab templates', or the active scene.</summary>
		internal static int CreationScene
		{
			get { return s_Batches.Count > 0 ? s_Batches[s_Batches.Count - 1].scene : SceneManager.ActiveHandle; }
		}

		internal static CreationBatch BeginBatch(bool template, bool placeholders, int scene)
		{
			CreationBatch batch = new CreationBatch { template = template, placeholders = placeholders, scene = scene };
			s_Batches.Add(batch);
			return batch;
		}

		/// <summary>Ends a batch: null references get placeholders when it is scene data, then each new behaviour
		/// gets Awake and OnEnable in creation order. A batch inside another joins it; templates never awake.</summary>
		internal static void EndBatch(CreationBatch batch)
		{
			CreationBatch outer = s_Batches.Count > 1 ? s_Batches[s_Batches.Count - 2] : null;
			bool merge = !batch.template && outer != null && !outer.template;
			if (batch.placeholders && !(merge && outer.placeholders))
				ApplyPlaceholders(batch);
			s_Batches.Remove(batch);
			if (merge)
			{
				outer.created.AddRange(batch.created);
				return;
			}
			if (batch.template)
				return;
			foreach (Component c in batch.created)
			{
				Behaviour b = c as Behaviour;
				if (b != null)
					b.m_AwakePending = false;
			}
			foreach (Component c in batch.created)
			{
				Behaviour b = c as Behaviour;
				if (b != null && !b.m_Destroyed && !b.m_Awoken && b.gameObject.activeInHierarchy)
					b.Activate();
			}
		}

		/// <summary>A component made inside a batch waits for its end; one added to a prefab template never awakes.</summary>
		internal static void ComponentCreated(Component component)
		{
			Behaviour b = component as Behaviour;
			if (s_Batches.Count == 0)
			{
				if (b != null && component.gameObject.IsTemplate)
					b.m_AwakePending = true;
				return;
			}
			s_Batches[s_Batches.Count - 1].created.Add(component);
			if (b != null)
				b.m_AwakePending = true;
		}

		// ---- placeholders (DESIGN.md "Scene data") ----

		/// <summary>Null serialized references of the batch's script components get blanks; placeholder components
		/// get their own, down to a depth of 2.</summary>
		static void ApplyPlaceholders(CreationBatch batch)
		{
			Dictionary<Component, int> depth = new Dictionary<Component, int>();
			for (int i = 0; i < batch.created.Count; i++)
			{
				Component c = batch.created[i];
				int d;
				depth.TryGetValue(c, out d);
				if (d >= 2 || c.m_Destroyed)
					continue;
				int before = batch.created.Count;
				GivePlaceholders(c);
				for (int j = before; j < batch.created.Count; j++)
					depth[batch.created[j]] = d + 1;
			}
		}

		static readonly System.Runtime.CompilerServices.ConditionalWeakTable<Component, HashSet<string>> s_LeftEmpty = new System.Runtime.CompilerServices.ConditionalWeakTable<Component, HashSet<string>>();

		/// <summary>Marks a field the object's data left empty on purpose (JSON null): it gets no placeholder.</summary>
		internal static void LeaveEmpty(Component c, string field)
		{
			s_LeftEmpty.GetOrCreateValue(c).Add(field);
		}

		static void GivePlaceholders(Component c)
		{
			HashSet<string> leftEmpty;
			s_LeftEmpty.TryGetValue(c, out leftEmpty);
			if (c.GetType().Assembly != typeof(Object).Assembly)
				JsonUtility.FillNullClasses(c, 0);
			foreach (FieldInfo f in JsonUtility.SerializedFields(c.GetType()))
			{
				Type t = f.FieldType;
				if (!typeof(Object).IsAssignableFrom(t) || f.DeclaringType.Assembly == typeof(Object).Assembly)
					continue;
				if ((Object)f.GetValue(c) != null || (leftEmpty != null && leftEmpty.Contains(f.Name)))
					continue;
				Object blank = MakePlaceholder(c, f.Name, t);
				if (blank != null)
					f.SetValue(c, blank);
			}
		}

		static Object MakePlaceholder(Component owner, string name, Type t)
		{
			if (typeof(ScriptableObject).IsAssignableFrom(t) || t.IsAbstract || t == typeof(Object))
				return null;
			if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
			{
				if (t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour))
					return null;
				GameObject child = new GameObject(name);
				child.transform.SetParent(owner.transform, false);
				return t == typeof(GameObject) ? (Object)child : child.AddComponent(t);
			}
			Object blank = CreateBlank(t);
			if (blank != null)
				blank.name = "blank";
			return blank;
		}

		/// <summary>A new instance of an asset type: its parameterless constructor (of any visibility), else its
		/// shortest one with default arguments; null if neither works.</summary>
		internal static Object CreateBlank(Type t)
		{
			try
			{
				return (Object)Activator.CreateInstance(t, true);
			}
			catch (MissingMethodException)
			{
			}
			ConstructorInfo best = null;
			foreach (ConstructorInfo ctor in t.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (best == null || ctor.GetParameters().Length < best.GetParameters().Length)
					best = ctor;
			if (best == null)
				return null;
			ParameterInfo[] parameters = best.GetParameters();
			object[] args = new object[parameters.Length];
			for (int i = 0; i < args.Length; i++)
				args[i] = parameters[i].ParameterType.IsValueType ? Activator.CreateInstance(parameters[i].ParameterType) : null;
			try
			{
				return (Object)best.Invoke(args);
			}
			catch (TargetInvocationException)
			{
				return null;
			}
		}
	}
}
