/*
 * Stores one named value of many possible kinds in a form Unity can serialize. SetValue inspects
 * the runtime type of what it is given, records a VarType tag, and packs the value into one of a
 * few backing fields: an int, a Vector4, a string, a UnityEngine.Object, or an unserialized
 * object. GetValue, ToString and CurrentValueType unpack the value by that tag. The TryGet family
 * converts the stored value to a requested target type, widening, truncating, wrapping or parsing
 * as needed, and reports failure with false plus a default. GetValue with a plyVarAsType routes to
 * the matching TryGet and throws when it fails, while static helpers map plyVarAsType values to
 * type names and System.Type objects and back.
 */
using UnityEngine;
using System;

namespace selvoMex
{
	/// <summary>
	/// Serializable so Unity can store a plyVar inside another serialized object; only the public
	/// and SerializeField fields are written, which leaves out sysStore.
	/// </summary>
	[System.Serializable]
	public class plyVar
	{
		/// <summary>
		/// Tag recording which backing field holds the value and how to unpack it. SetValue never
		/// picks Undefined or Prefab: Undefined is the tag of a var made by the parameterless or
		/// name-only constructor, and every read treats Prefab exactly like GameObject.
		/// </summary>
		public enum VarType
		{
			Undefined,
			SystemObject,
			UnityObject,
			GameObject,
			Component,
			Prefab,
			Bool,
			Integer,
			Float,
			String,
			Vector2,
			Vector3,
			Vector4,
			Color,
			Rect,
			Quaternion
		}

		/// <summary>
		/// Label used in the exception message of GetValue(plyVarAsType); the implicit conversions
		/// at the bottom create vars with an empty name.
		/// </summary>
		public string name;
		/// <summary>
		/// Private so that, within this class, it changes only through SetValue or Copy, and
		/// readers go through Type. It must stay consistent with whichever store SetValue filled,
		/// since every getter switches on it.
		/// </summary>
		[SerializeField]
		VarType type;
		/// <summary>
		/// Holds Bool as 1 or 0 and Integer as its value, including byte, sbyte, short and ushort
		/// inputs widened to int.
		/// </summary>
		[SerializeField]
		public int intStore;
		/// <summary>
		/// Holds Float in x only, Vector2/3/4 and Color component-wise, Rect as (x, y, width,
		/// height) and Quaternion as (x, y, z, w). Unused components are zero, e.g. a Vector2 (3,
		/// 4) is stored as (3, 4, 0, 0).
		/// </summary>
		[SerializeField]
		public Vector4 v4Store;
		/// <summary>
		/// Holds String values, including a char converted to a one-character string.
		/// </summary>
		[SerializeField]
		public string strStore;
		/// <summary>
		/// Holds GameObject, Component and other UnityEngine.Object references for the four object
		/// tags.
		/// </summary>
		[SerializeField]
		public UnityEngine.Object objStore;
		/// <summary>
		/// Holds every value SetValue could not classify, such as uint, long, ulong, double,
		/// decimal or arrays. NonSerialized keeps it out of Unity serialization, so after
		/// deserialization a SystemObject var keeps its tag but holds null.
		/// </summary>
		[NonSerialized]
		public object sysStore;


		/// <summary>
		/// Read-only view of the tag; outside code cannot retag a value except by calling SetValue.
		/// </summary>
		public VarType Type { get { return type; } }

		/// <summary>
		/// Field-by-field copy including the tag. objStore and sysStore references are shared with
		/// the source rather than cloned, so an array held in sysStore is the same instance in both
		/// vars.
		/// </summary>
		public plyVar Copy()
		{
			return new plyVar()
			{
				name = name,
				type = type,
				intStore = intStore,
				v4Store = v4Store,
				strStore = strStore,
				objStore = objStore,
				sysStore = sysStore
			};
		}

		/// <summary>
		/// Leaves type at Undefined and all stores at their defaults; until SetValue is called,
		/// ToString gives an empty string and GetValue gives null.
		/// </summary>
		public plyVar()
		{
		}

		public plyVar (string name)
		{
			this.name = name;
		}
		/// <summary>
		/// Because type is still Undefined at this point, passing null yields a SystemObject var
		/// holding null rather than an untagged one.
		/// </summary>
		public plyVar (string name, object val)
		{
			this.name = name;
			SetValue (val);
		}

