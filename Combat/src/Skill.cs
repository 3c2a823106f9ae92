using System.Collections.Generic;
using Ocean.Data;
using Ocean.Proto;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

/// <summary>
/// One weapon or ability of a player in combat: the server's SkillData (Dynamic) joined with its
/// skill table row (Static), its effects, its cooldown and its projectiles' flight.
/// </summary>
public class Skill
{
    static uint sm_lastUserdata;

    /// <summary>
    /// Downward acceleration of this skill's projectiles: 8 ArcHeight speed² / range² for an arc
    /// (see CalculateProjectileFiringVector), none for a straight shot. An activation from the
    /// server sets the value it was fired with.
    /// </summary>
    public float m_gravity;

    SyncedTime m_cooldownEnd;
    float m_cooldownLength;
    // userdata of local activations already played by OnActivateLocal, so their echo is not
    // played twice.
    List<uint> m_predicted = new List<uint>();

    public Skill(SkillData data)
    {
        Dynamic = data;
        Static = SkillRow.Get(BaseItemRow.GetRow<ItemRow>(data.item_type_id).TypeID);
        Effects = new Effect[data.effects.Count];
        for (int i = 0; i < Effects.Length; ++i)
        {
            Effects[i] = new Effect(this, data.effects[i]);
        }
        float speed = ProjectileSpeed;
        m_gravity = MaxRange > 0f ? 8f * Static.ArcHeight.GetValueOrDefault() * speed * speed / (MaxRange * MaxRange) : 0f;
    }

    public SkillData Dynamic { get; private set; }
    public SkillRow Static { get; private set; }
    public Effect[] Effects { get; private set; }
    public uint Player { get { return Dynamic.player_id; } }

    /// <summary>
    /// The server's range (perks included) when it sent one, else the table's.
    /// </summary>
    public float MaxRange { get { return Dynamic.max_range > 0f ? Dynamic.max_range : Static.MaxRange.GetValueOrDefault(); } }
    public float ProjectileSpeed { get { return Static.ProjectileSpeed.GetValueOrDefault(); } }

    /// <summary>
    /// Remaining share of the longest wait before the skill can fire again (its own cooldown, the
    /// global cooldown or a stun): 1 just after it starts, exactly 0 when ready.
    /// </summary>
    public float TotalCooldown()
    {
        SyncedTime now = SyncedTime.Now;
        return Mathf.Max(SkillSystem.Remaining(m_cooldownEnd, m_cooldownLength, now), SkillSystem.Cooldown(now));
    }

    /// <summary>
    /// The server's cooldown end frame; the fill is measured against the table cooldown, or the
    /// whole wait when that is longer.
    /// </summary>
    public void SetCooldownFromEnd(uint frame)
    {
        m_cooldownEnd = RealtimeConnection.Instance.MakeFrame(frame).Time;
        m_cooldownLength = Mathf.Max(Static.Cooldown, m_cooldownEnd - SyncedTime.Now);
    }

    /// <summary>
    /// Fires from the local player's boat toward target: plays the activation at once, starts the
    /// cooldown and sends it to the server, which echoes it back with the same userdata.
    /// </summary>
    public void OnActivateLocal(InstanceController.Player player, Transform meshRoot, Transform shootingPos, Vector3 target)
    {
        Vector3 position = shootingPos.position;
        Vector3 velocity;
        if (Static.Aiming == SkillAiming.Type.Self || Static.Aiming == SkillAiming.Type.FIXED)
        {
            velocity = meshRoot.forward * ProjectileSpeed;
        }
        else
        {
            CalculateProjectileFiringVector(position, target, out velocity);
        }

        Frame frame = RealtimeConnection.Instance.Frame;
        var msg = new ItemActivate
        {
            player_id = player.ID,
            skill_index = Dynamic.index,
            position = position.ToProto(),
            velocity = velocity.ToProto(),
            gravity = m_gravity,
            timestamp = frame.Id,
            userdata = ++sm_lastUserdata
        };
        OnActivate(player, position, velocity, m_gravity, frame, msg);
        m_predicted.Add(msg.userdata);

        m_cooldownEnd = frame.Time + Static.Cooldown;
        m_cooldownLength = Static.Cooldown;
        RealtimeConnection.Send(msg);
    }

