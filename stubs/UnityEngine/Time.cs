// Stand-in for the engine (UnityEngine): Time, advanced by EngineHost.Frame.
namespace UnityEngine
{
    public static class Time
    {
        internal static float timeValue, deltaTimeValue, unscaledTimeValue, unscaledDeltaTimeValue, levelLoadTime, realtime;
        internal static int frames;

        public static float time { get { return timeValue; } }
        public static float deltaTime { get { return deltaTimeValue; } }
        public static float unscaledTime { get { return unscaledTimeValue; } }
        public static float unscaledDeltaTime { get { return unscaledDeltaTimeValue; } }
        /// <summary>
        /// Returns the stored field; Unity reads the real clock on each call instead.
        /// </summary>
        public static float realtimeSinceStartup { get { return realtime; } }
        public static float timeSinceLevelLoad { get { return timeValue - levelLoadTime; } }
        public static int frameCount { get { return frames; } }
        public static float timeScale { get; set; } = 1f;

        internal static void Reset()
        {
            timeValue = deltaTimeValue = unscaledTimeValue = unscaledDeltaTimeValue = levelLoadTime = realtime = 0f;
            frames = 0;
            timeScale = 1f;
        }
    }
}