		/// <summary>
		/// Picks the tag from the exact runtime type of val, so the test order matters only for the
		/// assignability checks near the end. Each branch writes one store and returns, and
		/// anything unmatched falls through to SystemObject.
		/// </summary>
		public void SetValue (object val)
		{
			// Clearing every store first means only the store matching the new tag carries data.
			// For example, replacing a string with an int leaves strStore null instead of stale
			// text, which matters because Copy copies all stores.
			intStore = 0;
			v4Store = Vector4.zero;
			strStore = null;
			objStore = null;
			sysStore = null;

			// A null value on a var that already has a tag keeps that tag with all stores cleared:
			// an Integer var then reads back 0, a String var null and a GameObject var null. Only
			// an Undefined var becomes SystemObject holding null.
			if (val == null && type != VarType.Undefined)
				return;

			if (val != null)
			{
				if(val.GetType() == typeof(bool))
				{
					type = VarType.Bool;
					// Bools share intStore with integers, which is why the integer TryGet methods
					// accept the Bool tag and yield 1 or 0.
					intStore = ((bool)val)?1:0;
					return;
				}

				if(val.GetType() == typeof(int))
				{
					type = VarType.Integer;
					intStore = (int)val;
					return;
				}

				if(val.GetType() == typeof(float))
				{
					type = VarType.Float;
					// Only x carries a float; y, z and w stay zero from the reset above.
					v4Store.x = (float)val;
					return;
				}

				if(val.GetType() == typeof(string))
				{
					type = VarType.String;
					strStore = (string)val;
					return;
				}

				if(val.GetType() == typeof(Vector2))
				{
					type = VarType.Vector2;
					// The implicit Vector2-to-Vector4 conversion fills z and w with zero; GetValue
					// later narrows back with the matching cast.
					v4Store = (Vector2)val;
					return;
				}

				if(val.GetType() == typeof(Vector3))
				{
					type = VarType.Vector3;
					v4Store = (Vector3)val;
					return;
				}

				if(val.GetType() == typeof(Vector4))
				{
					type = VarType.Vector4;
					v4Store = (Vector4)val;
					return;
				}

				if(val.GetType() == typeof(Color))
				{
					type = VarType.Color;
					v4Store = (Color)val;
					return;
				}
				if(val.GetType() == typeof(Color32))
				{
					type = VarType.Color;
					// Color32 is stored as a float Color through Unity's conversion, so the var is
					// tagged Color afterwards and reading it as Color32 converts back.
					v4Store = (Color)(Color32)val;
					return;
				}

				if(val.GetType() == typeof(Rect))
				{
					type = VarType.Rect;
					Rect rr = (Rect)val;
					// Width and height go into z and w; GetValue, ToString and TryGetRect rebuild
					// the Rect in the same order.
					v4Store = new Vector4(rr.x, rr.y, rr.width, rr.height);
					return;
				}

				if(val.GetType() == typeof(Quaternion))
				{
					type = VarType.Quaternion;
					Quaternion qq = (Quaternion)val;
					// Raw x, y, z, w in order; GetValue and ToString rebuild the Quaternion with
					// the same constructor order.
					v4Store = new Vector4(qq.x, qq.y, qq.z, qq.w);
					return;
				}


				// The exact GameObject test comes before the assignability tests, so a GameObject
				// gets its own tag instead of the generic UnityObject one.
				if(val.GetType() == typeof(GameObject))
				{
					type = VarType.GameObject;
					objStore = (UnityEngine.Object)val;
					return;
				}

				// Assignability catches every Component subclass, e.g. a Transform is tagged
				// Component. This test must stay ahead of the UnityEngine.Object test, which would
				// also match it.
				if(typeof(Component).IsAssignableFrom(val.GetType()))
				{
					type = VarType.Component;
					objStore = (UnityEngine.Object)val;
					return;
				}

				// Remaining Unity objects, e.g. a Material, get the generic tag.
				if(typeof(UnityEngine.Object).IsAssignableFrom(val.GetType()))
				{
					type = VarType.UnityObject;
					objStore = (UnityEngine.Object)val;
					return;
				}

				// Char, byte, sbyte, short and ushort are folded into String or Integer, all
				// without loss; for example, ushort 65535 fits in int. Wider integers and double
				// are not listed, so they land in SystemObject.
				if (val.GetType() == typeof(char))
				{
					type = VarType.String;
					strStore = ((char)val).ToString();
					return;
				}
				if (val.GetType() == typeof(byte))
				{
					type = VarType.Integer;
					intStore = (int)(byte)val;
					return;
				}
				if (val.GetType() == typeof(sbyte))
				{
					type = VarType.Integer;
					intStore = (int)(sbyte)val;
					return;
				}
				if (val.GetType() == typeof(short))
				{
					type = VarType.Integer;
					intStore = (int)(short)val;
					return;
				}
				if (val.GetType() == typeof(ushort))
				{
					type = VarType.Integer;
					intStore = (int)(ushort)val;
					return;
				}

			}

			// Fallback for null on an Undefined var and for every unclassified type; the object is
			// kept by reference, not converted.
			type = VarType.SystemObject;
			sysStore = val;
		}

		/// <summary>
		/// Returns the value boxed as the natural type for the tag; Undefined and any unlisted tag
		/// return null.
		/// </summary>
		public object GetValue ()
		{
			switch (type)
			{
				case VarType.Bool: return intStore != 0 ? true : false;
				case VarType.Integer: return intStore;
				case VarType.Float: return v4Store.x;
				case VarType.String: return strStore;
				case VarType.Vector2: return (Vector2)v4Store;
				case VarType.Vector3: return (Vector3)v4Store;
				case VarType.Vector4: return (Vector4)v4Store;
				case VarType.Color: return (Color)v4Store;
				case VarType.Rect: return new Rect(v4Store.x, v4Store.y, v4Store.z, v4Store.w);
				case VarType.Quaternion: return new Quaternion(v4Store.x, v4Store.y, v4Store.z, v4Store.w);
				case VarType.UnityObject: return objStore;
				// Prefab and GameObject both use an as-cast, so a non-GameObject in objStore reads
				// back null rather than throwing.
				case VarType.Prefab: return objStore as GameObject;
				case VarType.GameObject: return objStore as GameObject;
				case VarType.Component: return objStore as Component;
				case VarType.SystemObject: return sysStore;
			}

			return null;
		}


		/// <summary>
		/// Text form per tag; null references and Undefined give an empty string, never null. Float
		/// uses float.ToString(), so its decimal separator follows the current culture.
		/// </summary>
		public override string ToString ()
		{
			switch (type)
			{
				case VarType.SystemObject: if (sysStore == null) return ""; else return sysStore.ToString();
				case VarType.Bool: return intStore == 0 ? "False" : "True";
				case VarType.Integer: return intStore.ToString();
				case VarType.Float: return v4Store.x.ToString();
				case VarType.String: if (strStore == null) return ""; else return strStore;
				case VarType.Vector2: return ((Vector2)v4Store).ToString();
				case VarType.Vector3: return ((Vector3)v4Store).ToString();
				case VarType.Vector4: return ((Vector4)v4Store).ToString();
				case VarType.Color: return ((Color)v4Store).ToString();
				case VarType.Rect: return new Rect(v4Store.x, v4Store.y, v4Store.z, v4Store.w).ToString();
				case VarType.Quaternion: return new Quaternion(v4Store.x, v4Store.y, v4Store.z, v4Store.w).ToString();
				case VarType.UnityObject: if (objStore == null) return ""; else return objStore.ToString();
				case VarType.Prefab: if (objStore == null) return ""; else return objStore.ToString();
				case VarType.GameObject: if (objStore == null) return ""; else return objStore.ToString();
				case VarType.Component: if (objStore == null) return ""; else return objStore.ToString();
			}

			return "";
		}


		/// <summary>
		/// Reports the type implied by the tag, not the runtime type of the stored object: a
		/// SystemObject var holding a long still reports object, as does an Undefined var.
		/// </summary>
		public Type CurrentValueType ()
		{
			switch (type)
			{
				case VarType.SystemObject: return typeof(object);
				case VarType.Bool: return typeof(bool);
				case VarType.Integer: return typeof(int);
				case VarType.Float: return typeof(float);
				case VarType.String: return typeof(string);
				case VarType.Vector2: return typeof(Vector2);
				case VarType.Vector3: return typeof(Vector3);
				case VarType.Vector4: return typeof(Vector4);
				case VarType.Color: return typeof(Color);
				case VarType.Rect: return typeof(Rect);
				case VarType.Quaternion: return typeof(Quaternion);
				case VarType.UnityObject: return typeof(UnityEngine.Object);
				case VarType.Prefab: return typeof(GameObject);
				case VarType.GameObject: return typeof(GameObject);
				case VarType.Component: return typeof(Component);
			}

			return typeof(object);
		}


