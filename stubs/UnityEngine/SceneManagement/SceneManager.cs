// Stand-in for the engine (UnityEngine): SceneManager; no scene files: loading ends the non-persistent objects and runs EngineHost.SceneBuilders.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active = new Scene { name = "" };

        // Until a scene is loaded, the active scene is the one the program started in, build scene 0.
        public static Scene GetActiveScene() { return active.name == "" && EngineHost.BuildScenes.Count > 0 ? new Scene { name = EngineHost.BuildScenes[0] } : active; }

        internal static void ResetState() { active = new Scene { name = "" }; Application.isLoadingLevel = false; }

        public static void LoadScene(string sceneName) { LoadSceneAsync(sceneName); }
        public static void LoadScene(int sceneBuildIndex)
        {
            var names = EngineHost.BuildScenes;
            LoadSceneAsync(sceneBuildIndex < names.Count ? names[sceneBuildIndex] : sceneBuildIndex.ToString());
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            op.onActivate = () => Activate(sceneName);
            Application.isLoadingLevel = true;
            EngineHost.pendingOperations.Add(op);
            return op;
        }

        static void Activate(string sceneName)
        {
            foreach (var go in GameObject.All())
                if (go.transform.parent == null && !go.persistent) go.DestroyNow();
            active = new Scene { name = sceneName };
            Time.levelLoadTime = Time.timeValue;
            Application.isLoadingLevel = false;
            if (EngineHost.SceneBuilders.TryGetValue(sceneName, out var build)) build();
        }
    }
}
