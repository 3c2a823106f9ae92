/*
 * Implements ISocialGameService with no platform behind it. It starts authenticated, shows no UI
 * and answers each report with success synchronously.
 */
using System;

public class SocialGameServiceNullImpl : ISocialGameService
{
    public SocialGameServiceNullImpl()
    {
        this.IsAuthenticated = true;
    }

    public bool IsAuthenticated { get; private set; }

    public void Authenticate(Action<bool> callback)
    {
        // The callback runs before the method returns.
        callback(true);
    }

    public void ShowAchievementUI()
    {
    }

    public void ShowLeaderboardUI()
    {
    }

    public void ReportProgress(string achievementId, double progress, Action<bool> callback)
    {
        callback(true);
    }

    public void ReportUnlocked(string achievementId, Action<bool> callback)
    {
        callback(true);
    }

    public void LoadAchievements(Action<AchievementInfo[]> callback)
    {
        // Loading always yields an empty array.
        callback(new AchievementInfo[] {});
    }

    public void ResetAchievements()
    {
    }

    public void ReportScore(long score, string board, Action<bool> callback)
    {
        // A null callback is allowed here.
        if (callback != null)
        {
            callback(true);
        }
    }
}