		/// <summary>
		/// Converts through the TryGet method for the requested kind; each case returns on success
		/// and breaks on failure, which reaches the throw below. Integer and Int32 share TryGetInt,
		/// Float and Single share TryGetFloat, and Prefab uses TryGetGameObject.
		/// </summary>
		public object GetValue (plyVarAsType asType)
		{
			switch (asType)
			{
				case plyVarAsType.Bool: bool bb; if (TryGetBool (out bb)) return bb; break;
				case plyVarAsType.Integer: int ii; if (TryGetInt (out ii)) return ii; break;
				case plyVarAsType.Float: float ff; if (TryGetFloat (out ff)) return ff; break;
				case plyVarAsType.String: string ss; if (TryGetString (out ss)) return ss; break;

				case plyVarAsType.Char: char cc; if (TryGetChar (out cc)) return cc; break;
				case plyVarAsType.Byte: byte bb_; if (TryGetByte (out bb_)) return bb_; break;
				case plyVarAsType.SByte: sbyte sb; if (TryGetSByte (out sb)) return sb; break;
				case plyVarAsType.Int16: short s; if (TryGetInt16 (out s)) return s; break;
				case plyVarAsType.Int32: int i; if (TryGetInt32 (out i)) return i; break;
				case plyVarAsType.Int64: long l; if (TryGetInt64 (out l)) return l; break;
				case plyVarAsType.UInt16: ushort us; if (TryGetUInt16 (out us)) return us; break;
				case plyVarAsType.UInt32: uint ui; if (TryGetUInt32 (out ui)) return ui; break;
				case plyVarAsType.UInt64: ulong ul; if (TryGetUInt64 (out ul)) return ul; break;
				case plyVarAsType.Single: float fl; if (TryGetSingle (out fl)) return fl; break;
				case plyVarAsType.Double: double d; if (TryGetDouble (out d)) return d; break;
				case plyVarAsType.Decimal: decimal dd; if (TryGetDecimal (out dd)) return dd; break;

				case plyVarAsType.Vector2: Vector2 v2; if (TryGetVector2 (out v2)) return v2; break;
				case plyVarAsType.Vector3: Vector3 v3; if (TryGetVector3 (out v3)) return v3; break;
				case plyVarAsType.Vector4: Vector4 v4; if (TryGetVector4 (out v4)) return v4; break;
				case plyVarAsType.Color: Color c; if (TryGetColor (out c)) return c; break;
				case plyVarAsType.Color32: Color32 c32; if (TryGetColor32 (out c32)) return c32; break;
				case plyVarAsType.Rect: Rect r; if (TryGetRect (out r)) return r; break;
				case plyVarAsType.Quaternion: Quaternion q; if (TryGetQuaternion (out q)) return q; break;

				case plyVarAsType.UnityObject: UnityEngine.Object uo; if (TryGetUnityObject (out uo)) return uo; break;
				case plyVarAsType.Prefab: GameObject p; if (TryGetPrefab (out p)) return p; break;
				case plyVarAsType.GameObject: GameObject go; if (TryGetGameObject (out go)) return go; break;
				case plyVarAsType.Component: Component com; if (TryGetComponent (out com)) return com; break;

				// Never reaches the throw, since TryGetSystemObject reports success for every tag.
				// It returns the raw store, so a Rect var yields a Vector4 here.
				case plyVarAsType.SystemObject: object so; TryGetSystemObject (out so); return so;
			}

			// The message names the var and its current tag. For example, reading a String "abc"
			// as Integer fails int.TryParse and ends here.
			throw new System.Exception ("Can't convert stored value to target type in variable [" + name + "] of type [" + type + "]");
		}


		/// <summary>
		/// Maps primitives to their C# keyword and Unity types to their full name; SystemObject and
		/// unknown values give an empty string. Integer and Int32 both give int, and Float and
		/// Single both give float.
		/// </summary>
		public static string VarTypeAs_To_String (plyVarAsType t)
		{
			switch (t)
			{
				case plyVarAsType.Bool: return "bool";
				case plyVarAsType.Integer: return "int";
				case plyVarAsType.Float: return "float";
				case plyVarAsType.String: return "string";
				case plyVarAsType.Char: return "char";
				case plyVarAsType.Byte: return "byte";
				case plyVarAsType.SByte: return "sbyte";
				case plyVarAsType.Int16: return "short";
				case plyVarAsType.Int32: return "int";
				case plyVarAsType.Int64: return "long";
				case plyVarAsType.UInt16: return "ushort";
				case plyVarAsType.UInt32: return "uint";
				case plyVarAsType.UInt64: return "ulong";
				case plyVarAsType.Single: return "float";
				case plyVarAsType.Double: return "double";
				case plyVarAsType.Decimal: return "decimal";
				case plyVarAsType.Vector2: return "UnityEngine.Vector2";
				case plyVarAsType.Vector3: return "UnityEngine.Vector3";
				case plyVarAsType.Vector4: return "UnityEngine.Vector4";
				case plyVarAsType.Color: return "UnityEngine.Color";
				case plyVarAsType.Color32: return "UnityEngine.Color32";
				case plyVarAsType.Rect: return "UnityEngine.Rect";
				case plyVarAsType.Quaternion: return "UnityEngine.Quaternion";
				case plyVarAsType.UnityObject: return "UnityEngine.Object";
				case plyVarAsType.Prefab: return "UnityEngine.GameObject";
				case plyVarAsType.GameObject: return "UnityEngine.GameObject";
				case plyVarAsType.Component: return "UnityEngine.Component";
				case plyVarAsType.SystemObject: return "";
			}

			return "";
		}


