// Stand-in for Unity's player loop: the host and the tests run frames of a fixed step through
// Engine. Per frame: input, Start of new behaviours, fixed steps (FixedUpdate, PhysicsStep,
// WaitForFixedUpdate), UI clicks, Update, coroutines, Invoke, LateUpdate, OnGUI, WaitForEndOfFrame,
// then the objects given to Destroy are destroyed. Quit sends OnApplicationQuit, as the player's quit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Length of one frame in unscaled seconds.</summary>
		public static float FrameTime = 1f / 30f;

		/// <summary>Raised once a fixed step, after FixedUpdate (triggers are raised from here).</summary>
		public static event Action PhysicsStep;

		/// <summary>Raised once a frame after Update, coroutines and Invoke, before LateUpdate: Animator and Animation advance here.</summary>
		internal static event Action AnimationStep;

		/// <summary>Host name -> address used by web requests (e.g. a fixed server name -> 127.0.0.1).</summary>
		public static Dictionary<string, string> HostMap = new Dictionary<string, string>();

		/// <summary>Exceptions thrown by game code called from the loop (logged and swallowed, like Unity).</summary>
		public static List<Exception> Exceptions = new List<Exception>();

		internal const int WaitNone = 0, WaitFrame = 1, WaitSeconds = 2, WaitFixed = 3, WaitEndOfFrame = 4, WaitChild = 5;

		internal static bool sBuildingTemplate;
		internal static int sSuspend;

		static List<GameObject> sObjects = new List<GameObject>();
		static List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();
		static List<MonoBehaviour> sStartQueue = new List<MonoBehaviour>();
		static List<Coroutine> sCoroutines = new List<Coroutine>();
		static List<InvokeEntry> sInvokes = new List<InvokeEntry>();
		static List<DestroyEntry> sDestroyQueue = new List<DestroyEntry>();
		static bool sDirty;

		class InvokeEntry
		{
			public MonoBehaviour mb;
			public string name;
			public double due;
			public float rate;
			public bool cancelled;
		}

		class DestroyEntry
		{
			public Object obj;
			public double due;
		}

		// ---- running ----

		public static void RunFrames(int n)
		{
			for (int i = 0; i < n; i++) Step();
		}

		public static void RunSeconds(float s)
		{
			int n = (int)Math.Ceiling(s / FrameTime - 1e-4);
			RunFrames(n);
		}

		/// <summary>The player quits (the host's quit): OnApplicationQuit to every live behaviour, as Unity does.</summary>
		public static void Quit()
		{
			CallAll("OnApplicationQuit");
		}

		/// <summary>Destroys every object, clears the queues, sets time to 0 and reseeds Random.</summary>
		public static void Reset()
		{
			foreach (GameObject go in sObjects.ToArray())
			{
				if (!go.m_Destroyed && (object)go.m_Transform.m_Parent == null) DestroyNow(go);
			}
			sObjects.Clear();
			sBehaviours.Clear();
			sStartQueue.Clear();
			sCoroutines.Clear();
			sInvokes.Clear();
			sDestroyQueue.Clear();
			sSuspend = 0;
			sBuildingTemplate = false;
			Time.Reset();
			Random.InitState(Random.DefaultSeed);
			Input.Reset();
			Resources.ClearCache();
			SceneManagement.SceneManager.Reset();
			Exceptions.Clear();
		}

		static void Step()
		{
			// Every frame advances time by the same FrameTime; in Unity a frame's delta time is
			// measured, varies from frame to frame and is capped by Time.maximumDeltaTime.
			float dt = FrameTime;
			Time.sFrameCount++;
			Time.sUnscaledDeltaTime = dt;
			Time.sUnscaledTime += dt;
			Time.sDeltaTime = dt * Time.timeScale;
			Time.sTime += Time.sDeltaTime;
			Input.BeginFrame();

			RunStarts();
			double fdt = Time.fixedDeltaTime;
			int steps = 0;
			while (fdt > 0 && Time.sFixedTime + fdt <= Time.sTime + 1e-7)
			{
				// Past 20 fixed steps in one frame, the fixed clock jumps to Time.time and the
				// steps left are dropped; Unity bounds the catch-up through Time.maximumDeltaTime
				// instead.
				if (++steps > 20) { Time.sFixedTime = Time.sTime; break; }
				Time.sFixedTime += fdt;
				Time.sInFixedStep = true;
				try
				{
					RunStarts();
					CallAll("FixedUpdate");
					if (PhysicsStep != null) PhysicsStep();
					ResumeCoroutines(WaitFixed);
				}
				finally { Time.sInFixedStep = false; }
			}

			RunStarts();
			// UI pointer events go out here before every Update; in Unity the EventSystem
			// component sends them from its own Update, among the other behaviours' Updates.
			Input.DispatchPointerEvents();
			CallAll("Update");
			ResumeCoroutines(WaitFrame);
			RunInvokes();
			if (AnimationStep != null) AnimationStep();
			CallAll("LateUpdate");
			// OnGUI is called once a frame here, with no GUI event behind it; Unity calls it
			// several times a frame, once for each GUI event such as layout and repaint.
			CallAll("OnGUI");
			ResumeCoroutines(WaitEndOfFrame);
			ProcessDestroys();
			Compact();
		}

		// ---- registry ----

		internal static void RegisterGameObject(GameObject go)
		{
			if (!go.m_Template) sObjects.Add(go);
		}

		internal static GameObject[] SceneObjects()
		{
			List<GameObject> result = new List<GameObject>(sObjects.Count);
			foreach (GameObject go in sObjects)
			{
				if (!go.m_Destroyed && !go.m_Template) result.Add(go);
			}
			return result.ToArray();
		}

		internal static void RegisterBehaviour(MonoBehaviour mb)
		{
			if (!mb.m_GameObject.m_Template) sBehaviours.Add(mb);
		}

		static void Compact()
		{
			if (!sDirty) return;
			sDirty = false;
			sObjects.RemoveAll(go => go.m_Destroyed);
			sBehaviours.RemoveAll(mb => mb.m_Destroyed);
			sCoroutines.RemoveAll(co => co.m_Done);
			sInvokes.RemoveAll(e => e.cancelled);
		}

		// ---- lifecycle ----

		internal static void OnComponentAdded(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb == null || c.m_GameObject.m_Template) return;
			RegisterBehaviour(mb);
			if (sSuspend == 0 && c.m_GameObject.activeInHierarchy) Activate(mb);
		}

		static void Activate(MonoBehaviour mb)
		{
			if (!mb.m_Awoken)
			{
				mb.m_Awoken = true;
				CallMessage(mb, "Awake", null);
			}
			if (mb.m_Enabled && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy) Enable(mb);
		}

		static void Enable(MonoBehaviour mb)
		{
			if (mb.m_EnableCalled) return;
			mb.m_EnableCalled = true;
			CallMessage(mb, "OnEnable", null);
			if (!mb.m_Started && !sStartQueue.Contains(mb)) sStartQueue.Add(mb);
		}

		static void Disable(MonoBehaviour mb)
		{
			if (!mb.m_EnableCalled) return;
			mb.m_EnableCalled = false;
			CallMessage(mb, "OnDisable", null);
		}

		internal static void OnBehaviourEnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if ((object)mb == null || (object)mb.m_GameObject == null || mb.m_GameObject.m_Template || mb.m_Destroyed || sSuspend > 0) return;
			if (!mb.m_GameObject.activeInHierarchy) return;
			if (mb.m_Enabled) Activate(mb);
			else Disable(mb);
		}

		internal static void OnActiveChanged(GameObject go, bool wasActiveInHierarchy)
		{
			if (go.m_Template || go.m_Destroyed || sSuspend > 0) return;
			bool now = go.activeInHierarchy;
			if (now == wasActiveInHierarchy) return;
			if (now) ActivateTree(go);
			else DeactivateTree(go);
		}

		internal static void ActivateTree(GameObject go)
		{
			if (!go.activeInHierarchy || go.m_Destroyed) return;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb == null || mb.m_Destroyed) continue;
				if (!go.activeInHierarchy) return;
				Activate(mb);
			}
			foreach (Transform ch in go.m_Transform.m_Children.ToArray())
			{
				if (ch.m_GameObject.m_ActiveSelf) ActivateTree(ch.m_GameObject);
			}
		}

		static void DeactivateTree(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb == null || mb.m_Destroyed) continue;
				Disable(mb);
				StopAllCoroutines(mb);
			}
			foreach (Transform ch in go.m_Transform.m_Children.ToArray())
			{
				if (ch.m_GameObject.m_ActiveSelf) DeactivateTree(ch.m_GameObject);
			}
		}

		static void RunStarts()
		{
			while (sStartQueue.Count > 0)
			{
				MonoBehaviour[] list = sStartQueue.ToArray();
				sStartQueue.Clear();
				foreach (MonoBehaviour mb in list)
				{
					if (mb.m_Destroyed || mb.m_Started || !mb.m_EnableCalled) continue;
					mb.m_Started = true;
					CallMessage(mb, "Start", null);
				}
			}
		}

		static void CallAll(string message)
		{
			foreach (MonoBehaviour mb in sBehaviours.ToArray())
			{
				if (mb.m_Destroyed || !mb.m_EnableCalled || !mb.m_Started) continue;
				MethodInfo m = FindMethod(mb.GetType(), message, 0);
				if (m != null) Call(mb, m, null);
			}
		}

		// ---- messages ----

		static Dictionary<Type, Dictionary<string, MethodInfo>> sMethods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		// A method of that name on the type or its bases (any visibility) taking argCount arguments
		// (or more, when the rest are optional).
		internal static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			Dictionary<string, MethodInfo> methods;
			if (!sMethods.TryGetValue(type, out methods))
			{
				methods = new Dictionary<string, MethodInfo>();
				sMethods[type] = methods;
			}
			string key = argCount == 0 ? name : name + "/" + argCount;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			found = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length < argCount) continue;
					bool ok = true;
					for (int i = argCount; i < ps.Length; i++) if (!ps[i].IsOptional) ok = false;
					if (!ok) continue;
					if (found == null || ps.Length == argCount) found = m;
					if (ps.Length == argCount) break;
				}
			}
			methods[key] = found;
			return found;
		}

		static object Call(MonoBehaviour mb, MethodInfo m, object value)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++) args[i] = (i == 0 && value != null) ? value : (ps[i].IsOptional ? ps[i].DefaultValue : null);
			try
			{
				return m.Invoke(mb, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			catch (ArgumentException e)
			{
				Debug.LogException(e);
			}
			return null;
		}

		/// <summary>Calls a message on a behaviour (SendMessage; engine code uses it for triggers).
		/// An IEnumerator result runs as a coroutine. Returns false when the type has no such method.</summary>
		public static bool CallMessage(MonoBehaviour mb, string name, object value)
		{
			MethodInfo m = null;
			if (value != null) m = FindMethod(mb.GetType(), name, 1);
			if (m == null) m = FindMethod(mb.GetType(), name, 0);
			if (m == null) return false;
			object result = Call(mb, m, value);
			IEnumerator routine = result as IEnumerator;
			if (routine != null) StartCoroutine(mb, routine, null);
			return true;
		}

		internal static IEnumerator CallForCoroutine(MonoBehaviour mb, string name, object value)
		{
			MethodInfo m = null;
			if (value != null) m = FindMethod(mb.GetType(), name, 1);
			if (m == null) m = FindMethod(mb.GetType(), name, 0);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + name + "' couldn't be started!");
				return null;
			}
			return Call(mb, m, value) as IEnumerator;
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (!mb.m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.m_Owner = mb;
			co.m_Routine = routine;
			co.m_MethodName = methodName;
			co.m_Root = co;
			sCoroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			while (true)
			{
				if (co.m_Done) return;
				if (co.m_Owner.m_Destroyed) { co.m_Done = true; return; }
				bool more;
				try
				{
					more = co.m_Routine.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					more = false;
				}
				if (co.m_Done) return;
				if (!more)
				{
					Finish(co);
					return;
				}
				object y = co.m_Routine.Current;
				co.m_WaitFrame = Time.sFrameCount;
				if (y is WaitForSeconds)
				{
					co.m_Wait = WaitSeconds;
					co.m_WaitUntil = Time.sTime + ((WaitForSeconds)y).m_Seconds;
					return;
				}
				if (y is WaitForFixedUpdate) { co.m_Wait = WaitFixed; return; }
				if (y is WaitForEndOfFrame) { co.m_Wait = WaitEndOfFrame; return; }
				if (y is Coroutine)
				{
					Coroutine other = (Coroutine)y;
					if (other.m_Done) continue;
					other.m_Waiter = co;
					co.m_Wait = WaitChild;
					return;
				}
				if (y is IEnumerator)
				{
					Coroutine child = new Coroutine();
					child.m_Owner = co.m_Owner;
					child.m_Routine = (IEnumerator)y;
					child.m_Root = co.m_Root;
					child.m_Waiter = co;
					co.m_Wait = WaitChild;
					sCoroutines.Add(child);
					Advance(child);
					return;
				}
				co.m_Wait = WaitFrame;
				return;
			}
		}

		static void Finish(Coroutine co)
		{
			co.m_Done = true;
			sDirty = true;
			Coroutine w = co.m_Waiter;
			if (w != null && !w.m_Done && w.m_Wait == WaitChild)
			{
				w.m_Wait = WaitNone;
				Advance(w);
			}
		}

		static void ResumeCoroutines(int phase)
		{
			foreach (Coroutine co in sCoroutines.ToArray())
			{
				if (co.m_Done) continue;
				if (co.m_Owner.m_Destroyed) { co.m_Done = true; sDirty = true; continue; }
				bool go = false;
				if (phase == WaitFrame)
				{
					if (co.m_Wait == WaitFrame) go = Time.sFrameCount > co.m_WaitFrame;
					else if (co.m_Wait == WaitSeconds) go = Time.sFrameCount > co.m_WaitFrame && Time.sTime + 1e-5 >= co.m_WaitUntil;
				}
				else if (phase == WaitFixed) go = co.m_Wait == WaitFixed;
				else if (phase == WaitEndOfFrame) go = co.m_Wait == WaitEndOfFrame;
				if (!go) continue;
				co.m_Wait = WaitNone;
				Advance(co);
			}
		}

		internal static void StopCoroutines(MonoBehaviour mb, IEnumerator routine, Coroutine coroutine, string methodName)
		{
			foreach (Coroutine co in sCoroutines)
			{
				if (co.m_Done || (object)co.m_Owner != (object)mb) continue;
				Coroutine root = co.m_Root;
				if ((routine != null && root.m_Routine == routine) || (coroutine != null && root == coroutine)
					|| (methodName != null && root.m_MethodName == methodName))
				{
					co.m_Done = true;
					sDirty = true;
				}
			}
		}

		internal static void StopAllCoroutines(MonoBehaviour mb)
		{
			foreach (Coroutine co in sCoroutines)
			{
				if (!co.m_Done && (object)co.m_Owner == (object)mb)
				{
					co.m_Done = true;
					sDirty = true;
				}
			}
		}

		// ---- Invoke ----

		internal static void AddInvoke(MonoBehaviour mb, string name, float time, float rate)
		{
			InvokeEntry e = new InvokeEntry();
			e.mb = mb;
			e.name = name;
			e.due = Time.sTime + time;
			e.rate = rate;
			sInvokes.Add(e);
		}

		internal static void CancelInvoke(MonoBehaviour mb, string name)
		{
			foreach (InvokeEntry e in sInvokes)
			{
				if ((object)e.mb == (object)mb && (name == null || e.name == name))
				{
					e.cancelled = true;
					sDirty = true;
				}
			}
		}

		internal static bool IsInvoking(MonoBehaviour mb, string name)
		{
			return sInvokes.Exists(e => !e.cancelled && (object)e.mb == (object)mb && e.name == name);
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry e in sInvokes.ToArray())
			{
				if (e.cancelled) continue;
				if (e.mb.m_Destroyed) { e.cancelled = true; sDirty = true; continue; }
				if (Time.sTime + 1e-5 < e.due) continue;
				if (e.rate > 0f) e.due += e.rate;
				else { e.cancelled = true; sDirty = true; }
				MethodInfo m = FindMethod(e.mb.GetType(), e.name, 0);
				if (m == null) Debug.LogError("Trying to Invoke method: " + e.mb.GetType().Name + "." + e.name + " couldn't be called.");
				else Call(e.mb, m, null);
			}
		}

		// ---- destroy ----

		internal static void ScheduleDestroy(Object obj, float t)
		{
			DestroyEntry e = new DestroyEntry();
			e.obj = obj;
			e.due = Time.sTime + t;
			sDestroyQueue.Add(e);
		}

		static void ProcessDestroys()
		{
			if (sDestroyQueue.Count == 0) return;
			List<DestroyEntry> due = new List<DestroyEntry>();
			foreach (DestroyEntry e in sDestroyQueue)
			{
				if (Time.sTime + 1e-5 >= e.due) due.Add(e);
			}
			foreach (DestroyEntry e in due)
			{
				sDestroyQueue.Remove(e);
				DestroyNow(e.obj);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed) return;
			sDirty = true;
			GameObject go = obj as GameObject;
			if ((object)go != null) { DestroyGameObject(go); return; }
			if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
				return;
			}
			Component c = obj as Component;
			if ((object)c != null) { DestroyComponent(c); return; }
			obj.m_Destroyed = true;
			obj.OnDestroyInternal();
		}

		static void DestroyGameObject(GameObject go)
		{
			if (!go.m_Template && go.activeInHierarchy) DeactivateTree(go);
			List<GameObject> all = new List<GameObject>();
			CollectTree(go, all);
			foreach (GameObject g in all)
			{
				foreach (Component c in g.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if ((object)mb != null && mb.m_Awoken && !mb.m_Destroyed) CallMessage(mb, "OnDestroy", null);
				}
			}
			Transform t = go.m_Transform;
			if ((object)t.m_Parent != null)
			{
				t.m_Parent.m_Children.Remove(t);
				t.m_Parent = null;
			}
			foreach (GameObject g in all)
			{
				g.m_Destroyed = true;
				foreach (Component c in g.m_Components)
				{
					if (c.m_Destroyed) continue;
					c.m_Destroyed = true;
					MonoBehaviour mb = c as MonoBehaviour;
					if ((object)mb != null)
					{
						StopAllCoroutines(mb);
						CancelInvoke(mb, null);
					}
					c.OnDestroyInternal();
				}
			}
		}

		static void CollectTree(GameObject go, List<GameObject> all)
		{
			all.Add(go);
			foreach (Transform ch in go.m_Transform.m_Children) CollectTree(ch.m_GameObject, all);
		}

		static void DestroyComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb != null)
			{
				Disable(mb);
				if (mb.m_Awoken) CallMessage(mb, "OnDestroy", null);
				StopAllCoroutines(mb);
				CancelInvoke(mb, null);
			}
			if ((object)c.m_GameObject != null) c.m_GameObject.m_Components.Remove(c);
			c.m_Destroyed = true;
			c.OnDestroyInternal();
		}

		// ---- scene ----

		// Loading a scene: every scene object not marked DontDestroyOnLoad goes at the end of the frame.
		internal static void DestroySceneObjects()
		{
			foreach (GameObject go in SceneObjects())
			{
				if ((object)go.m_Transform.m_Parent == null && !go.m_DontDestroyOnLoad) ScheduleDestroy(go, 0f);
			}
		}

		// ---- input ----

		public static void PressKey(KeyCode key) { Input.QueueKey(key); }

		/// <summary>Clicks a UI node next frame: pointer down, up and click on its components.</summary>
		public static void Click(GameObject node) { Input.QueueClick(node); }

		/// <summary>A mouse swipe over three frames: press, move by direction (pixels, or 150 px for a
		/// unit vector), release. With a node, it also gets pointer down and up.</summary>
		public static void Swipe(Vector2 direction) { Input.QueueSwipe(direction, null); }
		public static void Swipe(Vector2 direction, GameObject node) { Input.QueueSwipe(direction, node); }

		// kind 0 down, 1 up, 2 click: to every enabled component of the node that handles it
		internal static void SendPointerEvent(GameObject node, int kind)
		{
			EventSystems.PointerEventData data = new EventSystems.PointerEventData(EventSystems.EventSystem.current);
			data.position = Input.mousePosition;
			data.pressPosition = data.position;
			data.pointerPress = node;
			if (kind == 0) EventSystems.ExecuteEvents.ExecuteHierarchy(node, data, EventSystems.ExecuteEvents.pointerDownHandler);
			else if (kind == 1) EventSystems.ExecuteEvents.ExecuteHierarchy(node, data, EventSystems.ExecuteEvents.pointerUpHandler);
			else EventSystems.ExecuteEvents.ExecuteHierarchy(node, data, EventSystems.ExecuteEvents.pointerClickHandler);
		}
	}
}
