// Stand-in for the Unity engine's scene loading (UnityEngine.SceneManagement), with only the
// members that the game's scripts, the example and the tests call.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void LoadScene(string sceneName)
		{
			StandIn.LoadScene(sceneName);
		}

		public static Scene GetActiveScene()
		{
			return new Scene { name = StandIn.SceneName };
		}
	}
}
