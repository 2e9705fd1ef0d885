// Stand-in for Unity's UnityEngine.JsonUtility: like Unity, public and [SerializeField] fields of
// serializable types (primitives, strings, enums as numbers, arrays, List<T>, [Serializable] classes
// and structs such as Vector3); no dictionaries, no properties.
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
		const BindingFlags kFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		public static string ToJson(object obj) { return ToJson(obj, false); }

		public static string ToJson(object obj, bool prettyPrint)
		{
			if (obj == null) return "";
			StringBuilder sb = new StringBuilder();
			WriteObject(sb, obj, prettyPrint, 0);
			return sb.ToString();
		}

		public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }

		public static object FromJson(string json, Type type)
		{
			if (string.IsNullOrEmpty(json)) return null;
			// Unlike Unity, which throws an ArgumentException for types derived from MonoBehaviour
			// or ScriptableObject (they need FromJsonOverwrite), this creates an instance of any
			// type.
			object target = type.IsValueType ? Activator.CreateInstance(type) : Activator.CreateInstance(type, true);
			Dictionary<string, object> node = new Parser(json).ParseRoot() as Dictionary<string, object>;
			if (node == null) throw new ArgumentException("JSON parse error: the root is not an object.");
			return Fill(target, node);
		}

		static IEnumerable<FieldInfo> Fields(Type type)
		{
			List<Type> chain = new List<Type>();
			for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType) && t != typeof(Object)
				&& t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
				chain.Insert(0, t);
			foreach (Type t in chain)
			{
				foreach (FieldInfo f in t.GetFields(kFields))
				{
					if (Cloner.IsSerialized(f)) yield return f;
				}
			}
		}

		// ---- writing ----

		static void Indent(StringBuilder sb, bool pretty, int depth)
		{
			if (!pretty) return;
			sb.Append('\n');
			sb.Append(' ', depth * 4);
		}

		static void WriteObject(StringBuilder sb, object obj, bool pretty, int depth)
		{
			sb.Append('{');
			bool first = true;
			foreach (FieldInfo f in Fields(obj.GetType()))
			{
				if (!first) sb.Append(',');
				first = false;
				Indent(sb, pretty, depth + 1);
				WriteString(sb, f.Name);
				sb.Append(pretty ? ": " : ":");
				WriteValue(sb, f.GetValue(obj), f.FieldType, pretty, depth + 1);
			}
			if (!first) Indent(sb, pretty, depth);
			sb.Append('}');
		}

		static void WriteValue(StringBuilder sb, object v, Type type, bool pretty, int depth)
		{
			if (typeof(Object).IsAssignableFrom(type))
			{
				Object o = v as Object;
				sb.Append("{\"instanceID\":").Append((object)o == null ? 0 : o.GetInstanceID()).Append('}');
				return;
			}
			if (type == typeof(string)) { WriteString(sb, (string)v ?? ""); return; }
			if (type == typeof(bool)) { sb.Append((bool)v ? "true" : "false"); return; }
			if (type.IsEnum) { sb.Append(System.Convert.ToInt64(v).ToString(CultureInfo.InvariantCulture)); return; }
			if (type == typeof(float)) { sb.Append(((float)v).ToString("R", CultureInfo.InvariantCulture)); return; }
			if (type == typeof(double)) { sb.Append(((double)v).ToString("R", CultureInfo.InvariantCulture)); return; }
			if (type == typeof(char)) { sb.Append((int)(char)v); return; }
			if (type.IsPrimitive) { sb.Append(System.Convert.ToString(v, CultureInfo.InvariantCulture)); return; }
			if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
			{
				Type et = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
				sb.Append('[');
				bool first = true;
				if (v != null)
				{
					foreach (object item in (IEnumerable)v)
					{
						if (!first) sb.Append(',');
						first = false;
						Indent(sb, pretty, depth + 1);
						WriteValue(sb, item, et, pretty, depth + 1);
					}
				}
				if (!first) Indent(sb, pretty, depth);
				sb.Append(']');
				return;
			}
			// A null field of a class type is written as a default instance, as in Unity; but
			// Unity stops nesting at a depth of ten, while this recursion has no limit.
			if (v == null) v = type.IsValueType ? Activator.CreateInstance(type) : Activator.CreateInstance(type, true);
			WriteObject(sb, v, pretty, depth);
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
					case '\b': sb.Append("\\b"); break;
					case '\f': sb.Append("\\f"); break;
					default:
						if (c < 0x20) sb.Append("\\u").Append(((int)c).ToString("x4"));
						else sb.Append(c);
						break;
				}
			}
			sb.Append('"');
		}

		// ---- reading ----

		static object Fill(object target, Dictionary<string, object> node)
		{
			foreach (FieldInfo f in Fields(target.GetType()))
			{
				object v;
				if (!node.TryGetValue(f.Name, out v)) continue;
				if (typeof(Object).IsAssignableFrom(f.FieldType)) continue;
				f.SetValue(target, Convert(v, f.FieldType, f.GetValue(target)));
			}
			return target;
		}

		static object Convert(object v, Type type, object current)
		{
			if (type == typeof(string)) return v == null ? null : (v is string ? (string)v : v.ToString());
			if (type == typeof(bool)) return v is bool ? (bool)v : (v is string && ((string)v == "true"));
			if (type.IsEnum)
			{
				if (v is string && !IsNumber((string)v)) return Enum.Parse(type, (string)v);
				return Enum.ToObject(type, (long)ToDouble(v));
			}
			if (type.IsPrimitive)
			{
				if (type == typeof(char)) return (char)(int)ToDouble(v);
				if (type == typeof(float) || type == typeof(double)) return System.Convert.ChangeType(ToDouble(v), type, CultureInfo.InvariantCulture);
				long l;
				if (v is Num && long.TryParse(((Num)v).text, NumberStyles.Integer, CultureInfo.InvariantCulture, out l))
					return System.Convert.ChangeType(l, type, CultureInfo.InvariantCulture);
				return System.Convert.ChangeType(Math.Truncate(ToDouble(v)), type, CultureInfo.InvariantCulture);
			}
			if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
			{
				Type et = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
				List<object> items = v as List<object> ?? new List<object>();
				if (type.IsArray)
				{
					Array a = Array.CreateInstance(et, items.Count);
					for (int i = 0; i < items.Count; i++) a.SetValue(Convert(items[i], et, null), i);
					return a;
				}
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object item in items) list.Add(Convert(item, et, null));
				return list;
			}
			Dictionary<string, object> node = v as Dictionary<string, object>;
			object target = current ?? (type.IsValueType ? Activator.CreateInstance(type) : Activator.CreateInstance(type, true));
			if (node == null) return target;
			return Fill(target, node);
		}

		static bool IsNumber(string s)
		{
			double d;
			return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d);
		}

		static double ToDouble(object v)
		{
			if (v is Num) v = ((Num)v).text;
			if (v is bool) return (bool)v ? 1 : 0;
			double d;
			if (v is string && double.TryParse((string)v, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return d;
			return 0;
		}

		class Num
		{
			public string text;
			public Num(string t) { text = t; }
			public override string ToString() { return text; }
		}

		class Parser
		{
			string s;
			int i;

			public Parser(string json) { s = json; }

			public object ParseRoot()
			{
				object v = Value();
				Skip();
				return v;
			}

			void Skip()
			{
				while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
			}

			Exception Error() { return new ArgumentException("JSON parse error at " + i); }

			object Value()
			{
				Skip();
				if (i >= s.Length) throw Error();
				char c = s[i];
				if (c == '{')
				{
					i++;
					Dictionary<string, object> d = new Dictionary<string, object>();
					Skip();
					if (i < s.Length && s[i] == '}') { i++; return d; }
					while (true)
					{
						Skip();
						if (i >= s.Length || s[i] != '"') throw Error();
						string key = String();
						Skip();
						if (i >= s.Length || s[i] != ':') throw Error();
						i++;
						d[key] = Value();
						Skip();
						if (i < s.Length && s[i] == ',') { i++; continue; }
						if (i < s.Length && s[i] == '}') { i++; return d; }
						throw Error();
					}
				}
				if (c == '[')
				{
					i++;
					List<object> list = new List<object>();
					Skip();
					if (i < s.Length && s[i] == ']') { i++; return list; }
					while (true)
					{
						list.Add(Value());
						Skip();
						if (i < s.Length && s[i] == ',') { i++; continue; }
						if (i < s.Length && s[i] == ']') { i++; return list; }
						throw Error();
					}
				}
				if (c == '"') return String();
				if (s.Length - i >= 4 && string.CompareOrdinal(s, i, "true", 0, 4) == 0) { i += 4; return true; }
				if (s.Length - i >= 5 && string.CompareOrdinal(s, i, "false", 0, 5) == 0) { i += 5; return false; }
				if (s.Length - i >= 4 && string.CompareOrdinal(s, i, "null", 0, 4) == 0) { i += 4; return null; }
				int start = i;
				while (i < s.Length && "+-.0123456789eE".IndexOf(s[i]) >= 0) i++;
				if (start == i) throw Error();
				return new Num(s.Substring(start, i - start));
			}

			string String()
			{
				i++;
				StringBuilder sb = new StringBuilder();
				while (i < s.Length && s[i] != '"')
				{
					char c = s[i++];
					if (c != '\\') { sb.Append(c); continue; }
					char e = s[i++];
					switch (e)
					{
						case 'n': sb.Append('\n'); break;
						case 'r': sb.Append('\r'); break;
						case 't': sb.Append('\t'); break;
						case 'b': sb.Append('\b'); break;
						case 'f': sb.Append('\f'); break;
						case 'u': sb.Append((char)int.Parse(s.Substring(i, 4), NumberStyles.HexNumber)); i += 4; break;
						default: sb.Append(e); break;
					}
				}
				if (i >= s.Length) throw Error();
				i++;
				return sb.ToString();
			}
		}
	}
}
