// Stand-in for Unity's UnityEngine.Time: fixed-step frame time driven by Engine (no wall clock).
namespace UnityEngine
{
	public static class Time
	{
		internal static double sTime;
		internal static double sUnscaledTime;
		internal static double sFixedTime;
		internal static float sDeltaTime;
		internal static float sUnscaledDeltaTime;
		internal static int sFrameCount;
		internal static bool sInFixedStep;
		static float sTimeScale = 1f;
		static float sFixedDeltaTime = 0.02f;

		public static float time { get { return (float)(sInFixedStep ? sFixedTime : sTime); } }
		public static float deltaTime { get { return sInFixedStep ? fixedDeltaTime : sDeltaTime; } }
		public static float unscaledDeltaTime { get { return sUnscaledDeltaTime; } }
		public static float fixedDeltaTime { get { return sFixedDeltaTime; } set { sFixedDeltaTime = value; } }
		/// <summary>
		/// Reads the engine's unscaled time, which moves only between frames; Unity's value reads
		/// the clock.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)sUnscaledTime; } }

		public static float timeScale
		{
			get { return sTimeScale; }
			set { sTimeScale = value < 0f ? 0f : value; }
		}

		internal static void Reset()
		{
			sTime = 0; sUnscaledTime = 0; sFixedTime = 0;
			sDeltaTime = 0f; sUnscaledDeltaTime = 0f; sFrameCount = 0;
			sInFixedStep = false; sTimeScale = 1f; sFixedDeltaTime = 0.02f;
		}
	}
}
