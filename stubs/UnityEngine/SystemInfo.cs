// Stands in for Unity's SystemInfo: a device that supports what the game asks for.
namespace UnityEngine
{
	public static class SystemInfo
	{
		public static bool supportsImageEffects { get { return true; } }
	}
}
