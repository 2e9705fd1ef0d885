// Stands in for Unity's SystemInfo: fixed answers for a device that supports what the game asks.
namespace UnityEngine
{
	public static class SystemInfo
	{
		public static bool supportsImageEffects { get { return true; } }
		public static bool supportsRenderTextures { get { return true; } }
		public static string deviceModel { get { return "StandIn"; } }
		public static string deviceUniqueIdentifier { get { return "00000000000000000000000000000000"; } }
		public static string operatingSystem { get { return System.Environment.OSVersion.ToString(); } }

		public static bool SupportsRenderTextureFormat(RenderTextureFormat format) { return true; }
	}
}
