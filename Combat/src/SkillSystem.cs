using UnityEngine;

/// <summary>
/// Combat-wide skill state: the global cooldown that each activation of the local player starts,
/// stuns, and the effect assets of a combat map.
/// </summary>
public static class SkillSystem
{
    /// <summary>
    /// Seconds every skill of the local player waits after any of them fired.
    /// </summary>
    public const float GLOBAL_COOLDOWN = 0.5f;

    static SyncedTime sm_globalEnd;
    static float sm_globalLength;
    static SyncedTime sm_stunStart;
    static SyncedTime sm_stunEnd;

    public static void ResetGlobalCooldown()
    {
        sm_globalEnd = sm_stunStart = sm_stunEnd = default(SyncedTime);
        sm_globalLength = 0f;
    }

    public static void SetGlobalCooldownFromBegin(uint frame)
    {
        sm_globalEnd = RealtimeConnection.Instance.MakeFrame(frame).Time + GLOBAL_COOLDOWN;
        sm_globalLength = GLOBAL_COOLDOWN;
    }

    /// <summary>
    /// No skill can fire from the start frame until the end frame.
    /// </summary>
    public static void SetStun(uint startFrame, uint endFrame)
    {
        sm_stunStart = RealtimeConnection.Instance.MakeFrame(startFrame).Time;
        sm_stunEnd = RealtimeConnection.Instance.MakeFrame(endFrame).Time;
    }

    /// <summary>
    /// The larger remaining share of the global cooldown and of a running stun.
    /// </summary>
    public static float Cooldown(SyncedTime now)
    {
        float stun = now >= sm_stunStart ? Remaining(sm_stunEnd, sm_stunEnd - sm_stunStart, now) : 0f;
        return Mathf.Max(Remaining(sm_globalEnd, sm_globalLength, now), stun);
    }

    /// <summary>
    /// Share of a wait of length seconds ending at end still left at now, 0 once it has passed.
    /// </summary>
    public static float Remaining(SyncedTime end, float length, SyncedTime now)
    {
        return length > 0f ? Mathf.Clamp01((end - now) / length) : 0f;
    }

    /// <summary>
    /// Loads the visuals of every effect and projectile into the cache, so the first shot of a
    /// match does not stall on loading.
    /// </summary>
    public static void PreloadEffects()
    {
        foreach (var effect in StaticData.Effects.Data)
        {
            if (!string.IsNullOrEmpty(effect.Visual))
            {
                ResourcesCache.Load<GameObject>(effect.Visual);
            }
        }
        foreach (var projectile in StaticData.Projectiles.Data)
        {
            ResourcesCache.Load<GameObject>(projectile.Visual);
        }
    }

    public static void ReleaseEffects()
    {
        ResourcesCache.Clear();
    }
}
