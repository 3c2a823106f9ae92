// Stand-in for the engine (UnityEngine): Debug, logging to the console (errors to stderr); drawn lines are kept
// while their duration lasts, as the scene view would show them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.Out.WriteLine(message?.ToString() ?? "Null"); }
        public static void LogWarning(object message) { Console.Out.WriteLine("[Warning] " + message); }
        public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
        public static void LogError(object message) { Console.Error.WriteLine("[Error] " + message); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
        public static void LogException(Exception exception) { Console.Error.WriteLine("[Exception] " + exception); }

        public static readonly List<(Vector3 Start, Vector3 End, Color Color, float Until)> Lines = new List<(Vector3, Vector3, Color, float)>();

        public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0f, bool depthTest = true)
        {
            lock (Lines)
            {
                Lines.RemoveAll(l => l.Until < Time.time);
                Lines.Add((start, end, color, Time.time + duration));
            }
        }
    }
}
