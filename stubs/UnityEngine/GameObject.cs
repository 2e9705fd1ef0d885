// Stand-in for Unity's UnityEngine.GameObject: components, active state, tag, layer, Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		internal bool m_Template;		// a loaded prefab: not in the scene, never gets messages
		internal bool m_DontDestroyOnLoad;
		int m_Layer;
		string m_Tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, new Type[0]) { }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			m_Template = Engine.sBuildingTemplate;
			bool rect = false;
			foreach (Type t in components) if (typeof(RectTransform).IsAssignableFrom(t)) rect = true;
			m_Transform = rect ? new RectTransform() : new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			Engine.RegisterGameObject(this);
			foreach (Type t in components) AddComponent(t);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return m_Transform; } }

		public int layer
		{
			get { return m_Layer; }
			// Any int is stored here, whereas Unity logs an error for a layer outside 0 to 31;
			// physics queries in these stubs shift 1 by this value to test a layer mask.
			set { m_Layer = value; }
		}

		public string tag
		{
			get { return m_Tag; }
			// Any string is stored here, unlike Unity, which throws when the tag is not defined in
			// the project's tag list.
			set { m_Tag = value; }
		}

		public bool CompareTag(string tag) { return m_Tag == tag; }

		public bool activeSelf { get { return m_ActiveSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				if (!m_ActiveSelf) return false;
				Transform p = m_Transform.m_Parent;
				return (object)p == null || p.m_GameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			Engine.OnActiveChanged(this, was);
		}

		// ---- components ----

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			if (typeof(Transform).IsAssignableFrom(componentType))
			{
				if (componentType == typeof(RectTransform) && !(m_Transform is RectTransform)) ReplaceTransform(new RectTransform());
				return m_Transform;
			}
			foreach (object a in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				RequireComponent r = (RequireComponent)a;
				if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			}
			Component c = (Component)Activator.CreateInstance(componentType, true);
			AttachComponent(c);
			Engine.OnComponentAdded(c);
			return c;
		}

		internal void AttachComponent(Component c)
		{
			c.m_GameObject = this;
			m_Components.Add(c);
		}

		internal void ReplaceTransform(Transform t)
		{
			Transform old = m_Transform;
			t.m_GameObject = this;
			t.m_LocalPosition = old.m_LocalPosition;
			t.m_LocalRotation = old.m_LocalRotation;
			t.m_LocalScale = old.m_LocalScale;
			t.m_Parent = old.m_Parent;
			t.m_Children = old.m_Children;
			foreach (Transform ch in t.m_Children) ch.m_Parent = t;
			if ((object)old.m_Parent != null)
			{
				int i = old.m_Parent.m_Children.IndexOf(old);
				old.m_Parent.m_Children[i] = t;
			}
			m_Components[m_Components.IndexOf(old)] = t;
			m_Transform = t;
			old.m_Destroyed = true;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_Components)
			{
				if (c is T) return (T)(object)c;
			}
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
			{
				if (type.IsInstanceOfType(c)) return c;
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> result = new List<T>();
			foreach (Component c in m_Components)
			{
				if (c is T) result.Add((T)(object)c);
			}
			return result.ToArray();
		}

		public Component[] GetComponents(Type type)
		{
			List<Component> result = new List<Component>();
			foreach (Component c in m_Components)
			{
				if (type.IsInstanceOfType(c)) result.Add(c);
			}
			return result.ToArray();
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> result = new List<T>();
			if (includeInactive || activeInHierarchy) CollectInChildren(this, includeInactive, result);
			return result.ToArray();
		}

		static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> result)
		{
			foreach (Component c in go.m_Components)
			{
				if (c is T) result.Add((T)(object)c);
			}
			foreach (Transform ch in go.m_Transform.m_Children)
			{
				if (includeInactive || ch.m_GameObject.m_ActiveSelf) CollectInChildren(ch.m_GameObject, includeInactive, result);
			}
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
			{
				if (!t.m_GameObject.activeInHierarchy) continue;
				T c = t.m_GameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		// ---- messages ----

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			if (activeInHierarchy)
			{
				foreach (Component c in m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if ((object)mb == null || mb.m_Destroyed) continue;
					if (Engine.CallMessage(mb, methodName, value)) received = true;
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// ---- find ----

		// Active scene objects only; "a/b" is a path from a root ("/a/b") or from any object.
		public static GameObject Find(string name)
		{
			if (name == null) return null;
			bool fromRoot = name.StartsWith("/");
			string path = fromRoot ? name.Substring(1) : name;
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (go.name != first || !go.activeInHierarchy) continue;
				if (fromRoot && (object)go.m_Transform.m_Parent != null) continue;
				if (slash < 0) return go;
				Transform t = go.m_Transform.Find(path.Substring(slash + 1));
				if ((object)t != null && t.m_GameObject.activeInHierarchy) return t.m_GameObject;
			}
			return null;
		}
	}
}