		/// <summary>
		/// Counterpart to VarTypeAs_To_String that returns Type objects; SystemObject and unknown
		/// values map to object.
		/// </summary>
		public static System.Type VarTypeAs_To_SystemType (plyVarAsType t)
		{
			switch (t)
			{
				case plyVarAsType.Bool: return typeof(bool);
				case plyVarAsType.Integer: return typeof(int);
				case plyVarAsType.Float: return typeof(float);
				case plyVarAsType.String: return typeof(string);
				case plyVarAsType.Char: return typeof(char);
				case plyVarAsType.Byte: return typeof(byte);
				case plyVarAsType.SByte: return typeof(sbyte);
				case plyVarAsType.Int16: return typeof(short);
				case plyVarAsType.Int32: return typeof(int);
				case plyVarAsType.Int64: return typeof(long);
				case plyVarAsType.UInt16: return typeof(ushort);
				case plyVarAsType.UInt32: return typeof(uint);
				case plyVarAsType.UInt64: return typeof(ulong);
				case plyVarAsType.Single: return typeof(float);
				case plyVarAsType.Double: return typeof(double);
				case plyVarAsType.Decimal: return typeof(decimal);
				case plyVarAsType.Vector2: return typeof(Vector2);
				case plyVarAsType.Vector3: return typeof(Vector3);
				case plyVarAsType.Vector4: return typeof(Vector4);
				case plyVarAsType.Color: return typeof(Color);
				case plyVarAsType.Color32: return typeof(Color32);
				case plyVarAsType.Rect: return typeof(Rect);
				case plyVarAsType.Quaternion: return typeof(Quaternion);
				case plyVarAsType.UnityObject: return typeof(UnityEngine.Object);
				case plyVarAsType.Prefab: return typeof(GameObject);
				case plyVarAsType.GameObject: return typeof(GameObject);
				case plyVarAsType.Component: return typeof(Component);
				case plyVarAsType.SystemObject: return typeof(object);
			}

			return typeof(object);
		}


		/// <summary>
		/// Uses exact type equality, and the first matching test wins: int yields Integer, float
		/// yields Float and GameObject yields Prefab. Subclasses are not matched, so
		/// typeof(Transform) gives SystemObject, as does null.
		/// </summary>
		public static plyVarAsType SystemType_To_VarAsType (Type t)
		{
			if (t == null)
				return plyVarAsType.SystemObject;

			if (t == typeof(bool)) return plyVarAsType.Bool;
			if (t == typeof(int)) return plyVarAsType.Integer;
			if (t == typeof(float)) return plyVarAsType.Float;
			if (t == typeof(string)) return plyVarAsType.String;
			if (t == typeof(char)) return plyVarAsType.Char;
			if (t == typeof(byte)) return plyVarAsType.Byte;
			if (t == typeof(sbyte)) return plyVarAsType.SByte;
			if (t == typeof(short)) return plyVarAsType.Int16;
			if (t == typeof(int)) return plyVarAsType.Int32;
			if (t == typeof(long)) return plyVarAsType.Int64;
			if (t == typeof(ushort)) return plyVarAsType.UInt16;
			if (t == typeof(uint)) return plyVarAsType.UInt32;
			if (t == typeof(ulong)) return plyVarAsType.UInt64;
			if (t == typeof(float)) return plyVarAsType.Single;
			if (t == typeof(double)) return plyVarAsType.Double;
			if (t == typeof(decimal)) return plyVarAsType.Decimal;
			if (t == typeof(Vector2)) return plyVarAsType.Vector2;
			if (t == typeof(Vector3)) return plyVarAsType.Vector3;
			if (t == typeof(Vector4)) return plyVarAsType.Vector4;
			if (t == typeof(Color)) return plyVarAsType.Color;
			if (t == typeof(Color32)) return plyVarAsType.Color32;
			if (t == typeof(Rect)) return plyVarAsType.Rect;
			if (t == typeof(Quaternion)) return plyVarAsType.Quaternion;
			if (t == typeof(UnityEngine.Object)) return plyVarAsType.UnityObject;
			if (t == typeof(GameObject)) return plyVarAsType.Prefab;
			if (t == typeof(GameObject)) return plyVarAsType.GameObject;
			if (t == typeof(Component)) return plyVarAsType.Component;

			return plyVarAsType.SystemObject;
		}


		/// <summary>
		/// Nonzero numbers are true and strings must parse with bool.TryParse. Every other tag, and
		/// any unrecognized system object, gives false with v false.
		/// </summary>
		public bool TryGetBool (out bool v)
		{
			try
			{
				switch (type)
				{
					case VarType.Bool:
					case VarType.Integer:
						v = intStore != 0;
						return true;

					case VarType.Float:
						v = v4Store.x != 0.0f;
						return true;

						// bool.TryParse accepts "True" or "false" in any letter case and fails on
						// null, so the "True"/"False" text that TryGetString produces for a Bool
						// var parses back.
						case VarType.String:
							//shortcut string parsing
							return bool.TryParse (strStore, out v);

					// Only these five boxed types are recognized, which covers the numeric types
					// SetValue leaves in SystemObject; an int[] or any other object reaches break
					// and fails.
					case VarType.SystemObject:
						if (sysStore != null)
						{
							if(sysStore.GetType() == typeof(uint))
							{
								v = (uint)sysStore != 0;
								return true;
							}
							if(sysStore.GetType() == typeof(long))
							{
								v = (long)sysStore != 0;
								return true;
							}
							if(sysStore.GetType() == typeof(ulong))
							{
								v = (ulong)sysStore != 0;
								return true;
							}
							if(sysStore.GetType() == typeof(double))
							{
								v = (double)sysStore != 0.0;
								return true;
							}
							if(sysStore.GetType() == typeof(decimal))
							{
								v = (decimal)sysStore != 0.0M;
								return true;
							}
						}
						break;
				}
			}
			catch	{ }

			// Reached on every failure, including exceptions swallowed by the empty catch, so
			// callers always get a defined v.
			v = false;
			return false;
		}


