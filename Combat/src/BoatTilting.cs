/*
 * PhysicsState holds a boat's position, heading, velocities and turret angles at one synced time.
 * BoatTilting reads the parent boat's predicted state after each frame's updates. It rolls the
 * mesh root about its local forward axis by two parts added together: a lean that grows while
 * turning at speed and decays over time, and a slow sine rocking. IslandPvP maps get no tilt at
 * all.
 */
using UnityEngine;

public struct PhysicsState {
    public Vector3 Position;
    public float Orientation;
    public Vector3 Velocity;
    public float AngularVelocity;
    public float TurretOrientation;
    public float TurretAngularVelocity;
    public float TurretPitch;
    public float TurretPitchVelocity;
    public SyncedTime Time;
    public Vector3 MovementVector {
        get {
            // Heading 0 gives rad = HALF_PI and so (0,0,1) along +z; a heading of HALF_PI gives
            // (1,0,0), so heading grows clockwise seen from above.
            float rad = (Maths.HALF_PI - Orientation);
            return new Vector3(Mathf.Cos(rad), 0.0f, Mathf.Sin(rad));
        }
    }
    public Quaternion Rotation { get { return Maths.QuatAngleAxis(Orientation, Vector3.up); } }
}

public class BoatTilting : MonoBehaviour {
    private Boat m_boat;
    private float m_currentAngle;

    private float m_maxAngle = 15.0f;
    private float m_maxRockingAngle = 5.0f;

    void Start () {
        m_boat = GetComponentInParent<Boat>();
    }

    void LateUpdate() {
        if (InstanceController.MapData.Type != Ocean.Data.MapType.Type.IslandPvP) {
            // Degrees per second times speed, so a faster boat turning harder leans further.
            float angularFreq = m_boat.Predicted.AngularVelocity * Mathf.Rad2Deg;
            float movementMagnitude = m_boat.Predicted.Velocity.magnitude;

            float inducedAngle = angularFreq * movementMagnitude;
            // Scales the lean by 0.35 per second whatever the frame rate, e.g. dt 0.5 multiplies
            // it by about 0.59.
            m_currentAngle *= Mathf.Pow(0.35f, Time.deltaTime);
            m_currentAngle += inducedAngle * Time.deltaTime * 0.25f;

            float rockingAngle = Mathf.Sin(Time.time * 0.5f) * m_maxRockingAngle;

            // The sum is bounded, e.g. a lean of 13 plus rocking of 5 gives 18, clamped to 15
            // degrees.
            rockingAngle = Mathf.Clamp(m_currentAngle + rockingAngle, -m_maxAngle, m_maxAngle);

            // The angle is in degrees and is applied in the mesh root's own space.
            m_boat.MeshRoot.transform.Rotate(Vector3.forward, rockingAngle, Space.Self);
        }
    }
} // BoatTilting
