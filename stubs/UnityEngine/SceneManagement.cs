// Stand-in for Unity's scene manager, not Unity itself: a load happens at the end of the frame (Engine.Frame).
namespace UnityEngine.SceneManagement {
	public struct Scene {
		public int buildIndex;
	}

	public static class SceneManager {
		public static void LoadScene(int sceneBuildIndex) {
			Engine.loading = sceneBuildIndex;
		}
		/// <summary>
		/// Returns no AsyncOperation, unlike Unity.
		/// </summary>
		public static void LoadSceneAsync(int sceneBuildIndex) {
			Engine.loading = sceneBuildIndex;
		}
		public static Scene GetActiveScene() {
			return new Scene { buildIndex = Engine.scene };
		}
	}
}
