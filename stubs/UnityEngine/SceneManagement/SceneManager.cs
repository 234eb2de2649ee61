// Stand-in for UnityEngine.SceneManagement (SceneManager, SceneUtility, Scene, LoadSceneMode). Scenes are not files:
// the host registers a builder per scene (SceneManager.RegisterScene, stand-in only; the order of
// registration is the build index), and loading a scene runs its builder, which creates the scene's
// root objects; their Awake and OnEnable follow once it returns. A Single load first unloads every
// loaded scene (destroying their objects) except the "DontDestroyOnLoad" one. LoadScene completes at
// the start of the next frame; LoadSceneAsync advances over the following frames (progress 0.3, 0.6,
// 0.9, then activation once allowSceneActivation allows), one operation at a time in request order;
// UnloadSceneAsync takes its turn the same way. Before any load there is one empty untitled scene.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single = 0,
		Additive = 1
	}

	public struct Scene
	{
		internal readonly int m_Handle;

		internal Scene(int handle) { m_Handle = handle; }

		SceneManager.SceneData data { get { return SceneManager.Data(m_Handle); } }

		public string name { get { return data != null ? data.name : null; } }
		public int buildIndex { get { return data != null ? data.buildIndex : -1; } }
		public bool isLoaded { get { return data != null && data.state == SceneManager.Loaded; } }

		public bool IsValid() { return data != null && data.state != SceneManager.Unloaded; }

		/// <summary>The scene's root objects, inactive ones included, in creation order.</summary>
		public GameObject[] GetRootGameObjects()
		{
			if (!IsValid())
				throw new ArgumentException("The scene is invalid.");
			return Engine.RootsOf(m_Handle);
		}

		public static bool operator ==(Scene lhs, Scene rhs) { return lhs.m_Handle == rhs.m_Handle; }
		public static bool operator !=(Scene lhs, Scene rhs) { return lhs.m_Handle != rhs.m_Handle; }
		public override bool Equals(object other) { return other is Scene && ((Scene)other).m_Handle == m_Handle; }
		public override int GetHashCode() { return m_Handle; }
	}

	public static class SceneManager
	{
		internal const int Loading = 0, Loaded = 1, Unloaded = 2;
		internal const int TemplateHandle = -1;

		internal sealed class SceneData
		{
			public int handle;
			public string name;
			public int buildIndex;
			public int state;
		}

		sealed class Operation
		{
			public AsyncOperation operation;
			public int buildIndex;
			public LoadSceneMode mode;
			public SceneData unload;
		}

		static readonly List<KeyValuePair<string, Action>> s_Table = new List<KeyValuePair<string, Action>>();
		static readonly Dictionary<int, SceneData> s_Scenes = new Dictionary<int, SceneData>();
		static readonly List<SceneData> s_Loaded = new List<SceneData>();
		static readonly List<Operation> s_Immediate = new List<Operation>();
		static readonly List<Operation> s_Queue = new List<Operation>();
		static int s_NextHandle = 1;
		static SceneData s_Active;
		static SceneData s_DontDestroy;

		static SceneManager()
		{
			s_Active = NewScene("", -1);
			s_Active.state = Loaded;
			s_Loaded.Add(s_Active);
		}

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
		public static event UnityAction<Scene> sceneUnloaded;
		public static event UnityAction<Scene, Scene> activeSceneChanged;

		/// <summary>Adds a scene to the table (stand-in only): build creates its root objects. The order of
		/// registration gives the build index; registering a name again replaces its builder.</summary>
		public static void RegisterScene(string name, Action build)
		{
			int index = IndexOf(name, false);
			if (index >= 0)
				s_Table[index] = new KeyValuePair<string, Action>(name, build);
			else
				s_Table.Add(new KeyValuePair<string, Action>(name, build));
		}

		public static int sceneCount { get { return s_Loaded.Count; } }

		public static Scene GetActiveScene() { return new Scene(s_Active != null ? s_Active.handle : 0); }

		public static bool SetActiveScene(Scene scene)
		{
			SceneData s = Data(scene.m_Handle);
			if (s == null || s.state == Unloaded || s == s_DontDestroy)
				throw new ArgumentException("SceneManager.SetActiveScene failed; invalid scene");
			if (s.state != Loaded)
				return false;
			ChangeActive(s);
			return true;
		}

		public static Scene GetSceneByName(string name)
		{
			SceneData s = s_Loaded.Find(d => d.name == name) ?? s_Loaded.Find(d => string.Equals(d.name, name, StringComparison.OrdinalIgnoreCase));
			return new Scene(s != null ? s.handle : 0);
		}

		public static Scene GetSceneAt(int index)
		{
			if (index < 0 || index >= s_Loaded.Count)
				throw new ArgumentException("Index out of bounds: " + index);
			return new Scene(s_Loaded[index].handle);
		}

		[Obsolete("Use SceneManager.sceneCount and SceneManager.GetSceneAt(int index) to loop the all scenes instead.")]
		public static Scene[] GetAllScenes()
		{
			return s_Loaded.ConvertAll(s => new Scene(s.handle)).ToArray();
		}

		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			int index = IndexOf(sceneName, true);
			if (index < 0)
				Debug.LogError(NotInBuild(sceneName));
			else
				s_Immediate.Add(new Operation { operation = new AsyncOperation(), buildIndex = index, mode = mode });
		}

		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
		{
			if (sceneBuildIndex < 0 || sceneBuildIndex >= s_Table.Count)
				Debug.LogError("Cannot load scene: Invalid scene name (empty string) and invalid build index " + sceneBuildIndex);
			else
				s_Immediate.Add(new Operation { operation = new AsyncOperation(), buildIndex = sceneBuildIndex, mode = mode });
		}

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			int index = IndexOf(sceneName, true);
			if (index < 0)
			{
				Debug.LogError(NotInBuild(sceneName));
				return null;
			}
			Operation op = new Operation { operation = new AsyncOperation(), buildIndex = index, mode = mode };
			s_Queue.Add(op);
			return op.operation;
		}

		public static AsyncOperation UnloadSceneAsync(string sceneName)
		{
			return UnloadSceneAsync(GetSceneByName(sceneName));
		}

		/// <summary>Destroys the scene's objects in its turn; the last loaded scene cannot be unloaded (null, as in Unity).</summary>
		public static AsyncOperation UnloadSceneAsync(Scene scene)
		{
			SceneData s = Data(scene.m_Handle);
			if (s == null || s.state == Unloaded || s == s_DontDestroy)
				throw new ArgumentException("Scene to unload is invalid");
			if (s_Loaded.Count <= 1)
			{
				Debug.LogWarning("Unloading the last loaded scene " + s.name + ", is not supported. Please use SceneManager.LoadScene to switch to another scene.");
				return null;
			}
			Operation op = new Operation { operation = new AsyncOperation(), unload = s };
			s_Queue.Add(op);
			return op.operation;
		}

		// ---- stand-in internals ----

		internal static SceneData Data(int handle)
		{
			SceneData s;
			return s_Scenes.TryGetValue(handle, out s) ? s : null;
		}

		internal static int ActiveHandle { get { return s_Active != null ? s_Active.handle : 0; } }

		internal static int DontDestroyOnLoadHandle
		{
			get
			{
				if (s_DontDestroy == null)
				{
					s_DontDestroy = NewScene("DontDestroyOnLoad", -1);
					s_DontDestroy.state = Loaded;
				}
				return s_DontDestroy.handle;
			}
		}

		/// <summary>Called by the frame loop at the start of each frame: loads asked by LoadScene, then one step of the queue's first operation.</summary>
		internal static void ProcessOperations()
		{
			while (s_Immediate.Count > 0)
			{
				Operation op = s_Immediate[0];
				s_Immediate.RemoveAt(0);
				Build(op.buildIndex, op.mode);
				op.operation.Complete();
			}
			if (s_Queue.Count == 0)
				return;
			Operation head = s_Queue[0];
			if (head.unload != null)
			{
				s_Queue.RemoveAt(0);
				if (head.unload.state != Unloaded)
					Unload(head.unload, true);
				head.operation.Complete();
			}
			else if (head.operation.progress < 0.89f)
				head.operation.progress = Math.Min(0.9f, head.operation.progress + 0.3f);
			else if (head.operation.allowSceneActivation)
			{
				s_Queue.RemoveAt(0);
				Build(head.buildIndex, head.mode);
				head.operation.Complete();
			}
		}

		static void Build(int buildIndex, LoadSceneMode mode)
		{
			if (mode == LoadSceneMode.Single)
			{
				foreach (SceneData loaded in s_Loaded.ToArray())
					Unload(loaded, false);
				Time.LevelLoaded();
			}
			SceneData scene = NewScene(s_Table[buildIndex].Key, buildIndex);
			s_Loaded.Add(scene);
			if (mode == LoadSceneMode.Single)
				ChangeActive(scene);
			Engine.CreationBatch batch = Engine.BeginBatch(false, true, scene.handle);
			try
			{
				s_Table[buildIndex].Value();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			finally
			{
				Engine.EndBatch(batch);
			}
			scene.state = Loaded;
			if (sceneLoaded != null)
				foreach (Delegate handler in sceneLoaded.GetInvocationList())
					Call(handler, new Scene(scene.handle), mode);
		}

		static void Unload(SceneData scene, bool pickNewActive)
		{
			foreach (GameObject root in Engine.RootsOf(scene.handle))
				if (!root.m_Destroyed)
					root.DestroyTree();
			scene.state = Unloaded;
			s_Loaded.Remove(scene);
			// A Single load keeps the old scene as the active one until the new one takes its place.
			if (s_Active == scene && pickNewActive && s_Loaded.Count > 0)
				ChangeActive(s_Loaded[0]);
			if (sceneUnloaded != null)
				foreach (Delegate handler in sceneUnloaded.GetInvocationList())
					Call(handler, new Scene(scene.handle));
		}

		static void ChangeActive(SceneData scene)
		{
			Scene previous = new Scene(s_Active != null ? s_Active.handle : 0);
			s_Active = scene;
			if (activeSceneChanged != null && previous.m_Handle != scene.handle)
				foreach (Delegate handler in activeSceneChanged.GetInvocationList())
					Call(handler, previous, new Scene(scene.handle));
		}

		/// <summary>An event handler's exception is logged and the other handlers still run.</summary>
		static void Call(Delegate handler, params object[] args)
		{
			try
			{
				handler.DynamicInvoke(args);
			}
			catch (System.Reflection.TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
		}

		static SceneData NewScene(string name, int buildIndex)
		{
			SceneData s = new SceneData { handle = s_NextHandle++, name = name, buildIndex = buildIndex, state = Loading };
			s_Scenes[s.handle] = s;
			return s;
		}

		static int IndexOf(string name, bool ignoreCase)
		{
			int index = s_Table.FindIndex(e => e.Key == name);
			if (index < 0 && ignoreCase)
				index = s_Table.FindIndex(e => string.Equals(e.Key, name, StringComparison.OrdinalIgnoreCase));
			return index;
		}

		/// <summary>The table's name at buildIndex, or null past its end.</summary>
		internal static string NameAt(int buildIndex)
		{
			return buildIndex >= 0 && buildIndex < s_Table.Count ? s_Table[buildIndex].Key : null;
		}

		static string NotInBuild(string name)
		{
			return "Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.";
		}
	}

	/// <summary>Stand-in for SceneUtility: a build index's scene path, "Assets/Scenes/<name>.unity"
	/// (the table has no folders), or "" past the build list.</summary>
	public static class SceneUtility
	{
		public static string GetScenePathByBuildIndex(int buildIndex)
		{
			string name = SceneManager.NameAt(buildIndex);
			return name == null ? "" : "Assets/Scenes/" + name + ".unity";
		}
	}
}
