// Stand-in for Unity's Instantiate: copies a GameObject hierarchy with its components. Like Unity, a
// game script copies its serialized fields (public or [SerializeField], of serializable types); an
// engine component copies all its state. References to objects inside the copied hierarchy point
// to their copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		const BindingFlags kFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		class Context
		{
			public Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			public Dictionary<object, object> plain = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
		}

		public static Object Clone(Object original, Transform parent, bool worldStays, bool setPose, Vector3 pos, Quaternion rot)
		{
			if ((object)original == null || original.m_Destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject;
			if ((object)src == null && original is Component) src = ((Component)original).m_GameObject;
			if ((object)src == null)
			{
				Object asset = CloneAsset(original);
				asset.name = original.name + "(Clone)";
				return asset;
			}

			Context ctx = new Context();
			GameObject copy;
			Engine.sSuspend++;
			bool building = Engine.sBuildingTemplate;
			Engine.sBuildingTemplate = false;
			try
			{
				copy = CreateTree(src, ctx);
				CopyTree(src, ctx);
				copy.name = src.name + "(Clone)";
				Transform t = copy.m_Transform, st = src.m_Transform;
				if (setPose)
				{
					t.SetParent(parent, false);
					t.position = pos;
					t.rotation = rot;
				}
				else if ((object)parent == null)
				{
					if ((object)st.m_Parent != null)
					{
						t.position = st.position;
						t.rotation = st.rotation;
					}
				}
				else if (worldStays)
				{
					t.position = st.position;
					t.rotation = st.rotation;
					t.SetParent(parent, true);
				}
				else t.SetParent(parent, false);
			}
			finally
			{
				Engine.sSuspend--;
				Engine.sBuildingTemplate = building;
			}
			if (!copy.m_Template) Engine.ActivateTree(copy);
			return ctx.map[original];
		}

		static GameObject CreateTree(GameObject src, Context ctx)
		{
			GameObject go = new GameObject(src.name);
			ctx.map[src] = go;
			go.m_ActiveSelf = src.m_ActiveSelf;
			go.layer = src.layer;
			go.tag = src.tag;
			if (src.m_Transform is RectTransform) go.ReplaceTransform(new RectTransform());
			ctx.map[src.m_Transform] = go.m_Transform;
			foreach (Component c in src.m_Components)
			{
				if (c is Transform) continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				go.AttachComponent(nc);
				ctx.map[c] = nc;
			}
			foreach (Transform ch in src.m_Transform.m_Children)
			{
				GameObject cc = CreateTree(ch.m_GameObject, ctx);
				cc.m_Transform.m_Parent = go.m_Transform;
				go.m_Transform.m_Children.Add(cc.m_Transform);
			}
			return go;
		}

		static void CopyTree(GameObject src, Context ctx)
		{
			GameObject go = (GameObject)ctx.map[src];
			Transform st = src.m_Transform, t = go.m_Transform;
			t.m_LocalPosition = st.m_LocalPosition;
			t.m_LocalRotation = st.m_LocalRotation;
			t.m_EulerHint = st.m_EulerHint;
			t.m_EulerHintRotation = st.m_EulerHintRotation;
			t.m_HasEulerHint = st.m_HasEulerHint;
			t.m_LocalScale = st.m_LocalScale;
			if (st is RectTransform) CopyFields(st, t, typeof(RectTransform), ctx, true);
			foreach (Component c in src.m_Components)
			{
				if (c is Transform) continue;
				Component nc = (Component)ctx.map[c];
				if (c is Behaviour) ((Behaviour)nc).m_Enabled = ((Behaviour)c).m_Enabled;
				CopyComponent(c, nc, ctx);
				MonoBehaviour mb = nc as MonoBehaviour;
				if ((object)mb != null) Engine.RegisterBehaviour(mb);
			}
			foreach (Transform ch in st.m_Children) CopyTree(ch.m_GameObject, ctx);
		}

		static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

		static void CopyComponent(Component src, Component dst, Context ctx)
		{
			for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				CopyFields(src, dst, t, ctx, IsEngineType(t));
			}
		}

		// engine: every field; game: Unity's serialized fields only
		static void CopyFields(object src, object dst, Type t, Context ctx, bool engine)
		{
			foreach (FieldInfo f in t.GetFields(kFields))
			{
				if (f.IsLiteral) continue;
				if (!engine && !IsSerialized(f)) continue;
				object v = f.GetValue(src);
				f.SetValue(dst, CopyValue(v, f.FieldType, ctx, engine));
			}
		}

		internal static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
			if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) return false;
			return IsSerializableType(f.FieldType);
		}

		internal static bool IsSerializableType(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableElement(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableElement(t.GetGenericArguments()[0]);
			return IsSerializableElement(t);
		}

		static bool IsSerializableElement(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
			if (typeof(Object).IsAssignableFrom(t)) return true;
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface || t.IsGenericType) return false;
			if (t.IsArray) return false;
			// Any type marked [Serializable] passes, including framework structs such as decimal
			// or DateTime, so this stub copies such fields of a game script, which Unity's
			// serializer does not.
			return t.IsDefined(typeof(SerializableAttribute), false);
		}

		static object CopyValue(object v, Type declared, Context ctx, bool engine)
		{
			// A null stays null here, while Unity's serializer fills a null field of a
			// [Serializable] class type with a new default instance when it copies.
			if (v == null) return null;
			Object o = v as Object;
			if ((object)o != null)
			{
				Object mapped;
				return ctx.map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || v is decimal) return v;
			if (v is Delegate) return null;
			object done;
			// A second reference to an object already copied gets that same copy, so shared
			// objects stay shared and cycles end; Unity's plain serializer gives each field its
			// own separate copy.
			if (!t.IsValueType && ctx.plain.TryGetValue(v, out done)) return done;
			if (t.IsArray)
			{
				Array a = (Array)v;
				Type et = t.GetElementType();
				if (a.Rank != 1 || typeof(Delegate).IsAssignableFrom(et)) return Array.CreateInstance(et, new int[a.Rank]);
				Array na = Array.CreateInstance(et, a.Length);
				ctx.plain[v] = na;
				for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), et, ctx, engine), i);
				return na;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(t);
				ctx.plain[v] = list;
				Type et = t.GetGenericArguments()[0];
				if (typeof(Delegate).IsAssignableFrom(et)) return list;
				foreach (object item in (IList)v) list.Add(CopyValue(item, et, ctx, engine));
				return list;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
			{
				IDictionary dict = (IDictionary)Activator.CreateInstance(t);
				ctx.plain[v] = dict;
				Type vt = t.GetGenericArguments()[1];
				if (typeof(Delegate).IsAssignableFrom(vt)) return dict;
				foreach (DictionaryEntry e in (IDictionary)v) dict[e.Key] = CopyValue(e.Value, vt, ctx, engine);
				return dict;
			}
			// engine types copy their own plain objects; game types only [Serializable] ones
			bool deep = IsEngineType(t) || (!t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly);
			if (!deep) return v;
			if (t.IsValueType && IsEngineType(t)) return v;
			object n = RuntimeHelpers.GetUninitializedObject(t);
			if (!t.IsValueType) ctx.plain[v] = n;
			bool eng = IsEngineType(t);
			for (Type bt = t; bt != null && bt != typeof(object) && bt != typeof(ValueType); bt = bt.BaseType)
			{
				foreach (FieldInfo f in bt.GetFields(kFields))
				{
					if (f.IsLiteral) continue;
					object fv = f.GetValue(v);
					// A non-serialized field of a nested game object keeps the original's value,
					// shared by reference, with delegates set to null; Unity does not carry such
					// fields over to the copy at all.
					if (!eng && !IsSerialized(f)) { f.SetValue(n, fv is Delegate ? null : fv); continue; }
					f.SetValue(n, CopyValue(fv, f.FieldType, ctx, eng));
				}
			}
			return n;
		}

		// Materials, textures and other assets: a copy of all their state.
		internal static Object CloneAsset(Object original)
		{
			Type t = original.GetType();
			Context ctx = new Context();
			Object copy = (Object)RuntimeHelpers.GetUninitializedObject(t);
			for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
			{
				bool eng = IsEngineType(bt);
				foreach (FieldInfo f in bt.GetFields(kFields))
				{
					if (f.IsLiteral) continue;
					object fv = f.GetValue(original);
					if (!eng && !IsSerialized(f)) { f.SetValue(copy, fv is Delegate ? null : fv); continue; }
					f.SetValue(copy, CopyValue(fv, f.FieldType, ctx, eng));
				}
			}
			copy.NewInstanceID();
			copy.m_Destroyed = false;
			return copy;
		}
	}
}
