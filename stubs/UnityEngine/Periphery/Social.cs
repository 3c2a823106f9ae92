// Stand-in for the engine (UnityEngine): Social and the SocialPlatforms interfaces; there is no game-centre
// service here, so the local user never signs in and every report fails.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        string userName { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IAchievement
    {
        string id { get; }
        double percentCompleted { get; }
        bool completed { get; }
    }

    sealed class LocalUser : ILocalUser
    {
        public bool authenticated { get { return false; } }
        public string userName { get { return string.Empty; } }
        public void Authenticate(Action<bool> callback) { callback?.Invoke(false); }
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    public class GameCenterPlatform
    {
        /// <summary>
        /// Empty body, whereas on iOS Unity's method turns the Game Center completion banner on or
        /// off.
        /// </summary>
        public static void ShowDefaultAchievementCompletionBanner(bool value) { }
        public static void ResetAllAchievements(Action<bool> callback) { callback?.Invoke(false); }
    }
}

namespace UnityEngine
{
    using UnityEngine.SocialPlatforms;

    public static class Social
    {
        static readonly ILocalUser user = new LocalUser();

        public static ILocalUser localUser { get { return user; } }
        public static void ShowAchievementsUI() { }
        public static void ShowLeaderboardUI() { }
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { callback?.Invoke(false); }
        public static void ReportScore(long score, string board, Action<bool> callback) { callback?.Invoke(false); }
        public static void LoadAchievements(Action<IAchievement[]> callback) { callback?.Invoke(new IAchievement[0]); }
    }
}
