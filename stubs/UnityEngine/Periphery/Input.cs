// Stand-in for the engine (UnityEngine): Input with no device (nothing pressed, no touches), Touch, TouchPhase,
// KeyCode and Gyroscope.
namespace UnityEngine
{
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
    }

    // The engine's key codes; the game names Escape and casts others from their number.
    public enum KeyCode { None = 0, Escape = 27, Backslash = 92 }

    public class Gyroscope
    {
        public bool enabled { get; set; }
        public Quaternion attitude { get { return Quaternion.identity; } }
    }

    public static class Input
    {
        static readonly Gyroscope gyroscope = new Gyroscope();

        public static bool simulateMouseWithTouches { get; set; } = true;
        public static int touchCount { get { return 0; } }
        public static Gyroscope gyro { get { return gyroscope; } }

        public static Touch GetTouch(int index) { throw new System.ArgumentException("Index out of bounds."); }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
    }
}
