// Stand-in for UnityEngine.SceneManagement: scene N is built by the host's scene table
// (Engine.SceneBuilder). A load takes effect at the start of the next frame, as in Unity; a single
// load first destroys every object not kept with DontDestroyOnLoad.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        internal Scene(int buildIndex) { this.buildIndex = buildIndex; }

        public int buildIndex { get; }
    }

    public static class SceneManager
    {
        /// <summary>The scene loaded last in single mode (additive loads leave it as it is).</summary>
        public static Scene GetActiveScene() => new Scene(Engine.activeScene);

        public static void LoadScene(int sceneBuildIndex) => LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single);

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
        {
            Engine.pendingLoads.Add((sceneBuildIndex, mode == LoadSceneMode.Single));
            return new AsyncOperation();
        }
    }
}
