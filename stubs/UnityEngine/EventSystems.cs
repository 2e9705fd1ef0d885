// Stands in for Unity's UnityEngine.EventSystems: the pointer handler interfaces, the event data
// and ExecuteEvents that Engine.Click uses to reach the components on a clicked node, and
// UIBehaviour, the base of the UI components.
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

	// Sends an event as Unity's event system does: to each enabled component of the object that
	// implements the handler; ExecuteHierarchy goes up from the object to the first one that has one.
	public static class ExecuteEvents
	{
		public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

		public static EventFunction<IPointerClickHandler> pointerClickHandler { get { return delegate(IPointerClickHandler h, BaseEventData d) { h.OnPointerClick((PointerEventData)d); }; } }
		public static EventFunction<IPointerDownHandler> pointerDownHandler { get { return delegate(IPointerDownHandler h, BaseEventData d) { h.OnPointerDown((PointerEventData)d); }; } }
		public static EventFunction<IPointerUpHandler> pointerUpHandler { get { return delegate(IPointerUpHandler h, BaseEventData d) { h.OnPointerUp((PointerEventData)d); }; } }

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

		public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
		{
			if (root == null) return null;
			for (Transform t = root.transform; t != null; t = t.parent)
			{
				if (Handlers<T>(t.gameObject).Count > 0) return t.gameObject;
			}
			return null;
		}

		public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
		{
			List<T> handlers = Handlers<T>(target);
			for (int i = 0; i < handlers.Count; i++)
			{
				// Like Unity's event system, a handler's exception is logged and the frame goes on.
				try { functor(handlers[i], eventData); }
				catch (Exception e) { Debug.LogException(e); }
			}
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
	}

	public class BaseEventData : AbstractEventData
	{
		public BaseEventData(EventSystem eventSystem)
		{
		}
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem)
		{
		}

		public GameObject pointerPress { get; set; }
		public Vector2 position { get; set; }
		public Vector2 pressPosition { get; set; }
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
	}

	// No scene holds one: current is null, as the clicks come from the host.
	public class EventSystem : UIBehaviour
	{
		public static EventSystem current { get { return null; } }
	}
}
