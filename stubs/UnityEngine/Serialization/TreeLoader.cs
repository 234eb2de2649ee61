// Part of the Unity engine stand-in, with no Unity counterpart: reads an object tree written as JSON,
// the form prefabs take under Resources ("<path>.json") and that scene builders may use
// (Engine.LoadTree). The format:
//
//   { "name": "Wall",                  the object's name (default "GameObject"; a prefab takes its file name)
//     "active": true,                  optional, default true
//     "tag": "Untagged", "layer": 0,   optional
//     "components": [                  required (may be empty): what marks a .json as a prefab
//       { "type": "Full.TypeName",     a Component type, found by full name (or, failing that, by its
//                                      short name) over the loaded assemblies
//         "data": { ... } } ],         optional: the component's serialized fields as JsonUtility reads
//                                      them; a key naming no field sets the public property of that name
//                                      (engine components keep their state in properties, e.g. a
//                                      Transform's "localPosition": {"x":0,"y":1,"z":0})
//     "children": [ ...same... ],      optional
//     "parent": "@Root/path" }         optional, for the tree's root only: built under that object
//                                      (see "@Root/path" below), as a scene file adds to another's tree
//
// A Transform (or RectTransform) entry sets the object's own transform; an entry of a type that
// [RequireComponent] already added fills that component. In field data, a string for a
// UnityEngine.Object field is "#path/in/tree" (the object at that path from the tree's root, "#"
// alone being the root; for a component field, its component of the field's type), "@Root/path"
// (the same from the first live root object of that name, e.g. one an earlier file of the scene
// built, or one kept by DontDestroyOnLoad from an earlier load) or any other
// string, an asset path for Resources.Load; null leaves the reference empty (no placeholder), as an
// unassigned field. Objects are all made first, then data is filled, so
// references may point forward.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	public static partial class Engine
	{
		static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

		/// <summary>Builds an object tree from JSON under parent (stand-in only). Inside a scene builder it is part of
		/// that scene; elsewhere it enters the active scene. Either way null references get placeholders, then Awake.</summary>
		public static GameObject LoadTree(string json, Transform parent)
		{
			return LoadTree(json, parent, false, null);
		}

		/// <summary>A template is a prefab: outside every scene, it gets placeholders but never a message. built
		/// sees the objects before their data is filled (a prefab may refer to itself).</summary>
		internal static GameObject LoadTree(string json, Transform parent, bool template, Action<GameObject> built)
		{
			Dictionary<string, object> root = new JsonUtility.JsonReader(json).ReadRoot() as Dictionary<string, object>;
			if (root == null)
				throw new ArgumentException("An object tree must be a JSON object.");
			CreationBatch batch = BeginBatch(template, true, template ? SceneManagement.SceneManager.TemplateHandle : CreationScene);
			try
			{
				List<KeyValuePair<Component, Dictionary<string, object>>> data = new List<KeyValuePair<Component, Dictionary<string, object>>>();
				object under;
				if (parent == null && root.TryGetValue("parent", out under) && under is string && ((string)under).StartsWith("@"))
				{
					GameObject host = FindFromRoot(((string)under).Substring(1), typeof(GameObject)) as GameObject;
					if (host != null)
						parent = host.transform;
				}
				GameObject go = BuildNode(root, parent, data);
				if (built != null)
					built(go);
				foreach (KeyValuePair<Component, Dictionary<string, object>> entry in data)
					JsonUtility.FillTreeComponent(entry.Key, entry.Value, go);
				return go;
			}
			finally
			{
				EndBatch(batch);
			}
		}

		/// <summary>Whether a JSON text is an object tree (an object with "components"), as opposed to other data.</summary>
		internal static bool IsTree(string json)
		{
			try
			{
				Dictionary<string, object> root = new JsonUtility.JsonReader(json).ReadRoot() as Dictionary<string, object>;
				return root != null && root.ContainsKey("components");
			}
			catch (ArgumentException)
			{
				return false;
			}
		}

		static GameObject BuildNode(Dictionary<string, object> node, Transform parent, List<KeyValuePair<Component, Dictionary<string, object>>> data)
		{
			object value;
			GameObject go = new GameObject(node.TryGetValue("name", out value) && value is string ? (string)value : "GameObject");
			if (parent != null)
				go.transform.SetParent(parent, false);
			if (node.TryGetValue("tag", out value) && value is string)
				go.tag = (string)value;
			if (node.TryGetValue("layer", out value) && value != null)
				go.layer = int.Parse(value.ToString(), CultureInfo.InvariantCulture);
			List<Component> claimed = new List<Component>();
			if (node.TryGetValue("components", out value) && value is List<object>)
			{
				foreach (object item in (List<object>)value)
				{
					Dictionary<string, object> entry = item as Dictionary<string, object>;
					object typeName;
					if (entry == null || !entry.TryGetValue("type", out typeName) || !(typeName is string))
						continue;
					Type type = FindType((string)typeName);
					if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
					{
						Debug.LogWarning("Object tree '" + go.name + "': no component type '" + typeName + "'.");
						continue;
					}
					Component c = typeof(Transform).IsAssignableFrom(type) ? go.AddComponent(type) : Object.Unclaimed(go, type, claimed) ?? go.AddComponent(type);
					claimed.Add(c);
					object fields;
					if (entry.TryGetValue("data", out fields) && fields is Dictionary<string, object>)
						data.Add(new KeyValuePair<Component, Dictionary<string, object>>(c, (Dictionary<string, object>)fields));
				}
			}
			if (node.TryGetValue("children", out value) && value is List<object>)
				foreach (object child in (List<object>)value)
					if (child is Dictionary<string, object>)
						BuildNode((Dictionary<string, object>)child, go.transform, data);
			if (node.TryGetValue("active", out value) && value is bool && !(bool)value)
				go.SetActive(false);
			return go;
		}

		/// <summary>"#path" in a tree: the GameObject at path from root ("" is the root), or its component of the wanted type.</summary>
		internal static Object FindInTree(GameObject root, string path, Type type)
		{
			Transform found = path.Trim('/').Length == 0 ? root.transform : root.transform.Find(path.Trim('/'));
			if (found == null)
			{
				Debug.LogWarning("Object tree '" + root.name + "': nothing at '#" + path + "'.");
				return null;
			}
			if (type.IsAssignableFrom(typeof(GameObject)))
				return found.gameObject;
			return typeof(Component).IsAssignableFrom(type) ? found.GetComponent(type) : null;
		}

		/// <summary>"@Root/path": from the first live root object of that name, so that a scene loaded again
		/// reaches the objects kept from its first load (DontDestroyOnLoad), not the copies about to go.</summary>
		internal static Object FindFromRoot(string path, Type type)
		{
			string rootName = path.Split('/')[0];
			GameObject root = gameObjects.Find(go => go && go.transform.parent == null && go.name == rootName);
			if (root == null)
			{
				Debug.LogWarning("No root object '" + rootName + "' for '@" + path + "'.");
				return null;
			}
			return FindInTree(root, path.Substring(rootName.Length), type);
		}

		/// <summary>A type by full name over the loaded assemblies, else by short name.</summary>
		internal static Type FindType(string name)
		{
			Type found;
			if (s_Types.TryGetValue(name, out found))
				return found;
			Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
			foreach (Assembly a in assemblies)
			{
				found = a.GetType(name, false);
				if (found != null)
					break;
			}
			if (found == null)
			{
				foreach (Assembly a in assemblies)
				{
					Type[] types;
					try
					{
						types = a.GetTypes();
					}
					catch (ReflectionTypeLoadException e)
					{
						types = e.Types;
					}
					foreach (Type t in types)
					{
						if (t != null && t.Name == name)
						{
							found = t;
							break;
						}
					}
					if (found != null)
						break;
				}
			}
			if (found != null)
				s_Types[name] = found;
			return found;
		}
	}
}