		/// <summary>
		/// Float truncates toward zero, e.g. 3.7 gives 3 and -3.7 gives -3; Bool gives 1 or 0.
		/// </summary>
		public bool TryGetInt (out int v)
		{
			try
			{
				switch (type)
				{
					case VarType.Bool:
					case VarType.Integer:
						v = intStore;
					return true;

					case VarType.Float:
						v = (int)v4Store.x;
						return true;

						// Uses int.TryParse, so "12" succeeds while "12.5" or a null string fails.
						case VarType.String: return int.TryParse (strStore, out v);

					case VarType.SystemObject:
						if (sysStore != null)
						{
							// Casts narrow without range checks in the default unchecked context,
							// e.g. uint 3000000000 becomes -1294967296.
							if(sysStore.GetType() == typeof(uint))
							{
								v = (int)(uint)sysStore;
								return true;
							}
							if(sysStore.GetType() == typeof(long))
							{
								v = (int)(long)sysStore;
								return true;
							}
							if(sysStore.GetType() == typeof(ulong))
							{
								v = (int)(ulong)sysStore;
								return true;
							}
							if(sysStore.GetType() == typeof(double))
							{
								v = (int)(double)sysStore;
								return true;
							}
							// A decimal outside int range throws OverflowException on this cast,
							// and the catch turns that into false with v 0.
							if(sysStore.GetType() == typeof(decimal))
							{
								v = (int)(decimal)sysStore;
								return true;
							}
						}
						break;
				}
			}
			catch	{ }

			v  = 0;
			return false;
		}

		/// <summary>
		/// Alias so GetValue can route Int32 and Integer through one implementation.
		/// </summary>
		public bool TryGetInt32 (out int v)
		{
			return TryGetInt (out v);
		}


		/// <summary>
		/// Mirrors TryGetInt with a uint target. A negative Integer wraps, e.g. -1 gives
		/// 4294967295, while an out-of-range decimal fails through the catch.
		/// </summary>
		public bool TryGetUInt32 (out uint v)
		{
			try
			{
				switch (type)
				{
					case VarType.Bool:
					case VarType.Integer:
						v = (uint)intStore;
						return true;

					case VarType.Float:
						v = (uint)v4Store.x;
						return true;

						case VarType.String: return uint.TryParse (strStore, out v);

					case VarType.SystemObject:
						if (sysStore != null)
						{
							if(sysStore.GetType() == typeof(uint))
							{
								v = (uint)sysStore;
								return true;
							}
							if(sysStore.GetType() == typeof(long))
							{
								v = (uint)(long)sysStore;
								return true;
							}
							if(sysStore.GetType() == typeof(ulong))
							{
								v = (uint)(ulong)sysStore;
								return true;
							}
							if(sysStore.GetType() == typeof(double))
							{
								v = (uint)(double)sysStore;
								return true;
							}
							if(sysStore.GetType() == typeof(decimal))
							{
								v = (uint)(decimal)sysStore;
								return true;
							}
						}
						break;
				}
			}
			catch	{ }

			v  = 0;
			return false;
		}


		/// <summary>
		/// Same scheme narrowed to byte: an Integer of 300 wraps to 44 (300 - 256), while the
		/// string "300" fails byte.TryParse.
		/// </summary>
		public bool TryGetByte (out byte v)
		{
			try
			{
				switch (type)
				{
					case VarType.Bool:
					case VarType.Integer:
						v = (byte)intStore;
						return true;

					case VarType.Float:
						v = (byte)v4Store.x;
						return true;

						case VarType.String: return byte.TryParse (strStore, out v);

					case VarType.SystemObject:
						if (sysStore != null)
						{
							if(sysStore.GetType() == typeof(uint))
							{
								v = (byte)(uint)sysStore;
								return true;
							}
							if(sysStore.GetType() == typeof(long))
							{
								v = (byte)(long)sysStore;
								return true;
							}
							if(sysStore.GetType() == typeof(ulong))
							{
								v = (byte)(ulong)sysStore;
								return true;
							}
							if(sysStore.GetType() == typeof(double))
							{
								v = (byte)(double)sysStore;
								return true;
							}
							if(sysStore.GetType() == typeof(decimal))
							{
								v = (byte)(decimal)sysStore;
								return true;
							}
						}
						break;
				}
			}
			catch	{ }

			v  = 0;
			return false;
		}


		/// <summary>
		/// sbyte version of the same scheme; an Integer of 200 wraps to -56 (200 - 256).
		/// </summary>
		public bool TryGetSByte (out sbyte v)
		{
			try
			{
				switch (type)
				{
					case VarType.Bool:
					case VarType.Integer:
						v = (sbyte)intStore;
						return true;

					case VarType.Float:
						v = (sbyte)v4Store.x;
						return true;

						case VarType.String: return sbyte.TryParse (strStore, out v);

					case VarType.SystemObject:
						if (sysStore != null)
						{
							if(sysStore.GetType() == typeof(uint))
							{
								v = (sbyte)(uint)sysStore;
								return true;
							}
							if(sysStore.GetType() == typeof(long))
							{
								v = (sbyte)(long)sysStore;
								return true;
							}
							if(sysStore.GetType() == typeof(ulong))
							{
								v = (sbyte)(ulong)sysStore;
								return true;
							}
							if(sysStore.GetType() == typeof(double))
							{
								v = (sbyte)(double)sysStore;
								return true;
							}
							if(sysStore.GetType() == typeof(decimal))
							{
								v = (sbyte)(decimal)sysStore;
								return true;
							}
						}
						break;
				}
			}
			catch	{ }

			v  = 0;
			return false;
		}


		/// <summary>
		/// short version of the same scheme; an Integer of 40000 wraps to -25536 (40000 - 65536).
		/// </summary>
		public bool TryGetInt16 (out short v)
		{
			try
			{
				switch (type)
				{
					case VarType.Bool:
					case VarType.Integer:
						v = (short)intStore;
						return true;

					case VarType.Float:
						v = (short)v4Store.x;
						return true;

						case VarType.String: return short.TryParse (strStore, out v);

					case VarType.SystemObject:
						if (sysStore != null)
						{
							if(sysStore.GetType() == typeof(uint))
							{
								v = (short)(uint)sysStore;
								return true;
							}
							if(sysStore.GetType() == typeof(long))
							{
								v = (short)(long)sysStore;
								return true;
							}
							if(sysStore.GetType() == typeof(ulong))
							{
								v = (short)(ulong)sysStore;
								return true;
							}
							if(sysStore.GetType() == typeof(double))
							{
								v = (short)(double)sysStore;
								return true;
							}
							if(sysStore.GetType() == typeof(decimal))
							{
								v = (short)(decimal)sysStore;
								return true;
							}
						}
						break;
				}
			}
			catch	{ }

			v  = 0;
			return false;
		}


