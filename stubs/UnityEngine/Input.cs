// Stand-in for Unity's UnityEngine.Input: keys, mouse and UI clicks come from a queue that the host
// or a test fills (through Engine) for the coming frames.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		class InputFrame
		{
			public List<KeyCode> keys = new List<KeyCode>();
			public bool hasMouse;
			public Vector2 mousePosition;
			public int mouseButton;		// 1 down, -1 up, 0 move
			public List<GameObject> pointerDown = new List<GameObject>();
			public List<GameObject> pointerUp = new List<GameObject>();
			public List<GameObject> clicks = new List<GameObject>();
		}

		static List<InputFrame> sQueue = new List<InputFrame>();
		static InputFrame sCurrent = new InputFrame();
		static HashSet<KeyCode> sKeysDown = new HashSet<KeyCode>();
		static Vector3 sMousePosition;
		static bool sMouseHeld, sMouseDown, sMouseUp;

		public static Vector3 mousePosition { get { return sMousePosition; } }

		/// <summary>
		/// Of the mouse keys only Mouse0 is reported, from the queued mouse-down; in Unity, Mouse1
		/// and the other mouse key codes follow their own buttons, but here they are never down.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) { return sKeysDown.Contains(key) || MouseKey(key, sMouseDown); }

		static bool MouseKey(KeyCode key, bool state) { return key == KeyCode.Mouse0 && state; }

		/// <summary>
		/// Only button 0 is ever reported, unlike Unity, where 1 and 2 are the right and middle
		/// buttons; here those always give false.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && sMouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && sMouseUp; }

		// ---- queue (filled through Engine) ----

		static InputFrame FrameAt(int i)
		{
			while (sQueue.Count <= i) sQueue.Add(new InputFrame());
			return sQueue[i];
		}

		internal static void QueueKey(KeyCode key) { FrameAt(0).keys.Add(key); }

		internal static void QueueClick(GameObject node)
		{
			InputFrame f = FrameAt(0);
			f.pointerDown.Add(node);
			f.pointerUp.Add(node);
			f.clicks.Add(node);
		}

		internal static void QueueSwipe(Vector2 direction, GameObject node)
		{
			if (direction.magnitude <= 1.01f) direction = direction * 150f;
			Vector2 start = SwipeStart();
			int i = 0;
			while (i < sQueue.Count && sQueue[i].hasMouse) i++;
			InputFrame down = FrameAt(i), move = FrameAt(i + 1), up = FrameAt(i + 2);
			down.hasMouse = true; down.mousePosition = start; down.mouseButton = 1;
			move.hasMouse = true; move.mousePosition = start + direction; move.mouseButton = 0;
			up.hasMouse = true; up.mousePosition = start + direction; up.mouseButton = -1;
			if (node != null)
			{
				down.pointerDown.Add(node);
				up.pointerUp.Add(node);
			}
		}

		static Vector2 SwipeStart() { return new Vector2(Screen.width / 2, Screen.height / 2); }

		internal static void BeginFrame()
		{
			sKeysDown.Clear();
			sMouseDown = false;
			sMouseUp = false;
			if (sQueue.Count > 0)
			{
				sCurrent = sQueue[0];
				sQueue.RemoveAt(0);
			}
			else sCurrent = new InputFrame();
			foreach (KeyCode k in sCurrent.keys) sKeysDown.Add(k);
			if (sCurrent.hasMouse)
			{
				sMousePosition = new Vector3(sCurrent.mousePosition.x, sCurrent.mousePosition.y, 0f);
				if (sCurrent.mouseButton > 0) { sMouseDown = true; sMouseHeld = true; }
				else if (sCurrent.mouseButton < 0) { sMouseUp = sMouseHeld; sMouseHeld = false; }
			}
		}

		// UI events of this frame, as Unity's event system sends them from its Update.
		internal static void DispatchPointerEvents()
		{
			foreach (GameObject go in sCurrent.pointerDown) Engine.SendPointerEvent(go, 0);
			foreach (GameObject go in sCurrent.pointerUp) Engine.SendPointerEvent(go, 1);
			foreach (GameObject go in sCurrent.clicks) Engine.SendPointerEvent(go, 2);
		}

		internal static void Reset()
		{
			sQueue.Clear();
			sCurrent = new InputFrame();
			sKeysDown.Clear();
			sMousePosition = Vector3.zero;
			sMouseHeld = sMouseDown = sMouseUp = false;
		}
	}
}
