// Stand-in for the Unity engine's scene manager (UnityEngine.SceneManagement): a load is done at
// the end of the next frame; every object not kept by DontDestroyOnLoad is destroyed and the host
// builds the scene of that build index.
namespace UnityEngine.SceneManagement {
	public struct Scene {
		public int buildIndex;
	}

	public static class SceneManager {
		public static void LoadScene(int sceneBuildIndex) { Engine.LoadScene(sceneBuildIndex); }
		public static Scene GetActiveScene() { return new Scene { buildIndex = Engine.ActiveScene }; }
	}
}
