// Stand-in for Unity's UnityEngine.ScriptableObject.
using System;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			// Unlike Unity, no Awake or OnEnable is called.
			return (ScriptableObject)Activator.CreateInstance(type, true);
		}
	}
}
