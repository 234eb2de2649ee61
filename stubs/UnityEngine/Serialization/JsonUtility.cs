// Stand-in for UnityEngine.JsonUtility, with Unity's serialization rules: public and [SerializeField]
// instance fields (not [NonSerialized], static or readonly), base class fields first; primitives,
// strings, enums as numbers, arrays and List<T>, [Serializable] classes and structs. Dictionaries
// and properties are skipped. A UnityEngine.Object field is written as {"instanceID":n}; when read,
// a string names the asset to take from Resources (how the shipped data refers to other assets), or,
// in an object tree that Engine.LoadTree reads, "#path" names an object of that tree (see TreeLoader.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public static class JsonUtility
	{
		public static string ToJson(object obj) { return ToJson(obj, false); }

		public static string ToJson(object obj, bool prettyPrint)
		{
			if (obj == null)
				return "";
			StringBuilder sb = new StringBuilder();
			WriteObject(sb, obj, prettyPrint ? 0 : -1);
			return sb.ToString();
		}

		public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }

		public static object FromJson(string json, Type type)
		{
			if (string.IsNullOrEmpty(json))
				return null;
			if (typeof(Object).IsAssignableFrom(type))
				throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
			object target = Activator.CreateInstance(type, true);
			FromJsonOverwrite(json, target);
			return target;
		}

		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			if (string.IsNullOrEmpty(json))
				return;
			Dictionary<string, object> data = new JsonReader(json).ReadRoot() as Dictionary<string, object>;
			if (data == null)
				throw new ArgumentException("JSON parse error: the root must be an object.");
			Fill(objectToOverwrite, data);
		}

		// ---- which fields ----

		internal static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			List<Type> chain = new List<Type>();
			for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(ValueType); t = t.BaseType)
				chain.Insert(0, t);
			foreach (Type t in chain)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (IsSerialized(f))
						yield return f;
		}

		internal static bool IsSerialized(FieldInfo f)
		{
			// Compiler-generated fields are always left out here, so an auto-property backing
			// field marked [field: SerializeField] is neither written nor read, while Unity
			// serializes such a field under its backing-field name.
			if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized || f.IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute), false))
				return false;
			if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
				return false;
			return IsSerializable(f.FieldType);
		}

		static bool IsSerializable(Type t)
		{
			if (t.IsPrimitive || t == typeof(string) || t.IsEnum || t == typeof(decimal) || typeof(Object).IsAssignableFrom(t))
				return true;
			if (t.IsArray)
				return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return IsSerializable(t.GetGenericArguments()[0]);
			if (t.IsGenericType || t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t))
				return false;
			return t == typeof(Rect) || t.IsSerializable;
		}

		// ---- writing ----

		static void WriteObject(StringBuilder sb, object obj, int indent)
		{
			sb.Append('{');
			bool first = true;
			if (obj is Rect)
			{
				Rect r = (Rect)obj;
				WriteMember(sb, "x", r.x, ref first, indent);
				WriteMember(sb, "y", r.y, ref first, indent);
				WriteMember(sb, "width", r.width, ref first, indent);
				WriteMember(sb, "height", r.height, ref first, indent);
			}
			else
			{
				foreach (FieldInfo f in SerializedFields(obj.GetType()))
					WriteMember(sb, f.Name, FieldValue(f, obj), ref first, indent);
			}
			NewLine(sb, indent);
			sb.Append('}');
		}

		static object FieldValue(FieldInfo f, object owner)
		{
			object value = f.GetValue(owner);
			if (value == null && f.FieldType == typeof(string))
				return "";
			// A serializable class is never null to Unity's serializer: it writes a default one.
			if (value == null && f.FieldType != typeof(string) && !typeof(Object).IsAssignableFrom(f.FieldType))
				value = f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType, true);
			return value;
		}

		static void WriteMember(StringBuilder sb, string name, object value, ref bool first, int indent)
		{
			if (!first)
				sb.Append(',');
			first = false;
			NewLine(sb, indent + 1);
			WriteString(sb, name);
			sb.Append(indent >= 0 ? ": " : ":");
			WriteValue(sb, value, indent + (indent >= 0 ? 1 : 0));
		}

		static void NewLine(StringBuilder sb, int indent)
		{
			if (indent < 0)
				return;
			sb.Append('\n').Append(' ', indent * 4);
		}

		static void WriteValue(StringBuilder sb, object value, int indent)
		{
			if (value is Object || (value == null))
			{
				Object o = value as Object;
				sb.Append("{\"instanceID\":").Append(o != null ? o.GetInstanceID() : 0).Append('}');
			}
			else if (value is string)
				WriteString(sb, (string)value);
			else if (value is bool)
				sb.Append((bool)value ? "true" : "false");
			else if (value is Enum)
				sb.Append(System.Convert.ToInt64(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
			else if (value is float)
				sb.Append(((float)value).ToString("R", CultureInfo.InvariantCulture));
			else if (value is double)
				sb.Append(((double)value).ToString("R", CultureInfo.InvariantCulture));
			else if (value is char)
				sb.Append((int)(char)value);
			else if (value is IConvertible && value.GetType().IsPrimitive || value is decimal)
				sb.Append(System.Convert.ToString(value, CultureInfo.InvariantCulture));
			else if (value is IList)
			{
				sb.Append('[');
				bool first = true;
				foreach (object item in (IList)value)
				{
					if (!first)
						sb.Append(',');
					first = false;
					NewLine(sb, indent + 1);
					WriteValue(sb, item, indent >= 0 ? indent + 1 : -1);
				}
				if (!first)
					NewLine(sb, indent);
				sb.Append(']');
			}
			else
				WriteObject(sb, value, indent);
		}

		static void WriteString(StringBuilder sb, string s)
		{
			sb.Append('"');
			foreach (char c in s)
			{
				switch (c)
				{
					case '"': sb.Append("\\\""); break;
					case '\\': sb.Append("\\\\"); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					case '\t': sb.Append("\\t"); break;
					default:
						if (c < ' ')
							sb.Append("\\u").Append(((int)c).ToString("x4"));
						else
							sb.Append(c);
						break;
				}
			}
			sb.Append('"');
		}

		// ---- reading ----

		[ThreadStatic]
		static GameObject s_TreeRoot;

		/// <summary>Fills a component of an object tree: its serialized fields, and for keys naming no field, a public
		/// settable property (engine components keep their state in properties); "#path" strings name objects of the tree.</summary>
		internal static void FillTreeComponent(Component target, Dictionary<string, object> data, GameObject treeRoot)
		{
			GameObject previous = s_TreeRoot;
			s_TreeRoot = treeRoot;
			try
			{
				Fill(target, data);
				HashSet<string> fields = new HashSet<string>();
				foreach (FieldInfo f in SerializedFields(target.GetType()))
				{
					fields.Add(f.Name);
					// An explicit null leaves an object reference empty, as an unassigned field in the editor: no placeholder.
					object raw;
					if (typeof(Object).IsAssignableFrom(f.FieldType) && data.TryGetValue(f.Name, out raw) && raw == null)
						Engine.LeaveEmpty(target, f.Name);
				}
				foreach (KeyValuePair<string, object> entry in data)
				{
					if (fields.Contains(entry.Key))
						continue;
					PropertyInfo p = SettableProperty(target.GetType(), entry.Key);
					if (p == null)
						Debug.LogWarning(target.GetType().Name + " has no serialized field or settable property '" + entry.Key + "'.");
					else
						p.SetValue(target, Convert(entry.Value, p.PropertyType, p.CanRead ? p.GetValue(target, null) : null), null);
				}
			}
			finally
			{
				s_TreeRoot = previous;
			}
		}

		/// <summary>Unity's serializer never leaves a serialized field of a serializable class, array or list null in an
		/// asset or a scene object: it holds a default one (down to a depth of 7, as serialized data would).</summary>
		internal static void FillNullClasses(object target, int depth)
		{
			if (depth > 7)
				return;
			foreach (FieldInfo f in SerializedFields(target.GetType()))
			{
				Type t = f.FieldType;
				if (t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsPrimitive || t.IsEnum || f.DeclaringType.Assembly == typeof(Object).Assembly)
					continue;
				object value = f.GetValue(target);
				if (value == null)
				{
					try
					{
						value = t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : Activator.CreateInstance(t, true);
					}
					catch (MissingMethodException)
					{
						continue;
					}
					f.SetValue(target, value);
				}
				if (!(value is IList) && !t.IsValueType)
					FillNullClasses(value, depth + 1);
			}
		}

		static PropertyInfo SettableProperty(Type type, string name)
		{
			for (Type t = type; t != null; t = t.BaseType)
			{
				PropertyInfo p = t.GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
				if (p != null && p.CanWrite && p.GetIndexParameters().Length == 0)
					return p;
			}
			return null;
		}

		static void Fill(object target, Dictionary<string, object> data)
		{
			foreach (FieldInfo f in SerializedFields(target.GetType()))
			{
				object raw;
				if (data.TryGetValue(f.Name, out raw))
					f.SetValue(target, Convert(raw, f.FieldType, f.GetValue(target)));
			}
		}

		static object Convert(object raw, Type type, object existing)
		{
			if (type == typeof(string))
				return raw as string ?? (raw == null ? null : raw.ToString());
			if (typeof(Object).IsAssignableFrom(type))
			{
				string path = raw as string;
				if (path == null)
					return existing;
				if (path.Length == 0)
					return null;
				if (path[0] == '#' && s_TreeRoot != null)
					return Engine.FindInTree(s_TreeRoot, path.Substring(1), type);
				// An empty string clears the reference, and a string starting with '@' is looked
				// up through Engine.FindFromRoot instead of Resources; Unity's JsonUtility gives a
				// string in an object-reference field neither meaning.
				if (path[0] == '@')
					return Engine.FindFromRoot(path.Substring(1), type);
				return Resources.Load(path, type);
			}
			if (type.IsEnum)
				return Enum.ToObject(type, long.Parse(NumberText(raw), CultureInfo.InvariantCulture));
			if (type == typeof(bool))
				return raw is bool ? raw : (object)(NumberText(raw) != "0");
			if (type == typeof(char))
				return (char)int.Parse(NumberText(raw), CultureInfo.InvariantCulture);
			if (type == typeof(float) || type == typeof(double))
				return System.Convert.ChangeType(double.Parse(NumberText(raw), CultureInfo.InvariantCulture), type, CultureInfo.InvariantCulture);
			if (type.IsPrimitive || type == typeof(decimal))
				return System.Convert.ChangeType(decimal.Parse(NumberText(raw), NumberStyles.Float, CultureInfo.InvariantCulture), type, CultureInfo.InvariantCulture);
			if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
			{
				Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
				IList items = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
				List<object> source = raw as List<object>;
				if (source != null)
					foreach (object item in source)
						items.Add(Convert(item, element, null));
				if (!type.IsArray)
					return items;
				Array array = Array.CreateInstance(element, items.Count);
				items.CopyTo(array, 0);
				return array;
			}
			Dictionary<string, object> fields = raw as Dictionary<string, object>;
			if (type == typeof(Rect))
			{
				Rect r = existing is Rect ? (Rect)existing : new Rect();
				if (fields != null)
					r = new Rect(Field(fields, "x", r.x), Field(fields, "y", r.y), Field(fields, "width", r.width), Field(fields, "height", r.height));
				return r;
			}
			// A class with no parameterless constructor is still read, its constructor not run.
			object target = existing ?? (type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(type, true) : System.Runtime.Serialization.FormatterServices.GetUninitializedObject(type));
			if (fields != null)
				Fill(target, fields);
			return target;
		}

		static float Field(Dictionary<string, object> fields, string name, float fallback)
		{
			object raw;
			return fields.TryGetValue(name, out raw) ? float.Parse(NumberText(raw), CultureInfo.InvariantCulture) : fallback;
		}

		static string NumberText(object raw)
		{
			if (raw is bool)
				return (bool)raw ? "1" : "0";
			string s = raw as string ?? (raw as JsonReader.Number)?.text;
			if (s == null)
				throw new ArgumentException("JSON value is not a number: " + raw);
			return s;
		}

		/// <summary>A small JSON reader: objects, arrays, strings, numbers (kept as text), true, false, null.</summary>
		internal class JsonReader
		{
			internal class Number
			{
				public string text;
				public override string ToString() { return text; }
			}

			readonly string s;
			int pos;

			public JsonReader(string json) { s = json; }

			public object ReadRoot()
			{
				object value = ReadValue();
				SkipSpace();
				if (pos != s.Length)
					throw Error("unexpected text after the value");
				return value;
			}

			Exception Error(string what) { return new ArgumentException("JSON parse error at " + pos + ": " + what); }

			void SkipSpace()
			{
				while (pos < s.Length && char.IsWhiteSpace(s[pos]))
					pos++;
			}

			object ReadValue()
			{
				SkipSpace();
				if (pos >= s.Length)
					throw Error("unexpected end");
				char c = s[pos];
				if (c == '{')
				{
					pos++;
					Dictionary<string, object> obj = new Dictionary<string, object>();
					SkipSpace();
					if (pos < s.Length && s[pos] == '}')
					{
						pos++;
						return obj;
					}
					while (true)
					{
						SkipSpace();
						string key = ReadString();
						SkipSpace();
						Expect(':');
						obj[key] = ReadValue();
						SkipSpace();
						if (pos < s.Length && s[pos] == ',')
						{
							pos++;
							continue;
						}
						Expect('}');
						return obj;
					}
				}
				if (c == '[')
				{
					pos++;
					List<object> list = new List<object>();
					SkipSpace();
					if (pos < s.Length && s[pos] == ']')
					{
						pos++;
						return list;
					}
					while (true)
					{
						list.Add(ReadValue());
						SkipSpace();
						if (pos < s.Length && s[pos] == ',')
						{
							pos++;
							continue;
						}
						Expect(']');
						return list;
					}
				}
				if (c == '"')
					return ReadString();
				if (Match("true"))
					return true;
				if (Match("false"))
					return false;
				if (Match("null"))
					return null;
				int start = pos;
				while (pos < s.Length && "+-0123456789.eE".IndexOf(s[pos]) >= 0)
					pos++;
				if (start == pos)
					throw Error("unexpected character '" + c + "'");
				return new Number { text = s.Substring(start, pos - start) };
			}

			bool Match(string word)
			{
				if (string.CompareOrdinal(s, pos, word, 0, word.Length) != 0)
					return false;
				pos += word.Length;
				return true;
			}

			void Expect(char c)
			{
				if (pos >= s.Length || s[pos] != c)
					throw Error("expected '" + c + "'");
				pos++;
			}

			string ReadString()
			{
				Expect('"');
				StringBuilder sb = new StringBuilder();
				while (true)
				{
					if (pos >= s.Length)
						throw Error("unterminated string");
					char c = s[pos++];
					if (c == '"')
						return sb.ToString();
					if (c != '\\')
					{
						sb.Append(c);
						continue;
					}
					char e = s[pos++];
					switch (e)
					{
						case 'n': sb.Append('\n'); break;
						case 'r': sb.Append('\r'); break;
						case 't': sb.Append('\t'); break;
						case 'b': sb.Append('\b'); break;
						case 'f': sb.Append('\f'); break;
						case 'u':
							sb.Append((char)int.Parse(s.Substring(pos, 4), NumberStyles.HexNumber));
							pos += 4;
							break;
						default: sb.Append(e); break;
					}
				}
			}
		}
	}
}
