// Stand-in for the engine (UnityEngine): Application (paths from settings, platform, quit, open URL).
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
    public enum ThreadPriority { Low = 0, Normal = 2 }

    public static class Application
    {
        public static bool isPlaying { get { return true; } }
        public static bool isEditor { get { return false; } }
        public static bool isMobilePlatform { get { return false; } }
        public static RuntimePlatform platform
        {
            get { return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer; }
        }
        public static int targetFrameRate { get; set; } = -1;
        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.Normal;
        public static bool isLoadingLevel { get; internal set; }
        public static string loadedLevelName { get { return SceneManagement.SceneManager.GetActiveScene().name; } }

        public static string persistentDataPath
        {
            get
            {
                // The folder comes from an environment variable or else a temp subfolder, which is
                // created, unlike Unity's per-platform, per-product data folder.
                var path = Environment.GetEnvironmentVariable("OCEAN_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Path.GetTempPath(), "ocean-data");
                Directory.CreateDirectory(path);
                return path;
            }
        }
        public static string streamingAssetsPath { get { return "file://" + Path.Combine(Resources.Root, "StreamingAssets"); } }

        /// <summary>
        /// This stub only logs the URL, whereas Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
        public static void Quit() { EngineHost.QuitRequested = true; EngineHost.Quit(); }
    }
}
