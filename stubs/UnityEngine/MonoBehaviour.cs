// Stand-in for Unity's UnityEngine.MonoBehaviour: coroutines and Invoke; the messages (Awake, Start,
// Update, ...) are found by reflection and called by Engine.
using System.Collections;

namespace UnityEngine
{
	/// <summary>
	/// Coroutine and Invoke calls are handed to Engine together with this behaviour; a named
	/// coroutine for which Engine returns no enumerator starts nothing and gives null.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken;
		internal bool m_Started;
		internal bool m_EnableCalled;	// OnEnable called and OnDisable not yet: the behaviour runs

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator routine = Engine.CallForCoroutine(this, methodName, value);
			if (routine == null) return null;
			return Engine.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutines(this, routine, null, null); }
		public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, null, null, methodName); }
		public void StopAllCoroutines() { Engine.StopAllCoroutines(this); }

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Engine.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
		public bool IsInvoking(string methodName) { return Engine.IsInvoking(this, methodName); }
	}
}
