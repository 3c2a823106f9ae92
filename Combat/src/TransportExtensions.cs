using UnityEngine;

/// <summary>
/// Conversions between the wire types of Ocean.Proto and the engine's vectors and the physics state.
/// </summary>
public static class TransportExtensions
{
    public static Vector3 ToUnity(this Ocean.Proto.Vector3 v)
    {
        return new Vector3(v.x, v.y, v.z);
    }

    public static Vector2 ToUnity(this Ocean.Proto.Vector2 v)
    {
        return new Vector2(v.x, v.y);
    }

    public static Quaternion ToUnity(this Ocean.Proto.Quaternion q)
    {
        return new Quaternion(q.x, q.y, q.z, q.w);
    }

    public static Ocean.Proto.Vector3 ToProto(this Vector3 v)
    {
        return new Ocean.Proto.Vector3 { x = v.x, y = v.y, z = v.z };
    }

    /// <summary>
    /// Optional rates that are absent count as zero; the time is that of the message's timestamp
    /// frame when it has one.
    /// </summary>
    public static PhysicsState ToPhysicsState(this Ocean.Proto.PhysUpdate pu)
    {
        var state = new PhysicsState();
        state.Position = pu.position.ToUnity();
        state.Orientation = pu.orientation;
        state.Velocity = pu.velocity != null ? pu.velocity.ToUnity() : Vector3.zero;
        state.AngularVelocity = pu.angular_velocity;
        state.TurretOrientation = pu.turret_orientation;
        state.TurretAngularVelocity = pu.turret_angular_velocity;
        state.TurretPitch = pu.turret_pitch;
        state.TurretPitchVelocity = pu.turret_pitch_velocity;
        if (pu.timestampSpecified && RealtimeConnection.Instance != null)
        {
            state.Time = RealtimeConnection.Instance.MakeFrame(pu.timestamp).Time;
        }
        return state;
    }
}
