using System;

/// <summary>
/// The platform's game service (sign-in, achievement and leaderboard screens) as SocialController uses it.
/// </summary>
public interface ISocialGameService
{
    bool IsAuthenticated { get; }

    void Authenticate(Action<bool> callback);

    void ShowAchievementUI();

    void ShowLeaderboardUI();
}
