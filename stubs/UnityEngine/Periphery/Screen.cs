// Stand-in for the engine (UnityEngine): a fixed 1280x720 Screen at 96 dpi, SleepTimeout, QualitySettings and SystemInfo.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static float dpi { get { return 96f; } }
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class QualitySettings
    {
        public static int masterTextureLimit { get; set; }
    }

    public static class SystemInfo
    {
        public static string deviceModel { get { return "PC"; } }
        public static string graphicsDeviceName { get { return "Null Device"; } }
        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20); } }

        // Stable for this machine and user.
        public static string deviceUniqueIdentifier
        {
            get
            {
                // This is a SHA-1 of the machine and user names as 40 lowercase hex digits, not a
                // hardware-based ID as in Unity, so machines and users with the same names get the
                // same value.
                var hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                return Convert.ToHexString(hash).ToLowerInvariant();
            }
        }
    }
}
