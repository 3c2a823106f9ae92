/*
 * Keeps a client-side table of achievement status, keyed by achievement id and filled from
 * realtime server messages, and answers whether any reward is still unclaimed. The table is static
 * and shared by every controller instance, while each instance registers its own listeners in
 * Start. A full AchievementData message replaces the table; unlock and progress messages update
 * single entries. Every change, including a local claim, raises the static OnChanged event.
 */
using System.Linq;
using Ocean;
using Ocean.Data;
using Ocean.Proto;
using UnityEngine;

/// <summary>
/// Per-achievement counters: Tier is the highest tier reached, and Claimed is how many tiers have
/// had their reward claimed.
/// </summary>
public class AchievementStatus
{
  public uint Tier;
  public uint Claimed;
  public ulong Progress;
}

public class AchievementsController : MonoBehaviour
{
  public delegate void ChangedAction();
  public static event ChangedAction OnChanged;

  static System.Collections.Generic.Dictionary<uint, AchievementStatus> sm_achievements = new System.Collections.Generic.Dictionary<uint, AchievementStatus>();
  
  public static bool AchievementsReceived { get; private set; }
  
  void Start()
  {
    RealtimeConnection.AddListener<AchievementData>(OnAchievementData);
    RealtimeConnection.AddListener<AchievementUnlocked>(OnAchievementUnlocked);
    RealtimeConnection.AddListener<AchievementProgress>(OnAchievementProgress);
  }
  
  void OnDestroy()
  {
    RealtimeConnection.RemoveListenersForTarget(this);
  }
  
  /// <summary>
  /// Never returns null: an unknown id gets a zeroed entry that is stored, so later calls return
  /// the same object. A zeroed entry has Claimed equal to Tier, so it never counts as unclaimed.
  /// </summary>
  public static AchievementStatus GetAchievementStatus(uint id)
  {
    AchievementStatus status;
    if (!sm_achievements.TryGetValue(id, out status))
    {
      status = new AchievementStatus();
      sm_achievements[id] = status;
    }
    
    return status;
  }
  
  public static void ClaimAchievement(uint id)
  {
    // The local claim count is raised before sending, so the request names the next tier to claim.
    // For example, Tier 3 and Claimed 1 sends tier 2 and leaves Claimed at 2.
    var status = GetAchievementStatus(id);
    ++status.Claimed;
    
    RealtimeConnection.Send(new ClaimAchievementReward
    {
      id = id,
      tier = status.Claimed
    });
    
    if (OnChanged != null)
      OnChanged();
  }
  
  public static bool HasUnclaimedAchievements()
  {
    foreach (var item in sm_achievements)
    {
      // An entry counts only if a tier is still unclaimed and the static row for its current tier
      // is ENABLED. First requires such a row to exist for the id and tier.
      if (item.Value.Claimed < item.Value.Tier)
      {
        var row = StaticData.Achievements.Data.First(r => r.ID == item.Key && r.Tier == item.Value.Tier);
        if (row.Status == AchievementRow.AchievementStatus.ENABLED)
        {
          return true;
        }
      }
    }
    
    return false;
  }
  
  public static bool HasUnclaimedAchievements(Ocean.Data.Achievement.Group group)
  {
    foreach (var item in sm_achievements)
    {
      if (item.Value.Claimed < item.Value.Tier)
      {
        var row = StaticData.Achievements.Data.First(r => r.ID == item.Key && r.Tier == item.Value.Tier);
        if (row.Group == group && row.Status == AchievementRow.AchievementStatus.ENABLED)
        {
          return true;
        }
      }
    }
    
    return false;
  }
  
  void OnAchievementData(AchievementData msg)
  {
    AchievementsReceived = true;
    
    // The snapshot replaces everything, so ids missing from the message are dropped.
    sm_achievements.Clear();
    for (int i = 0; i < msg.achievements.Count; ++i)
    {
      var achievement = msg.achievements[i];
      var status = new AchievementStatus();
      status.Tier = achievement.achieved_tier;
      status.Claimed = achievement.rewards_claimed;
      status.Progress = achievement.progress;

      sm_achievements[achievement.id] = status;
    }
    
    if (OnChanged != null)
      OnChanged();
  }
  
  void OnAchievementUnlocked(AchievementUnlocked msg)
  {
    // Only the tier changes here; Claimed and Progress keep their local values.
    var status = GetAchievementStatus(msg.id);
    status.Tier = msg.tier;
    
    AchievementPopup.Show(msg.id, msg.tier);

    if (OnChanged != null)
      OnChanged();
  }
  
  void OnAchievementProgress(AchievementProgress msg)
  {
    var status = GetAchievementStatus(msg.achievement_id);
    status.Progress = msg.progress;
    
    if (OnChanged != null)
      OnChanged();
  }
}
