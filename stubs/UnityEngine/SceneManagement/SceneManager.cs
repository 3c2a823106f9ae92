// Stand-in for the engine (UnityEngine): SceneManager; no scene files, loading ends the non-persistent objects and runs EngineHost.SceneBuilders.
using System;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
        public bool isLoaded { get { return true; } }
        public bool IsValid() { return name != null; }
        public GameObject[] GetRootGameObjects() { var n = name; return Array.FindAll(GameObject.All().ToArray(), g => g.transform.parent == null && g.scene.name == n); }
        public static bool operator ==(Scene a, Scene b) { return a.name == b.name; }
        public static bool operator !=(Scene a, Scene b) { return a.name != b.name; }
        public override bool Equals(object o) { return o is Scene s && s == this; }
        public override int GetHashCode() { return name?.GetHashCode() ?? 0; }
    }

    public static class SceneManager
    {
        static Scene active = new Scene { name = "", buildIndex = -1 };

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        public static int sceneCount { get { return 1; } }
        public static Scene GetActiveScene() { return active; }
        internal static Scene SceneOf(GameObject go) { return go.transform.root.gameObject.persistent ? new Scene { name = "DontDestroyOnLoad", buildIndex = -1 } : active; }

        internal static void ResetState()
        {
            active = new Scene { name = "", buildIndex = -1 };
            sceneLoaded = null;
            sceneUnloaded = null;
            activeSceneChanged = null;
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) { LoadSceneAsync(sceneName, mode); }
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) { LoadSceneAsync(sceneBuildIndex, mode); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var names = EngineHost.BuildScenes;
            return Load(new Scene { name = sceneBuildIndex < names.Count ? names[sceneBuildIndex] : sceneBuildIndex.ToString(), buildIndex = sceneBuildIndex }, mode);
        }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            return Load(new Scene { name = sceneName, buildIndex = EngineHost.BuildScenes.IndexOf(sceneName) }, mode);
        }

        static AsyncOperation Load(Scene scene, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            op.onActivate = () => Activate(scene, mode);
            Application.isLoadingLevel = true;
            EngineHost.pendingOperations.Add(op);
            return op;
        }

        static void Activate(Scene scene, LoadSceneMode mode)
        {
            var previous = active;
            if (mode == LoadSceneMode.Single)
            {
                foreach (var go in GameObject.All())
                    if (go.transform.parent == null && !go.persistent) go.DestroyNow();
                sceneUnloaded?.Invoke(previous);
                active = scene;
                Time.levelLoadTime = Time.timeValue;
            }
            Application.isLoadingLevel = false;
            if (EngineHost.SceneBuilders.TryGetValue(scene.name, out var build)) build();
            sceneLoaded?.Invoke(scene, mode);
            if (mode == LoadSceneMode.Single) activeSceneChanged?.Invoke(previous, active);
        }
    }
}
