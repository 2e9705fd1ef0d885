// Stand-in for Unity's prefab assets: reads a view file (DESIGN.md "Views") into a template
// hierarchy that is not in the scene and gets no messages; Instantiate copies it into the scene.
//   path  Component Component{field=value;field=value} inactive pos=x,y,z layer=N tag=T   # comment
// "." is the root; parents are made on the way. A value is parsed by the field's type: numbers,
// bool, string, enum, Vector2/3/4 and Color as "x,y,z", a GameObject/Component as a node path
// ("." for the root; "path[1]" for the node's second component of the field's type), art (Mesh,
// Material, Texture...) as its blank placeholder named by the value; arrays and lists take items
// separated by '|'. A path with spaces is written in double quotes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	internal static class ViewLoader
	{
		class PendingRef
		{
			public object target;
			public MemberInfo member;
			public Type type;
			public string value;
		}

		public static GameObject Load(string file, string rootName)
		{
			string[] lines = File.ReadAllLines(file);
			bool rect = false;
			// The root gets a RectTransform only if a "." line names one, and the same flag gives
			// every node made later one too, so a view's nodes are either all RectTransform or all
			// plain Transform.
			foreach (string raw in lines)
			{
				List<string> tokens = Tokenize(raw);
				if (tokens.Count > 0 && tokens[0] == ".")
				{
					foreach (string t in tokens) if (t == "RectTransform" || t.StartsWith("RectTransform{")) rect = true;
				}
			}
			// The flag stays set for the whole build and is put back in finally, also when a bad
			// line throws.
			bool was = Engine.sBuildingTemplate;
			Engine.sBuildingTemplate = true;
			try
			{
				GameObject root = NewNode(rootName, rect);
				HashSet<Transform> declared = new HashSet<Transform>();
				List<PendingRef> refs = new List<PendingRef>();
				List<GameObject> inactive = new List<GameObject>();
				int lineNo = 0;
				foreach (string raw in lines)
				{
					lineNo++;
					List<string> tokens = Tokenize(raw);
					if (tokens.Count == 0) continue;
					Transform node = Resolve(root.transform, tokens[0], declared, rect);
					for (int i = 1; i < tokens.Count; i++)
					{
						string tok = tokens[i];
						if (tok == "inactive") inactive.Add(node.gameObject);
						else if (tok.StartsWith("pos=")) node.localPosition = (Vector3)ParseValue(tok.Substring(4), typeof(Vector3));
						else if (tok.StartsWith("layer=")) node.gameObject.layer = int.Parse(tok.Substring(6), CultureInfo.InvariantCulture);
						else if (tok.StartsWith("tag=")) node.gameObject.tag = tok.Substring(4);
						else AddComponent(node.gameObject, tok, refs, file, lineNo);
					}
				}
				// Node and component references wait until every line is read, so a field may name
				// a node declared further down the file.
				foreach (PendingRef r in refs)
				{
					SetMember(r.target, r.member, ResolveRef(root, r.type, r.value, file));
				}
				foreach (GameObject go in inactive) go.SetActive(false);
				return root;
			}
			finally
			{
				Engine.sBuildingTemplate = was;
			}
		}

		static GameObject NewNode(string name, bool rect)
		{
			return rect ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
		}

		static List<string> Tokenize(string line)
		{
			List<string> tokens = new List<string>();
			int depth = 0;
			System.Text.StringBuilder cur = new System.Text.StringBuilder();
			bool quoted = false;
			foreach (char c in line)
			{
				// a token in double quotes may hold spaces, e.g. a node named "Sliding Area"
				if (c == '"' && depth == 0) { quoted = !quoted; continue; }
				if (quoted) { cur.Append(c); continue; }
				if (c == '#' && depth == 0) break;
				if (c == '{') depth++;
				if (c == '}') depth--;
				if (char.IsWhiteSpace(c) && depth == 0)
				{
					if (cur.Length > 0) { tokens.Add(cur.ToString()); cur.Length = 0; }
					continue;
				}
				cur.Append(c);
			}
			if (cur.Length > 0) tokens.Add(cur.ToString());
			return tokens;
		}

		// Intermediate parts reuse the last child of that name; the last part makes a new node unless
		// the node was only made on the way so far.
		static Transform Resolve(Transform root, string path, HashSet<Transform> declared, bool rect)
		{
			if (path == ".") { declared.Add(root); return root; }
			string[] parts = path.Split('/');
			Transform t = root;
			for (int i = 0; i < parts.Length; i++)
			{
				bool last = i == parts.Length - 1;
				Transform found = null;
				for (int c = t.childCount - 1; c >= 0; c--)
				{
					if (t.GetChild(c).name == parts[i]) { found = t.GetChild(c); break; }
				}
				// A repeated last part makes a new sibling of the same name: "A/B" twice gives two
				// B under A, and a later "A/B/C" goes under the newer B because children are
				// searched from the end.
				if ((object)found == null || (last && declared.Contains(found)))
				{
					GameObject go = NewNode(parts[i], rect);
					go.transform.SetParent(t, false);
					found = go.transform;
				}
				t = found;
			}
			declared.Add(t);
			return t;
		}

		static void AddComponent(GameObject go, string token, List<PendingRef> refs, string file, int lineNo)
		{
			string name = token, body = null;
			int brace = token.IndexOf('{');
			if (brace >= 0)
			{
				name = token.Substring(0, brace);
				body = token.Substring(brace + 1).TrimEnd('}');
			}
			Type type = FindComponentType(name);
			if (type == null) throw new Exception(file + ":" + lineNo + ": no component class " + name);
			Component c = go.AddComponent(type);
			if (body == null) return;
			foreach (string pair in body.Split(';'))
			{
				if (pair.Trim().Length == 0) continue;
				int eq = pair.IndexOf('=');
				if (eq < 0) throw new Exception(file + ":" + lineNo + ": bad field " + pair);
				string field = pair.Substring(0, eq).Trim();
				string value = pair.Substring(eq + 1).Trim();
				if (value.Length >= 2 && value[0] == '"' && value[value.Length - 1] == '"') value = value.Substring(1, value.Length - 2);
				MemberInfo m = FindMember(type, field);
				if (m == null) throw new Exception(file + ":" + lineNo + ": " + type.Name + " has no field " + field);
				Type mt = m is FieldInfo ? ((FieldInfo)m).FieldType : ((PropertyInfo)m).PropertyType;
				if (IsRefType(mt))
				{
					PendingRef r = new PendingRef();
					r.target = c; r.member = m; r.type = mt; r.value = value;
					refs.Add(r);
				}
				else SetMember(c, m, ParseValue(value, mt));
			}
		}

		static bool IsRefType(Type t)
		{
			if (t.IsArray) t = t.GetElementType();
			else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) t = t.GetGenericArguments()[0];
			return typeof(GameObject).IsAssignableFrom(t) || typeof(Component).IsAssignableFrom(t);
		}

		static MemberInfo FindMember(Type type, string name)
		{
			for (Type t = type; t != null; t = t.BaseType)
			{
				BindingFlags f = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				FieldInfo fi = t.GetField(name, f);
				if (fi != null) return fi;
				PropertyInfo pi = t.GetProperty(name, f);
				if (pi != null && pi.CanWrite) return pi;
			}
			return null;
		}

		static void SetMember(object target, MemberInfo m, object value)
		{
			if (m is FieldInfo) ((FieldInfo)m).SetValue(target, value);
			else ((PropertyInfo)m).SetValue(target, value, null);
		}

		static object ResolveRef(GameObject root, Type type, string value, string file)
		{
			if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
			{
				Type et = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
				string[] items = value.Length == 0 ? new string[0] : value.Split('|');
				IList list = type.IsArray ? (IList)Array.CreateInstance(et, items.Length) : (IList)Activator.CreateInstance(type);
				for (int i = 0; i < items.Length; i++)
				{
					object o = ResolveRef(root, et, items[i].Trim(), file);
					if (type.IsArray) list[i] = o; else list.Add(o);
				}
				return list;
			}
			if (value.Length == 0 || value == "null") return null;
			// "path[i]": the node's i-th component of the field's type (0 is the first)
			int index = 0;
			if (value.EndsWith("]"))
			{
				int open = value.LastIndexOf('[');
				index = int.Parse(value.Substring(open + 1, value.Length - open - 2), CultureInfo.InvariantCulture);
				value = value.Substring(0, open);
			}
			Transform t = value == "." ? root.transform : root.transform.Find(value);
			if ((object)t == null) throw new Exception(file + ": no node " + value);
			if (type == typeof(GameObject)) return t.gameObject;
			Component[] all = t.gameObject.GetComponents(type);
			Component c = index < all.Length ? all[index] : null;
			if ((object)c == null) throw new Exception(file + ": node " + value + " has no " + type.Name);
			return c;
		}

		internal static object ParseValue(string value, Type type)
		{
			CultureInfo ci = CultureInfo.InvariantCulture;
			if (type == typeof(string)) return value;
			if (type == typeof(bool)) return value == "true" || value == "True" || value == "1";
			if (type.IsEnum) return Enum.Parse(type, value, true);
			if (type == typeof(int)) return int.Parse(value, ci);
			if (type == typeof(float)) return float.Parse(value.TrimEnd('f'), ci);
			if (type.IsPrimitive) return Convert.ChangeType(value.TrimEnd('f'), type, ci);
			if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
			{
				Type et = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
				string[] items = value.Length == 0 ? new string[0] : value.Split('|');
				IList list = type.IsArray ? (IList)Array.CreateInstance(et, items.Length) : (IList)Activator.CreateInstance(type);
				for (int i = 0; i < items.Length; i++)
				{
					object o = ParseValue(items[i].Trim(), et);
					if (type.IsArray) list[i] = o; else list.Add(o);
				}
				return list;
			}
			// art (mesh, material, texture...): the blank placeholder named by the value
			if (typeof(Object).IsAssignableFrom(type)) return Resources.Load(value, type);
			float[] n = Numbers(value);
			if (type == typeof(Vector2)) return new Vector2(At(n, 0), At(n, 1));
			if (type == typeof(Vector3)) return new Vector3(At(n, 0), At(n, 1), At(n, 2));
			if (type == typeof(Vector4)) return new Vector4(At(n, 0), At(n, 1), At(n, 2), At(n, 3));
			if (type == typeof(Quaternion)) return Quaternion.Euler(At(n, 0), At(n, 1), At(n, 2));
			// Missing numbers read as 0, but a Color given only "r,g,b" gets alpha 1.
			if (type == typeof(Color)) return new Color(At(n, 0), At(n, 1), At(n, 2), n.Length > 3 ? n[3] : 1f);
			if (type == typeof(Rect)) return new Rect(At(n, 0), At(n, 1), At(n, 2), At(n, 3));
			throw new Exception("cannot parse a " + type.Name + " from a view: " + value);
		}

		static float[] Numbers(string value)
		{
			string[] parts = value.Split(',');
			float[] n = new float[parts.Length];
			for (int i = 0; i < parts.Length; i++) n[i] = float.Parse(parts[i].Trim().TrimEnd('f'), CultureInfo.InvariantCulture);
			return n;
		}

		static float At(float[] n, int i) { return i < n.Length ? n[i] : 0f; }

		static Dictionary<string, Type> sTypes = new Dictionary<string, Type>();

		// by simple name over the loaded assemblies: global namespace first, then UnityEngine,
		// UnityEngine.UI, then any other namespace; a full name is also accepted
		internal static Type FindComponentType(string name)
		{
			Type found;
			if (sTypes.TryGetValue(name, out found)) return found;
			Type best = null;
			int bestRank = int.MaxValue;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = a.GetTypes(); }
				catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (Type t in types)
				{
					if (t == null || !typeof(Component).IsAssignableFrom(t)) continue;
					if (t.Name != name && t.FullName != name) continue;
					// Example: for "Text", a type named Text with no namespace beats
					// UnityEngine.UI.Text, and a name equal to a type's FullName ranks -1 and wins
					// over any simple-name match.
					int rank = t.FullName == name ? -1 : string.IsNullOrEmpty(t.Namespace) ? 0 : t.Namespace == "UnityEngine" ? 1 : t.Namespace == "UnityEngine.UI" ? 2 : 3;
					if (rank < bestRank) { best = t; bestRank = rank; }
				}
			}
			// A name that finds no type is not cached, so each later lookup of it scans the
			// assemblies again.
			if (best != null) sTypes[name] = best;
			return best;
		}
	}
}
