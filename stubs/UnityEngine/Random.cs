// Stand-in for Unity's UnityEngine.Random: deterministic, seeded; Engine.Reset reseeds it.
namespace UnityEngine
{
	public static class Random
	{
		public const int DefaultSeed = 12345;
		static System.Random sRandom = new System.Random(DefaultSeed);

		public static void InitState(int newSeed)
		{
			sRandom = new System.Random(newSeed);
		}

		// 0..1 inclusive
		public static float value { get { return (float)(sRandom.Next(0, 16777217) / 16777216.0); } }

		public static float Range(float min, float max) { return min + (max - min) * value; }

		// max exclusive; min when the range is empty, like Unity
		public static int Range(int min, int max)
		{
			if (min >= max) return min;
			return sRandom.Next(min, max);
		}
	}
}