		/// <summary>
		/// ushort version of the same scheme; an Integer of -1 wraps to 65535.
		/// </summary>
		public bool TryGetUInt16 (out ushort v)
		{
			try
			{
				switch (type)
				{
					case VarType.Bool:
					case VarType.Integer:
						v = (ushort)intStore;
						return true;

					case VarType.Float:
						v = (ushort)v4Store.x;
						return true;

						case VarType.String: return ushort.TryParse (strStore, out v);

					case VarType.SystemObject:
						if (sysStore != null)
						{
							if(sysStore.GetType() == typeof(uint))
							{
								v = (ushort)(uint)sysStore;
								return true;
							}
							if(sysStore.GetType() == typeof(long))
							{
								v = (ushort)(long)sysStore;
								return true;
							}
							if(sysStore.GetType() == typeof(ulong))
							{
								v = (ushort)(ulong)sysStore;
								return true;
							}
							if(sysStore.GetType() == typeof(double))
							{
								v = (ushort)(double)sysStore;
								return true;
							}
							if(sysStore.GetType() == typeof(decimal))
							{
								v = (ushort)(decimal)sysStore;
								return true;
							}
						}
						break;
				}
			}
			catch	{ }

			v  = 0;
			return false;
		}


		/// <summary>
		/// Integer and Bool widen exactly into long; a ulong above long.MaxValue comes out
		/// negative.
		/// </summary>
		public bool TryGetInt64 (out Int64 v)
		{
			try
			{
				switch (type)
				{
					case VarType.Bool:
					case VarType.Integer:
						v = intStore;
					return true;

					case VarType.Float:
						v = (long)v4Store.x;
						return true;

						case VarType.String: return Int64.TryParse (strStore, out v);

					case VarType.SystemObject:
						if (sysStore != null)
						{
							if(sysStore.GetType() == typeof(uint))
							{
								v = (uint)sysStore;
								return true;
							}
							if(sysStore.GetType() == typeof(long))
							{
								v = (long)sysStore;
								return true;
							}
							if(sysStore.GetType() == typeof(ulong))
							{
								v = (long)(ulong)sysStore;
								return true;
							}
							if(sysStore.GetType() == typeof(double))
							{
								v = (long)(double)sysStore;
								return true;
							}
							if(sysStore.GetType() == typeof(decimal))
							{
								v = (long)(decimal)sysStore;
								return true;
							}
						}
						break;
				}
			}
			catch	{ }

			v  = 0;
			return false;
		}


		/// <summary>
		/// An Integer of -1 sign-extends to 18446744073709551615, and negative long values
		/// reinterpret the same way.
		/// </summary>
		public bool TryGetUInt64 (out UInt64 v)
		{
			try
			{
				switch (type)
				{
					case VarType.Bool:
					case VarType.Integer:
						v = (ulong)intStore;
					return true;

					case VarType.Float:
						v = (ulong)v4Store.x;
						return true;

						case VarType.String: return UInt64.TryParse (strStore, out v);

					case VarType.SystemObject:
						if (sysStore != null)
						{
							if(sysStore.GetType() == typeof(uint))
							{
								v = (uint)sysStore;
								return true;
							}
							if(sysStore.GetType() == typeof(long))
							{
								v = (ulong)(long)sysStore;
								return true;
							}
							if(sysStore.GetType() == typeof(ulong))
							{
								v = (ulong)sysStore;
								return true;
							}
							if(sysStore.GetType() == typeof(double))
							{
								v = (ulong)(double)sysStore;
								return true;
							}
							if(sysStore.GetType() == typeof(decimal))
							{
								v = (ulong)(decimal)sysStore;
								return true;
							}
						}
						break;
				}
			}
			catch	{ }

			v  = 0;
			return false;
		}


		/// <summary>
		/// Integers convert to the nearest float, so values beyond 2^24 can lose precision, e.g.
		/// 16777217 reads as 16777216.
		/// </summary>
		public bool TryGetFloat (out float v)
		{
			try
			{
				switch (type)
				{
					case VarType.Bool:
					case VarType.Integer:
						v = (float)intStore;
					return true;

					case VarType.Float:
						v = (float)v4Store.x;
						return true;

						// float.TryParse follows the current culture, so the accepted decimal
						// separator depends on it.
						case VarType.String: return float.TryParse (strStore, out v);

					case VarType.SystemObject:
						if (sysStore != null)
						{
							if(sysStore.GetType() == typeof(uint))
							{
								v = (uint)sysStore;
								return true;
							}
							if(sysStore.GetType() == typeof(long))
							{
								v = (long)sysStore;
								return true;
							}
							if(sysStore.GetType() == typeof(ulong))
							{
								v = (ulong)sysStore;
								return true;
							}
							if(sysStore.GetType() == typeof(double))
							{
								v = (float)(double)sysStore;
								return true;
							}
							if(sysStore.GetType() == typeof(decimal))
							{
								v = (float)(float)(decimal)sysStore;
								return true;
							}
						}
						break;
				}
			}
			catch	{ }

			v  = 0;
			return false;
		}

		/// <summary>
		/// Alias so GetValue can route Single and Float through one implementation.
		/// </summary>
		public bool TryGetSingle (out float v)
		{
			return TryGetFloat (out v);
		}


		/// <summary>
		/// Integers convert exactly. A Float is widened and keeps its float rounding, so 0.1f reads
		/// as about 0.10000000149.
		/// </summary>
		public bool TryGetDouble (out double v)
		{
			try
			{
				switch (type)
				{
					case VarType.Bool:
					case VarType.Integer:
						v = intStore;
					return true;

					case VarType.Float:
						v = (float)v4Store.x;
						return true;

						case VarType.String: return double.TryParse (strStore, out v);

					case VarType.SystemObject:
						if (sysStore != null)
						{
							if(sysStore.GetType() == typeof(uint))
							{
								v = (uint)sysStore;
								return true;
							}
							if(sysStore.GetType() == typeof(long))
							{
								v = (long)sysStore;
								return true;
							}
							if(sysStore.GetType() == typeof(ulong))
							{
								v = (ulong)sysStore;
								return true;
							}
							if(sysStore.GetType() == typeof(double))
							{
								v = (double)sysStore;
								return true;
							}
							if(sysStore.GetType() == typeof(decimal))
							{
								v = (double)(double)(decimal)sysStore;
								return true;
							}
						}
						break;
				}
			}
			catch	{ }

			v  = 0;
			return false;
		}



