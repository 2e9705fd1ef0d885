// Stands in for Unity's UnityEngine.Events: listener lists that run in the order they were added.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
		internal readonly List<Delegate> m_Calls = new List<Delegate>();

		public void RemoveAllListeners()
		{
			m_Calls.Clear();
		}

		protected void AddCall(Delegate call)
		{
			if (call != null) m_Calls.Add(call);
		}

		// Removes one registration of the same target and method, as Unity does.
		protected void RemoveCall(Delegate call)
		{
			if (call == null) return;
			for (int i = 0; i < m_Calls.Count; i++)
			{
				if (m_Calls[i].Target == call.Target && m_Calls[i].Method == call.Method)
				{
					m_Calls.RemoveAt(i);
					return;
				}
			}
		}

		protected Delegate[] Calls()
		{
			return m_Calls.ToArray();
		}
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { AddCall(call); }
		public void RemoveListener(UnityAction<T0> call) { RemoveCall(call); }

		public void Invoke(T0 arg0)
		{
			Delegate[] calls = Calls();
			for (int i = 0; i < calls.Length; i++) ((UnityAction<T0>)calls[i])(arg0);
		}
	}
}
