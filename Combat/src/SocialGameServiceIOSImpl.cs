/*
 * Implements ISocialGameService on Unity's Social API with Game Center. Most calls forward to
 * Social or GameCenterPlatform, log the result and pass it to the callback. Authenticate also
 * caches success, so later calls return at once. AchievementInfo is the plain result type that
 * LoadAchievements fills from Unity's IAchievement objects.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class AchievementInfo
{
    public AchievementInfo(string id, double progress, bool completed)
    {
        Id = id;
        PercentCompleted = progress;
        Completed = completed;
    }

    public string Id { get; set; }
    public double PercentCompleted { get; set; }
    public bool Completed { get; set; }
}

public class SocialGameServiceIOSImpl : ISocialGameService
{
    public SocialGameServiceIOSImpl()
    {
        // Turns on the built-in Game Center banner shown when an achievement completes.
        UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
        this.IsAuthenticated = false;
    }

    public bool IsAuthenticated { get; private set; }

    private static Action<bool> pf;

    public void Authenticate(Action<bool> callback)
    {
        // A success is cached but a failure is not, so the next call tries again.
        if (this.IsAuthenticated)
        {
            callback(true);
        }
        else
        {
            Social.localUser.Authenticate(delegate(bool success)
            {
                Debug.Log("[SocialGameServiceIOSImpl.Authenticate] success=" + success);
                this.IsAuthenticated = success;
                callback(success);
            });
        }
    }

    public void ShowAchievementUI()
    {
        Social.ShowAchievementsUI();
    }

    public void ShowLeaderboardUI()
    {
        Social.ShowLeaderboardUI();
    }

    public void ReportProgress(string achievementId, double progress, Action<bool> callback)
    {
        Social.ReportProgress(achievementId, progress, delegate(bool success)
        {
            Debug.Log("[SocialGameServiceIOSImpl.ReportProgress] success=" + success + " id=" + achievementId + " progress=" + progress);
            if (callback != null)
            {
                callback(success);
            }
        });
    }

    public void ReportUnlocked(string achievementId, Action<bool> callback)
    {
        // Unlocking is reported as 100 percent progress.
        Social.ReportProgress(achievementId, 100, delegate(bool success)
        {
            Debug.Log("[SocialGameServiceIOSImpl.ReportUnlocked] success=" + success + " id=" + achievementId);
            if (callback != null)
            {
                callback(success);
            }
        });
    }

    public void LoadAchievements(Action<AchievementInfo[]> callback)
    {
        Social.LoadAchievements(delegate(IAchievement[] achievements)
        {
            // Copies each achievement into AchievementInfo; an empty result gives an empty array.
            AchievementInfo[] resultAchievements = new AchievementInfo[achievements.Length];
            for (int i = 0; i < achievements.Length; i++)
            {
                resultAchievements[i] = new AchievementInfo(achievements[i].id, achievements[i].percentCompleted, achievements[i].completed);
            }
            if (callback != null)
            {
                callback(resultAchievements);
            }
        });
    }

    public void ResetAchievements()
    {
        // The outcome is only logged, since this method takes no callback.
        UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ResetAllAchievements(delegate(bool success)
        {
            Debug.Log("[SocialGameServiceIOSImpl.ResetAchievements] success=" + success);
        });
    }

    public void ReportScore(long score, string board, Action<bool> callback)
    {
        Social.ReportScore(score, board, delegate(bool success)
        {
            Debug.Log("[SocialGameServiceIOSImpl.ReportScore] success=" + success + " board=" + board + " score=" + score);
            if (callback != null)
            {
                callback(success);
            }
        });
    }
}