		/// <summary>
		/// The float and double casts to decimal throw OverflowException for NaN, infinity or
		/// magnitudes beyond decimal range, and the catch turns that into false with v 0.
		/// </summary>
		public bool TryGetDecimal (out decimal v)
		{
			try
			{
				switch (type)
				{
					case VarType.Bool:
					case VarType.Integer:
						v = (decimal)intStore;
					return true;

					case VarType.Float:
						v = (decimal)v4Store.x;
						return true;

						case VarType.String: return decimal.TryParse (strStore, out v);

					case VarType.SystemObject:
						if (sysStore != null)
						{
							if(sysStore.GetType() == typeof(uint))
							{
								v = (uint)sysStore;
								return true;
							}
							if(sysStore.GetType() == typeof(long))
							{
								v = (long)sysStore;
								return true;
							}
							if(sysStore.GetType() == typeof(ulong))
							{
								v = (ulong)sysStore;
								return true;
							}
							if(sysStore.GetType() == typeof(double))
							{
								v = (decimal)(double)sysStore;
								return true;
							}
							if(sysStore.GetType() == typeof(decimal))
							{
								v = (decimal)sysStore;
								return true;
							}
						}
						break;
				}
			}
			catch	{ }

			v  = 0;
			return false;
		}



		/// <summary>
		/// Every tag except Undefined produces a string, using the same text as ToString; Undefined
		/// leaves v null and returns false.
		/// </summary>
		public bool TryGetString (out string v)
		{
			try
			{
				switch (type)
				{
					case VarType.SystemObject:	v = (sysStore == null) ?			"" : sysStore.ToString (); return true;
					case VarType.Bool:				v = (intStore == 0) ?				"False" : "True"; return true;
					case VarType.Integer:			v = intStore.ToString ();														return true;
					case VarType.Float:				v = v4Store.x.ToString ();													return true;
					case VarType.String:				v = (strStore == null) ?			"" : strStore;									return true;
					case VarType.Vector2:			v = new Vector2 (v4Store.x, v4Store.y).ToString ();	 	return true;
					case VarType.Vector3:			v = new Vector3 (v4Store.x, v4Store.y, v4Store.z).ToString ();	return true;
					case VarType.Vector4:			v = new Vector4 (v4Store.x, v4Store.y, v4Store.z, v4Store.w).ToString ();	return true;
					case VarType.Color:				v = ((Color)v4Store).ToString ();												return true;
					case VarType.Rect:				v = new Rect (v4Store.x, v4Store.y, v4Store.z, v4Store.w).ToString ();			return true;
					case VarType.Quaternion:		v = new Quaternion (v4Store.x, v4Store.y, v4Store.z, v4Store.w).ToString ();	return true;
					case VarType.UnityObject:		v = (objStore == null) ?			"" : objStore.ToString ();							return true;
					case VarType.Prefab:				v = (objStore == null) ?			"" : objStore.ToString ();							return true;
					case VarType.GameObject:		v = (objStore == null) ?			"" : objStore.ToString ();							return true;
					case VarType.Component:			v = (objStore == null) ?			"" : objStore.ToString ();							return true;
				}
			}
			catch	{ }

			v = null;
			return false;
		}

		/// <summary>
		/// Integer and Float values are taken as UTF-16 code units, e.g. 65 gives 'A'. A String
		/// gives its first character; an empty string breaks out and fails, and a null one throws
		/// on Length inside the try and also fails.
		/// </summary>
		public bool TryGetChar (out char v)
		{
			try
			{
				switch (type)
				{
					case VarType.Bool:
					case VarType.Integer:
						v = (char)intStore;
						return true;

					case VarType.Float:
						v = (char)v4Store.x;
						return true;

						case VarType.String:
							if (strStore.Length > 0)
							{
								v = strStore[0];
								return true;
							}
							break;

					case VarType.SystemObject:
						if (sysStore != null)
						{
							if(sysStore.GetType() == typeof(uint))
							{
								v = (char)(uint)sysStore;
								return true;
							}
							if(sysStore.GetType() == typeof(long))
							{
								v = (char)(long)sysStore;
								return true;
							}
							if(sysStore.GetType() == typeof(ulong))
							{
								v = (char)(ulong)sysStore;
								return true;
							}
							if(sysStore.GetType() == typeof(double))
							{
								v = (char)(double)sysStore;
								return true;
							}
							if(sysStore.GetType() == typeof(decimal))
							{
								v = (char)(decimal)sysStore;
								return true;
							}
						}
						break;
				}
			}
			catch	{ }

			v = '\0';
			return false;
		}



		/// <summary>
		/// Any Vector4-backed tag is reinterpreted component-wise with no normalization, e.g. a
		/// Rect (10, 20, 100, 50) yields Quaternion (10, 20, 100, 50), and a Vector2 yields z and w
		/// of zero. Failure gives the identity rotation.
		/// </summary>
		public bool TryGetQuaternion (out Quaternion v)
		{
			try
			{
				switch (type)
				{
					case VarType.Vector2:
					case VarType.Vector3:
					case VarType.Vector4:
					case VarType.Color:
					case VarType.Rect:
					case VarType.Quaternion:
						v = new Quaternion (v4Store.x, v4Store.y, v4Store.z, v4Store.w);
						return true;
				}
			}
			catch	{ }

			v = Quaternion.identity;
			return false;
		}


		/// <summary>
		/// Same reinterpretation into x, y, width and height; a Vector2 (3, 4) gives a Rect at (3,
		/// 4) with zero size.
		/// </summary>
		public bool TryGetRect (out Rect v)
		{
			try
			{
				switch (type)
				{
					case VarType.Vector2:
					case VarType.Vector3:
					case VarType.Vector4:
					case VarType.Color:
					case VarType.Rect:
					case VarType.Quaternion:
						v = new Rect (v4Store.x, v4Store.y, v4Store.z, v4Store.w);
						return true;
				}
			}
			catch	{ }

			v = new Rect ();
			return false;
		}


		/// <summary>
		/// Reinterprets the four components as r, g, b and a, so a Vector3 source gives alpha 0.
		/// Failure gives black, which Unity's three-argument constructor makes opaque.
		/// </summary>
		public bool TryGetColor (out Color v)
		{
			try
			{
				switch (type)
				{
					case VarType.Vector2:
					case VarType.Vector3:
					case VarType.Vector4:
					case VarType.Color:
					case VarType.Rect:
					case VarType.Quaternion:
						v = (Color)v4Store;
						return true;
				}
			}
			catch	{ }

			v = new Color (0, 0, 0);
			return false;
		}


