/*
 * Static helpers for dynamic values and Unity objects. They validate identifiers and compare or
 * order loosely typed values. They also resolve type names against several assemblies and convert
 * between Unity vector, color, rectangle and quaternion structs. IsEqual relies on Convert when
 * asked to try a converted comparison, and AddComponent relies on FindType to turn a name into a
 * component type. Convert handles the Unity struct pairs itself and hands every other pair to
 * System.Convert.ChangeType.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using UnityEngine;

namespace selvoMex
{
	public class plyUtil
	{
		public static readonly string IsValidNameNotice = "The name should start with an alpha character and may only contain alphanumeric and the underscore characters.";

		/// <summary>
		/// Built on the first call and reused afterwards.
		/// </summary>
		static Regex _nameIsValid;

		public static bool IsValidName(string str)
		{
			if (string.IsNullOrEmpty(str))
			{
				return false;
			}

			if (_nameIsValid == null)
			{
				// Needs an ASCII letter first, then word characters. "a_1" passes, while "_a" and
				// "1a" fail. In .NET, \w also matches non-ASCII letters and digits.
				_nameIsValid = new Regex(@"^[a-zA-Z][\w]*$");
			}

			return _nameIsValid.IsMatch(str);
		}

		public static bool IsEqual(object a, object b)
		{
			return IsEqual(a, b, false);
		}

		public static bool IsEqual(object a, object b, bool tryConverted)
		{
			if (a == null && b == null)
			{
				return true;
			}
			else if (a == null || b == null)
			{
				return false;
			}

			if (object.Equals(a, b))
			{
				return true;
			}

			// Unity objects are compared with UnityEngine.Object's own equality operator rather
			// than object.Equals.
			UnityEngine.Object uoa = a as UnityEngine.Object;
			UnityEngine.Object uob = b as UnityEngine.Object;

			if (uoa != null || uob != null)
			{
				if (uoa == uob)
				{
					return true;
				}
			}

			// Converts b to a's runtime type, then compares. For example, a = 5 and b = "5" gives
			// 5, which is equal. A failed conversion throws out of this method.
			if (tryConverted)
			{
				var newB = Convert(b, a.GetType());
				return object.Equals(a, newB);
			}

			return false;
		}

		public static int Compare(object a, object b)
		{
			if (a == null || b == null)
			{
				throw new System.Exception("One or both values are null and can't be compared in this manner.");
			}

			// Brings b to a's type so the default comparer compares like with like. This needs a
			// to implement IComparable, and a failed ChangeType throws.
			object newB = System.Convert.ChangeType(b, a.GetType());

			return Comparer<object>.Default.Compare(a, newB);
		}

		public static Transform FindFirstChildRecursive(Transform parent, string name)
		{
			// Checks direct children first, then searches depth-first through each child in index
			// order. A match anywhere under child 0 therefore wins over a shallower match under
			// child 1.
			Transform trans = parent.Find(name);

			if (trans == null)
			{
				for (int i = 0; i < parent.childCount; i++)
				{
					trans = FindFirstChildRecursive(parent.GetChild(i), name);

					if (trans != null)
					{
						break;
					}
				}
			}

			return trans;
		}

		public static Type FindType(string name)
		{
			try
			{
				// Each fallback appends an assembly or namespace to the bare name. The first
				// non-null result is returned, and an exception from GetType yields null.
				Type t = Type.GetType(name); // find a qualified type
				if (t == null)
				{
					t = Type.GetType(name + ", Assembly-CSharp"); // user defined

					if (t == null)
					{
						t = Type.GetType(name + ", UnityEngine"); // engine defined

						if (t == null)
						{
							t = Type.GetType(name + ", BloxEngine"); // engine defined via bloxEngine lib

							if (t == null)
							{
								t = Type.GetType("UnityEngine." + name + ", UnityEngine"); // missing the UnityEngine namespace, specified

								if (t == null)
								{
									t = Type.GetType("BloxEngine." + name + ", BloxEngine"); // missing the BloxEngine namespace, specified
								}
							}
						}
					}
				}

				return t;
			}
			catch
			{
				return null;
			}
		}

		public static string QualifiedName(Type t)
		{
			if (t.Assembly == null)
			{
				return t.FullName;
			}
			else
			{
				// Keeps only the assembly's simple name, the text before its first comma. A type
				// in Assembly-CSharp gives "Ns.Foo, Assembly-CSharp".
				return t.FullName + ", " + t.Assembly.FullName.Substring(0, t.Assembly.FullName.IndexOf(','));
			}
		}

		public static Component AddComponent(GameObject toGameObject, string componentName)
		{
			// Returns null, adding nothing, when the name does not resolve.
			Type t = FindType(componentName);

			if (t != null)
			{
				return toGameObject.AddComponent(t);
			}

			return null;
		}

		public static Type GetTypeOrSysObjectType(Type t)
		{
			// Maps missing or void types to object, so callers always get a usable type.
			if (t == null || t == typeof(void))
			{
				return typeof(object);
			}

			return t;
		}

		public static object GetDefaultValue(Type t)
		{
			if (t == null || t == typeof(void))
			{
				return null;
			}
			else if (t.IsValueType)
			{
				// Value types get their boxed default, such as 0 or a zeroed Vector3. Strings get
				// an empty string instead of null.
				return Activator.CreateInstance(t);
			}
			else if (t == typeof(string))
			{
				return string.Empty;
			}

			return null;
		}

		/// <summary>
		/// Returns the component of type T if the type of obj is or inherits from Component.
		/// If obj is a GameObject then it returns the component of T on that object if it exists.
		/// </summary>
		public static T GetComponent<T>(object obj) where T : Component
		{
			if (obj == null)
			{
				return null;
			}

			// A direct cast covers obj already being a T. The GameObject and Component branches
			// look T up on the owning object.
			T comp = obj as T;

			if (comp != null)
			{
				return comp;
			}

			GameObject go = obj as GameObject;

			if (go != null)
			{
				return go.GetComponent<T>();
			}

			Component c = obj as Component;

			if (c != null)
			{
				return c.GetComponent<T>();
			}

			return null;
		}

		public static bool TryGetBool(object a, out bool b)
		{
			try
			{
				// Any failure, including input that ChangeType cannot handle, is reported as
				// false, with b set to false.
				b = (bool)System.Convert.ChangeType(a, typeof(bool));
				return true;
			}
			catch
			{
				b = false;
				return false;
			}
		}

		public static object Convert(object val, Type targetType)
		{
			// Null input or a void target is rejected up front, because the branches below need a
			// real runtime type.
			if (val == null || targetType == null || targetType == typeof(void))
			{
				throw new System.Exception("Can't convert the value to target type.");
			}

			Type type = val.GetType();

			// Returns the same instance when no change is needed.
			if (type == targetType)
			{
				return val;
			}

			// The Unity struct cases copy components in order and fill any missing ones with 0.
			// For example, Vector2(1, 2) becomes Color(1, 2, 0, 0), which has zero alpha. Extra
			// source components are dropped.
			if (type == typeof(Vector2))
			{
				if (targetType == typeof(Vector3))
				{
					return (Vector3)(Vector2)val;
				}
				else if (targetType == typeof(Vector4))
				{
					return (Vector4)(Vector2)val;
				}
				else if (targetType == typeof(Color))
				{
					Vector2 v = (Vector2)val;
					return new Color(v.x, v.y, 0f, 0f);
				}
				else if (targetType == typeof(Color32))
				{
					Vector2 v = (Vector2)val;
					return (Color32)new Color(v.x, v.y, 0f, 0f);
				}
				else if (targetType == typeof(Quaternion))
				{
					Vector2 v = (Vector2)val;
					return new Quaternion(v.x, v.y, 0f, 0f);
				}
				else if (targetType == typeof(Rect))
				{
					Vector2 v = (Vector2)val;
					return new Rect(v.x, v.y, 0f, 0f);
				}
				else if (targetType == typeof(string))
				{
					return ((Vector2)val).ToString();
				}
			}
			else if (type == typeof(Vector3))
			{
				if (targetType == typeof(Vector2))
				{
					return (Vector2)(Vector3)val;
				}
				else if (targetType == typeof(Vector4))
				{
					return (Vector4)(Vector3)val;
				}
				else if (targetType == typeof(Color))
				{
					Vector3 v = (Vector3)val;
					return new Color(v.x, v.y, v.z, 0f);
				}
				else if (targetType == typeof(Color32))
				{
					Vector3 v = (Vector3)val;
					return (Color32)new Color(v.x, v.y, v.z, 0f);
				}
				else if (targetType == typeof(Quaternion))
				{
					Vector3 v = (Vector3)val;
					return new Quaternion(v.x, v.y, v.z, 0f);
				}
				else if (targetType == typeof(Rect))
				{
					Vector3 v = (Vector3)val;
					// A Rect target takes x, y, width, height from the components in order. Here z
					// becomes width and height is 0.
					return new Rect(v.x, v.y, v.z, 0f);
				}
				else if (targetType == typeof(string))
				{
					return ((Vector3)val).ToString();
				}
			}
			else if (type == typeof(Vector4))
			{
				if (targetType == typeof(Vector2))
				{
					return (Vector2)(Vector4)val;
				}
				else if (targetType == typeof(Vector3))
				{
					return (Vector3)(Vector4)val;
				}
				else if (targetType == typeof(Color))
				{
					return (Color)(Vector4)val;
				}
				else if (targetType == typeof(Color32))
				{
					Vector4 v = (Vector4)val;
					return (Color32)new Color(v.x, v.y, v.z, v.w);
				}
				else if (targetType == typeof(Quaternion))
				{
					Vector4 v = (Vector4)val;
					return new Quaternion(v.x, v.y, v.z, v.w);
				}
				else if (targetType == typeof(Rect))
				{
					Vector4 v = (Vector4)val;
					return new Rect(v.x, v.y, v.z, v.w);
				}
				else if (targetType == typeof(string))
				{
					return ((Vector4)val).ToString();
				}
			}
			else if (type == typeof(Quaternion))
			{
				Quaternion v = (Quaternion)val;

				if (targetType == typeof(Vector2))
				{
					return new Vector2(v.x, v.y);
				}
				else if (targetType == typeof(Vector3))
				{
					return new Vector3(v.x, v.y, v.z);
				}
				else if (targetType == typeof(Vector4))
				{
					return new Vector4(v.x, v.y, v.z, v.w);
				}
				else if (targetType == typeof(Color))
				{
					return new Color(v.x, v.y, v.z, v.w);
				}
				else if (targetType == typeof(Color32))
				{
					return (Color32)new Color(v.x, v.y, v.z, v.w);
				}
				else if (targetType == typeof(Rect))
				{
					return new Rect(v.x, v.y, v.z, v.w);
				}
				else if (targetType == typeof(string))
				{
					return ((Quaternion)val).ToString();
				}
			}
			else if (type == typeof(Color))
			{
				if (targetType == typeof(Color32))
				{
					return (Color32)(Color)val;
				}
				else if (targetType == typeof(Vector4))
				{
					return (Vector4)(Color)val;
				}
				else if (targetType == typeof(Vector3))
				{
					Color v = (Color)val;
					return new Vector3(v.r, v.g, v.b);
				}
				else if (targetType == typeof(Vector2))
				{
					Color v = (Color)val;
					return new Vector2(v.r, v.g);
				}
				else if (targetType == typeof(Quaternion))
				{
					Color v = (Color)val;
					return new Quaternion(v.r, v.g, v.b, v.a);
				}
				else if (targetType == typeof(Rect))
				{
					Color v = (Color)val;
					return new Rect(v.r, v.g, v.b, v.a);
				}
				else if (targetType == typeof(string))
				{
					return ((Color)val).ToString();
				}
			}
			else if (type == typeof(Color32))
			{
				// Color32 is first widened to a float Color, so every target gets 0–1 channels.
				// For example, Color32(255, 0, 0, 255) becomes Vector3(1, 0, 0).
				Color c = (Color)(Color32)val;

				if (targetType == typeof(Color))
				{
					return c;
				}
				else if (targetType == typeof(Vector4))
				{
					return (Vector4)c;
				}
				else if (targetType == typeof(Vector3))
				{
					return new Vector3(c.r, c.g, c.b);
				}
				else if (targetType == typeof(Vector2))
				{
					return new Vector2(c.r, c.g);
				}
				else if (targetType == typeof(Quaternion))
				{
					return new Quaternion(c.r, c.g, c.b, c.a);
				}
				else if (targetType == typeof(Rect))
				{
					return new Rect(c.r, c.g, c.b, c.a);
				}
				else if (targetType == typeof(string))
				{
					return ((Color32)val).ToString();
				}
			}
			else if (type == typeof(Rect))
			{
				Rect v = (Rect)val;

				if (targetType == typeof(Vector2))
				{
					return new Vector2(v.x, v.y);
				}
				else if (targetType == typeof(Vector3))
				{
					// Rect maps x, y, width, height onto the first four components, so Vector3
					// takes width as z.
					return new Vector3(v.x, v.y, v.width);
				}
				else if (targetType == typeof(Vector4))
				{
					return new Vector4(v.x, v.y, v.width, v.height);
				}
				else if (targetType == typeof(Color))
				{
					return new Color(v.x, v.y, v.width, v.height);
				}
				else if (targetType == typeof(Color32))
				{
					return (Color32)new Color(v.x, v.y, v.width, v.height);
				}
				else if (targetType == typeof(Quaternion))
				{
					return new Quaternion(v.x, v.y, v.width, v.height);
				}
				else if (targetType == typeof(string))
				{
					return ((Rect)val).ToString();
				}
			}

			// Pairs not handled above, including Unity structs with an unlisted target, go to
			// ChangeType, which throws if it cannot convert.
			return System.Convert.ChangeType(val, targetType);
		}

		public static Color Color(byte r, byte g, byte b)
		{
			// Scales each 0–255 byte to 0–1 and fixes alpha at 1. For example, 255 gives 1.0 and
			// 128 gives about 0.502.
			return new Color(r / 255f, g / 255f, b / 255f, 1.0f);
		}
	}
}
