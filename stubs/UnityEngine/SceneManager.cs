// Stand-in for Unity's UnityEngine.SceneManagement: a scene is a name; loading one destroys every
// scene object not marked DontDestroyOnLoad (at the end of the frame).
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal string m_Name;

		public string name { get { return m_Name; } }
	}

	public static class SceneManager
	{
		/// <summary>Name of the scene at start (the host sets it).</summary>
		public static string StartSceneName = "Main";

		static string sActive;

		public static Scene GetActiveScene()
		{
			Scene s = new Scene();
			s.m_Name = sActive ?? StartSceneName;
			return s;
		}

		public static void LoadScene(string sceneName)
		{
			Engine.DestroySceneObjects();
			sActive = sceneName;
		}

		internal static void Reset() { sActive = null; }
	}
}
