// Stand-in for Unity's UnityEngine.Application: paths are settings (dataPath defaults to
// <current dir>/Assets), the platform is a desktop player.
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
		LinuxEditor = 16,
		WebGLPlayer = 17
	}

	public static class Application
	{
		static string sDataPath;
		static string sPersistentDataPath;

		public static string dataPath
		{
			get
			{
				if (sDataPath == null) sDataPath = Directory.GetCurrentDirectory().Replace('\\', '/') + "/Assets";
				return sDataPath;
			}
			set { sDataPath = value == null ? null : value.Replace('\\', '/'); }
		}

		public static string persistentDataPath
		{
			get
			{
				if (sPersistentDataPath == null) sPersistentDataPath = Directory.GetCurrentDirectory().Replace('\\', '/') + "/SaveRes";
				return sPersistentDataPath;
			}
			set { sPersistentDataPath = value; }
		}

		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

		/// <summary>Network state the game sees (a setting; online by default).</summary>
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static string loadedLevelName { get { return SceneManagement.SceneManager.GetActiveScene().name; } }
	}
}
