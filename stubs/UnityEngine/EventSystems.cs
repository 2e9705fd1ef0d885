// Stands in for Unity's UnityEngine.EventSystems: the pointer handler interfaces and event data
// that Engine.Click hands to the components on a clicked node, and UIBehaviour, the base of the
// UI components.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler
	{
	}

	public interface IPointerClickHandler : IEventSystemHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}

	public interface IPointerDownHandler : IEventSystemHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler : IEventSystemHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}

	public interface IPointerEnterHandler : IEventSystemHandler
	{
		void OnPointerEnter(PointerEventData eventData);
	}

	public interface IPointerExitHandler : IEventSystemHandler
	{
		void OnPointerExit(PointerEventData eventData);
	}

	public interface IBeginDragHandler : IEventSystemHandler
	{
		void OnBeginDrag(PointerEventData eventData);
	}

	public interface IDragHandler : IEventSystemHandler
	{
		void OnDrag(PointerEventData eventData);
	}

	public interface IEndDragHandler : IEventSystemHandler
	{
		void OnEndDrag(PointerEventData eventData);
	}

	// Sends an event to the handlers on an object, as Unity's event system does: to each enabled
	// component that implements the handler; ExecuteHierarchy goes up to the first object that has one.
	public static class ExecuteEvents
	{
		public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

		public static EventFunction<IPointerClickHandler> pointerClickHandler { get { return delegate(IPointerClickHandler h, BaseEventData d) { h.OnPointerClick((PointerEventData)d); }; } }
		public static EventFunction<IPointerDownHandler> pointerDownHandler { get { return delegate(IPointerDownHandler h, BaseEventData d) { h.OnPointerDown((PointerEventData)d); }; } }
		public static EventFunction<IPointerUpHandler> pointerUpHandler { get { return delegate(IPointerUpHandler h, BaseEventData d) { h.OnPointerUp((PointerEventData)d); }; } }
		public static EventFunction<IPointerEnterHandler> pointerEnterHandler { get { return delegate(IPointerEnterHandler h, BaseEventData d) { h.OnPointerEnter((PointerEventData)d); }; } }
		public static EventFunction<IPointerExitHandler> pointerExitHandler { get { return delegate(IPointerExitHandler h, BaseEventData d) { h.OnPointerExit((PointerEventData)d); }; } }
		public static EventFunction<IBeginDragHandler> beginDragHandler { get { return delegate(IBeginDragHandler h, BaseEventData d) { h.OnBeginDrag((PointerEventData)d); }; } }
		public static EventFunction<IDragHandler> dragHandler { get { return delegate(IDragHandler h, BaseEventData d) { h.OnDrag((PointerEventData)d); }; } }
		public static EventFunction<IEndDragHandler> endDragHandler { get { return delegate(IEndDragHandler h, BaseEventData d) { h.OnEndDrag((PointerEventData)d); }; } }

		private static List<T> Handlers<T>(GameObject go) where T : IEventSystemHandler
		{
			List<T> result = new List<T>();
			if (go == null || !go.activeInHierarchy) return result;
			Component[] all = go.GetComponents<Component>();
			for (int i = 0; i < all.Length; i++)
			{
				if (!(all[i] is T)) continue;
				Behaviour b = all[i] as Behaviour;
				if (b != null && !b.isActiveAndEnabled) continue;
				result.Add((T)(object)all[i]);
			}
			return result;
		}

		public static bool CanHandleEvent<T>(GameObject go) where T : IEventSystemHandler
		{
			return Handlers<T>(go).Count > 0;
		}

		public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
		{
			if (root == null) return null;
			for (Transform t = root.transform; t != null; t = t.parent)
			{
				if (CanHandleEvent<T>(t.gameObject)) return t.gameObject;
			}
			return null;
		}

		public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
		{
			List<T> handlers = Handlers<T>(target);
			for (int i = 0; i < handlers.Count; i++) functor(handlers[i], eventData);
			return handlers.Count > 0;
		}

		public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
		{
			GameObject target = GetEventHandler<T>(root);
			if (target != null) Execute(target, eventData, callbackFunction);
			return target;
		}
	}

	public abstract class AbstractEventData
	{
		protected bool m_Used;

		public virtual void Reset() { m_Used = false; }
		public virtual void Use() { m_Used = true; }
		public virtual bool used { get { return m_Used; } }
	}

	public class BaseEventData : AbstractEventData
	{
		private readonly EventSystem m_EventSystem;

		public BaseEventData(EventSystem eventSystem)
		{
			m_EventSystem = eventSystem;
		}

		public GameObject selectedObject
		{
			get { return m_EventSystem != null ? m_EventSystem.currentSelectedGameObject : null; }
			set { if (m_EventSystem != null) m_EventSystem.SetSelectedGameObject(value); }
		}
	}

	public class PointerEventData : BaseEventData
	{
		public enum InputButton
		{
			Left = 0,
			Right = 1,
			Middle = 2
		}

		public PointerEventData(EventSystem eventSystem) : base(eventSystem)
		{
			eligibleForClick = false;
			pointerId = -1;
			position = Vector2.zero;
			delta = Vector2.zero;
			pressPosition = Vector2.zero;
			clickTime = 0f;
			clickCount = 0;
			scrollDelta = Vector2.zero;
			useDragThreshold = true;
			dragging = false;
			button = InputButton.Left;
		}

		public GameObject pointerEnter { get; set; }
		public GameObject lastPress { get; set; }
		public GameObject rawPointerPress { get; set; }
		public GameObject pointerPress { get; set; }
		public GameObject pointerDrag { get; set; }
		public bool eligibleForClick { get; set; }
		public int pointerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 delta { get; set; }
		public Vector2 pressPosition { get; set; }
		public float clickTime { get; set; }
		public int clickCount { get; set; }
		public Vector2 scrollDelta { get; set; }
		public bool useDragThreshold { get; set; }
		public bool dragging { get; set; }
		public InputButton button { get; set; }

		public bool IsPointerMoving() { return delta.sqrMagnitude > 0f; }
	}

	// The base of the UI components; its messages are there for the components to override.
	public abstract class UIBehaviour : MonoBehaviour
	{
		protected UIBehaviour()
		{
		}

		protected virtual void Awake() { }
		protected virtual void OnEnable() { }
		protected virtual void Start() { }
		protected virtual void OnDisable() { }
		protected virtual void OnDestroy() { }

		public virtual bool IsActive()
		{
			return isActiveAndEnabled;
		}

		public bool IsDestroyed()
		{
			return this == null;
		}
	}

	public class EventSystem : UIBehaviour
	{
		private static readonly List<EventSystem> s_Systems = new List<EventSystem>();
		private GameObject m_Selected;

		public static EventSystem current
		{
			get
			{
				for (int i = s_Systems.Count - 1; i >= 0; i--)
				{
					if (s_Systems[i] == null) s_Systems.RemoveAt(i);
				}
				return s_Systems.Count > 0 ? s_Systems[0] : null;
			}
			set
			{
				s_Systems.Remove(value);
				s_Systems.Insert(0, value);
			}
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			if (!s_Systems.Contains(this)) s_Systems.Add(this);
		}

		protected override void OnDisable()
		{
			s_Systems.Remove(this);
			base.OnDisable();
		}

		public GameObject currentSelectedGameObject { get { return m_Selected; } }

		public void SetSelectedGameObject(GameObject selected)
		{
			m_Selected = selected;
		}

		// No host pointer stays over the UI between clicks.
		public bool IsPointerOverGameObject() { return false; }
		public bool IsPointerOverGameObject(int pointerId) { return false; }
	}
}
