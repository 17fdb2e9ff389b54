// Stand-in for Unity's UnityEngine.SceneManagement (not the engine): LoadScene takes effect at the end of the frame through the builders registered with Host.RegisterScene.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() =>
            new Scene { buildIndex = Host.activeScene, name = Host.scenes.TryGetValue(Host.activeScene, out var s) ? s.name : null };

        public static void LoadScene(int sceneBuildIndex)
        {
            if (Host.scenes.ContainsKey(sceneBuildIndex)) Host.pendingScene = sceneBuildIndex;
            else Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded because it has not been added to the build settings.");
        }

        /// <summary>
        /// Only a scene's exact name is matched in this stub, unlike Unity, which also accepts the
        /// scene's path.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            foreach (var kv in Host.scenes) if (kv.Value.name == sceneName) { Host.pendingScene = kv.Key; return; }
            Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
        }
    }
}