    /// <summary>
    /// Plays an activation on every effect, unless it is the echo of one played locally.
    /// </summary>
    public void OnActivate(InstanceController.Player player, Vector3 position, Vector3 velocity, float gravity, Frame frame, ItemActivate msg)
    {
        if (msg.userdataSpecified && m_predicted.Remove(msg.userdata))
        {
            return;
        }
        for (int i = 0; i < Effects.Length; ++i)
        {
            Effects[i].OnActivate(position, velocity, gravity, player, frame, msg);
        }
    }

    /// <summary>
    /// Launch velocity from one point toward another; false when the target is out of range (the
    /// shot then goes as far as the range allows) or above the arc. A straight shot flies at the
    /// projectile speed. An arc leaves at the fixed angle whose level shot to the max range peaks
    /// ArcHeight high, with the speed that carries it to the target; at the max range its
    /// horizontal speed is the projectile speed.
    /// </summary>
    public bool CalculateProjectileFiringVector(Vector3 from, Vector3 to, out Vector3 velocity)
    {
        Vector3 delta = to - from;
        Vector3 flat = new Vector3(delta.x, 0f, delta.z);
        float distance = flat.magnitude;
        Vector3 dir = distance > 0f ? flat / distance : Vector3.forward;
        float minRange = Static.MinRange.GetValueOrDefault();
        bool inRange = distance >= minRange && (MaxRange <= 0f || distance <= MaxRange);

        if (m_gravity <= 0f)
        {
            velocity = dir * ProjectileSpeed;
            return inRange;
        }

        float tan = 4f * Static.ArcHeight.GetValueOrDefault() / MaxRange;
        float x = Mathf.Clamp(distance, minRange, MaxRange);
        // How far the target lies below the straight launch line; the arc falls g x² / (2 vx²).
        float drop = x * tan - delta.y;
        if (drop <= 0f)
        {
            inRange = false;
            drop = x * tan;
        }
        float vx = drop > 0f ? Mathf.Sqrt(m_gravity * x * x / (2f * drop)) : 0f;
        velocity = dir * vx + Vector3.up * (vx * tan);
        return inRange;
    }

    /// <summary>
    /// Where a projectile launched at position with velocity is after time seconds.
    /// </summary>
    public Vector3 CalculateProjectilePosition(float time, Vector3 position, Vector3 velocity)
    {
        return position + velocity * time - Vector3.up * (0.5f * m_gravity * time * time);
    }

    public void OnLifetime(Projectile projectile, Vector3 position)
    {
        for (int i = 0; i < Effects.Length; ++i) Effects[i].OnLifetime(projectile, position, Vector3.up);
    }

    public void OnCollision(Projectile projectile, Projectile.Collision collision)
    {
        for (int i = 0; i < Effects.Length; ++i) Effects[i].OnCollision(projectile, collision);
    }

    public void OnCollisionWater(Projectile projectile, Projectile.Collision collision)
    {
        for (int i = 0; i < Effects.Length; ++i) Effects[i].OnCollisionWater(projectile, collision);
    }

    public void OnCollisionTerrain(Projectile projectile, Projectile.Collision collision)
    {
        for (int i = 0; i < Effects.Length; ++i) Effects[i].OnCollisionTerrain(projectile, collision);
    }

    public void OnCollisionSelf(Projectile projectile, Projectile.Collision collision)
    {
        for (int i = 0; i < Effects.Length; ++i) Effects[i].OnCollisionSelf(projectile, collision);
    }

    public void OnCollisionNotSelf(Projectile projectile, Projectile.Collision collision)
    {
        for (int i = 0; i < Effects.Length; ++i) Effects[i].OnCollisionNotSelf(projectile, collision);
    }

    public void OnCollisionTeammates(Projectile projectile, Projectile.Collision collision)
    {
        for (int i = 0; i < Effects.Length; ++i) Effects[i].OnCollisionTeammates(projectile, collision);
    }

    public void OnCollisionTeam(Projectile projectile, Projectile.Collision collision)
    {
        for (int i = 0; i < Effects.Length; ++i) Effects[i].OnCollisionTeam(projectile, collision);
    }

    public void OnCollisionEnemy(Projectile projectile, Projectile.Collision collision)
    {
        for (int i = 0; i < Effects.Length; ++i) Effects[i].OnCollisionEnemy(projectile, collision);
    }

    public void OnCollisionOthers(Projectile projectile, Projectile.Collision collision)
    {
        for (int i = 0; i < Effects.Length; ++i) Effects[i].OnCollisionOthers(projectile, collision);
    }

    public void OnCollisionShield(Projectile projectile, Projectile.Collision collision)
    {
        for (int i = 0; i < Effects.Length; ++i) Effects[i].OnCollisionShield(projectile, collision);
    }
}