		/// <summary>
		/// Goes through Color first and then Unity's Color-to-Color32 conversion, which scales the
		/// float components to bytes.
		/// </summary>
		public bool TryGetColor32 (out Color32 v)
		{
			try
			{
				switch (type)
				{
					case VarType.Vector2:
					case VarType.Vector3:
					case VarType.Vector4:
					case VarType.Color:
					case VarType.Rect:
					case VarType.Quaternion:
						v = (Color32)(Color)v4Store;
						return true;
				}
			}
			catch	{ }

			v = (Color32)new Color (0, 0, 0);
			return false;
		}


		/// <summary>
		/// Drops z and w, e.g. a Rect stored as (1, 2, 30, 40) yields (1, 2).
		/// </summary>
		public bool TryGetVector2 (out Vector2 v)
		{
			try
			{
				switch (type)
				{
					case VarType.Vector2:
					case VarType.Vector3:
					case VarType.Vector4:
					case VarType.Color:
					case VarType.Rect:
					case VarType.Quaternion:
					v = (Vector2)v4Store;
					return true;
				}
			}
			catch	{ }

			v = new Vector2 (0, 0);
			return false;
		}


		/// <summary>
		/// Drops w; a Vector2 source yields z 0.
		/// </summary>
		public bool TryGetVector3 (out Vector3 v)
		{
			try
			{
				switch (type)
				{
					case VarType.Vector2:
					case VarType.Vector3:
					case VarType.Vector4:
					case VarType.Color:
					case VarType.Rect:
					case VarType.Quaternion:
						v = (Vector3)v4Store;
						return true;
				}
			}
			catch	{ }

			v = new Vector3 (0, 0, 0);
			return false;
		}


		/// <summary>
		/// Returns the packed store unchanged, so a Rect gives (x, y, width, height).
		/// </summary>
		public bool TryGetVector4 (out Vector4 v)
		{
			try
			{
				switch (type)
				{
					case VarType.Vector2:
					case VarType.Vector3:
					case VarType.Vector4:
					case VarType.Color:
					case VarType.Rect:
					case VarType.Quaternion:
						v = v4Store;
						return true;
				}
			}
			catch	{ }

			v = new Vector4 (0, 0, 0, 0);
			return false;
		}


		/// <summary>
		/// Prefab reads share the GameObject path, matching how GetValue treats the two tags.
		/// </summary>
		public bool TryGetPrefab (out GameObject v) { return TryGetGameObject (out v); }
		/// <summary>
		/// GameObject and Prefab tags succeed even when objStore is null or not a GameObject,
		/// giving v null. A Component tag gives its owning GameObject, but a missing component
		/// fails, and Unity's overloaded null test also treats a destroyed component as null.
		/// </summary>
		public bool TryGetGameObject (out GameObject v)
		{
			try
			{
				switch (type)
				{
					case VarType.GameObject:
					case VarType.Prefab:
						v = objStore as GameObject;
						return true;

					case VarType.Component:
						var c = objStore as Component;
						if (c != null)
						{
							v = c.gameObject;
							return true;
						}
						break;
				}
			}
			catch	 { }

			v = null;
			return false;
		}


		/// <summary>
		/// Only the Component tag succeeds; a GameObject tag fails instead of looking up a
		/// component on it.
		/// </summary>
		public bool TryGetComponent (out Component v)
		{
			try
			{
				switch (type)
				{
					case VarType.Component:
						v = objStore as Component;
						return true;
				}
			}
			catch	{ }

			v = null;
			return false;
		}



		/// <summary>
		/// All four object tags succeed and return objStore as is, possibly null.
		/// </summary>
		public bool TryGetUnityObject (out UnityEngine.Object v)
		{
			try
			{
				switch (type)
				{
					case VarType.UnityObject:
					case VarType.Component:
					case VarType.GameObject:
					case VarType.Prefab:
						v = objStore;
						return true;
				}
			}
			catch	{ }

			v = null;
			return false;
		}


		/// <summary>
		/// Always returns true. Value kinds are boxed raw: Bool gives the int 0 or 1, not a bool,
		/// and Rect or Quaternion give the packed Vector4.
		/// </summary>
		public bool TryGetSystemObject (out object v)
		{
			// No try is needed because no branch converts anything; Undefined hits default and
			// yields null.
			switch (type)
			{
				case VarType.Bool: v = intStore; break;
				case VarType.Integer: v = intStore; break;
				case VarType.Float: v = v4Store.x; break;
				case VarType.String: v = strStore; break;
				// Vector2, Vector3 and Color also come back as the full Vector4, with unused
				// components zero.
				case VarType.Vector2: v = v4Store; break;
				case VarType.Vector3: v = v4Store; break;
				case VarType.Vector4: v = v4Store; break;
				case VarType.Color: v = v4Store; break;
				case VarType.Rect: v = v4Store; break;
				case VarType.Quaternion: v = v4Store; break;

				case VarType.UnityObject: v = objStore; break;
				case VarType.GameObject: v = objStore; break;
				case VarType.Component: v = objStore; break;
				case VarType.Prefab: v = objStore; break;

				case VarType.SystemObject: v = sysStore; break;

				default: v = null; break;
			}

			return true;
		}




		/// <summary>
		/// Wraps an int as an unnamed Integer var.
		/// </summary>
		public static implicit operator plyVar(int v)						{ return new plyVar ("", v); }
		/// <summary>
		/// Any failure, including a null var or a value TryGetInt rejects, is caught and gives 0.
		/// For example, a String "abc" converts to 0 while "42" converts to 42.
		/// </summary>
		public static implicit operator int(plyVar v)						{ try { return (int)v.GetValue(plyVarAsType.Integer); } catch (Exception) {}; return 0; }	
		/// <summary>
		/// An array has no dedicated tag, so it lands in SystemObject by reference. Later changes
		/// to the array show through the var, and the array is not serialized.
		/// </summary>
		public static implicit operator plyVar(int[] v)						{ return new plyVar ("", v); }
		/// <summary>
		/// A stored value that is not an int[] throws InvalidCastException and gives an empty
		/// array, as does a null var. A var whose store holds null, including an Undefined one,
		/// casts without error and returns null.
		/// </summary>
		public static implicit operator int[](plyVar v)						{ try { return (int[])v.GetValue(plyVarAsType.SystemObject); } catch (Exception) {}; return new int[0]; }	
	}
}
