/*
 * Places a follow camera around the player boat by setting PositionTarget, LookAtTarget and
 * CameraUp for the CameraController base in every LateUpdate. Yaw is the sum of two smoothed
 * offsets: m_rotationOffset for aiming at a target or direction, and m_rotationOffset2 for player
 * rotation and world locking. Pitch is m_angle plus PitchOffset, held between m_minPitchAngle and
 * m_maxPitchAngle. A horizontal movement multiplier blends from a level frame (0) toward the
 * mesh's wave-tilted frame (1). Start fetches the boat and SimpleCamera, so LateUpdate and the
 * LockWorldOrientation setter depend on it having run.
 */
using UnityEngine;
using Ocean;
using Ocean.Framework;

public class SailCameraController : CameraController
{

    /// <summary>
    /// Starting framing values. SetSkill overwrites them with the low- or high-arc presets, and the
    /// auto-pitch and world-lock branches of LateUpdate rewrite m_angle.
    /// </summary>
    float m_cameraBaseHeight = 0;
    float m_lookAtHeight = 0.75f;
    float m_distance = 3f;
    float m_angle = 25f;

    private Targeting m_targeting;
    private PlayerBoat m_pb;
    public SimpleCamera m_camera;

    public float m_verticalMovementMultiplier = 0.2f;
    public float m_horizontalMovementMultiplier = 0.2f;
    public float m_maxLeading = 0.75f;
    public float m_lowArcCameraHeight = 0.75f;
    public float m_lowArcLookAtHeight = 0.75f;
    public float m_lowArcDistance = 2f;
    public float m_lowArcAngle = 15f;
    public float m_lowArcLookAtDistance = 1f;
    public float m_highArcCameraHeight = 1.75f;
    public float m_highArcLookAtHeight = 1.75f;
    public float m_highArcDistance = 2.5f;
    public float m_highArcAngle = 25f;
    public float m_highArcLookAtDistance = 1f;
    public float m_minPitchAngle = -15f;
    public float m_maxPitchAngle = 65f;


    /// <summary>
    /// LateUpdate eases the current value toward the target set by SetSkill, using m_HMMSpeed as
    /// the velocity. It uses 0 instead while nothing is aimed, a boat is targeted or manual aiming
    /// is active.
    /// </summary>
    private float m_currentHorizontalMovementMultiplier = 0;
    private float m_targetHorizontalMovementMultiplier = 0;
    private float m_HMMSpeed = 0;

    internal float m_defaultCameraFov = 60;

    /// <summary>
    /// Yaw offsets are in degrees, each with a target and a SmoothDampAngle velocity. The camera
    /// turns by minus their sum, so moving value from one offset to the other while keeping the sum
    /// fixed leaves the view still.
    /// </summary>
    internal float m_rotationOffset = 0f;
    internal float m_rotationOffsetTarget = 0f;
    internal float m_rotationOffsetVelocity = 0f;
    internal float m_rotationOffset2 = 0f;
    internal float m_rotationOffsetTarget2 = 0f;
    internal float m_rotationOffsetVelocity2 = 0f;
    float m_pitchOffset = 0f;
    float m_previousYawAngle = 0f;
    bool m_lockWorldOrientation = false;
    /// <summary>
    /// Pitch captured from m_angle when world locking turns on, then reapplied on every untargeted
    /// frame.
    /// </summary>
    float m_lockedPitchOffset = 0;

    public bool LockWorldOrientation
    {
        get { return m_lockWorldOrientation; }
        set
        {
            m_lockWorldOrientation = value;
            if (m_lockWorldOrientation)
            {
                Transform meshTransform = m_pb.MeshRoot.transform;
                Vector3 xz = new Vector3(meshTransform.forward.x, 0, meshTransform.forward.z);
                // Signed yaw of the mesh's flattened forward from world forward, positive toward
                // +X (clockwise seen from above); facing +X gives 90. The first locked frame's
                // deltaYaw is measured from this heading.
                m_previousYawAngle = Vector3.Angle(Vector3.forward, xz) * Mathf.Sign(Vector3.Cross(Vector3.forward, xz).y);

                m_lockedPitchOffset = m_angle;
                m_pitchOffset = 0;
            }
        }
    }
    public float PitchOffset
    {
        get { return m_pitchOffset; }
        set { m_pitchOffset = value; }
    }

    public bool AutoRotatePitch { get; set; }

    public float GetPitch()
    {
        return m_angle + m_pitchOffset;
    }

    public void DirectRotate(float angle, Vector3 axis)
    {
        // Turns the camera immediately, pivoting on the boat mesh position, instead of going
        // through the smoothed targets.
        m_camera.DirectRotate(angle, axis, m_pb.MeshRoot.transform.position);
    }

    void OnEnable()
    {
        Enable();
    }

    void Start()
    {
        // m_pb is read by nearly every method here.
        m_pb = GetComponent<PlayerBoat>();

        m_camera = SimpleCamera.Instance;
        if (m_camera == null)
        {
            // Without a SimpleCamera the controller disables itself, so LateUpdate never runs.
            this.enabled = false;
            return;
        }

        ResetDirection();

        var mt = m_pb.MeshRoot.transform;
        // Rotates the backward vector by m_angle about the boat's right axis, which tilts it
        // upward, then scales it by m_distance. With 25 and 3 the camera starts 3 units back and
        // about 1.27 up.
        var v = Quaternion.AngleAxis(m_angle, mt.right) * -mt.forward * m_distance;

        m_camera.Reset(mt.position + new Vector3(0, m_lookAtHeight, 0), mt.position + new Vector3(0, m_cameraBaseHeight, 0) + v);
        m_camera.LookAtSmoothTime = 0.2f;
        m_camera.PositionSmoothTime = 0.2f;
        m_defaultCameraFov = m_camera.Camera.fieldOfView;
    }

    void OnDisable()
    {
        Disable();
    }

    public void ResetDirection()
    {
        m_rotationOffsetTarget = 0;
        m_rotationOffsetVelocity = 0;
        m_rotationOffsetTarget2 = 0;
        m_rotationOffsetVelocity2 = 0;
        PitchOffset = 0;
    }

    public void RotateYaw(float angle)
    {
        // Value and target move together with zero velocity, so no smoothing catches up
        // afterwards. The sign is flipped because LateUpdate rotates by minus the offsets.
        m_rotationOffset2 -= angle;
        m_rotationOffsetTarget2 -= angle;
        m_rotationOffsetVelocity2 = 0;

        DirectRotate(angle, GetBoatUp(m_currentHorizontalMovementMultiplier));
    }


    float m_lastWaveAngle = 0;
    float m_pitchTimer = 0f;

    public void RotatePitch(float angle)
    {
        // Clamped first so that the stored PitchOffset matches how far the camera actually turned.
        angle = TestPitchChange(angle);
        DirectRotate(angle, m_camera.Camera.transform.right);
        PitchOffset += angle;
        // LateUpdate counts this down and clears PitchOffset once 0.5 s pass without further pitch
        // input.
        m_pitchTimer = 0.5f;
    }

    /// <summary>
    /// Shrinks the step so GetPitch plus the step stays within the limits: pitch 60, step 10 and
    /// maximum 65 give 5. If the pitch is already out of range, it returns the step back to the
    /// bound.
    /// </summary>
    private float TestPitchChange(float angle)
    {
        float p = GetPitch();

        if (p + angle < m_minPitchAngle)
        {
            angle = m_minPitchAngle - p;
        }
        else if (p + angle > m_maxPitchAngle)
        {
            angle = m_maxPitchAngle - p;
        }
        return angle;
    }

    public void SetSkill(Skill currentSkill)
    {
        // A null skill or any unlisted aiming type leaves the framing unchanged. Both listed
        // branches target the same m_horizontalMovementMultiplier.
        if (currentSkill != null)
            switch (currentSkill.Static.Aiming)
            {
                case Ocean.Data.SkillAiming.Type.Arc:
                case Ocean.Data.SkillAiming.Type.DropRay:
                case Ocean.Data.SkillAiming.Type.Ray:
                    m_cameraBaseHeight = m_lowArcCameraHeight;
                    m_lookAtHeight = m_lowArcLookAtHeight;
                    m_distance = m_lowArcDistance;
                    m_angle = m_lowArcAngle;
                    m_targetHorizontalMovementMultiplier = m_horizontalMovementMultiplier;
                    break;
                case Ocean.Data.SkillAiming.Type.HighArc:
                    m_cameraBaseHeight = m_highArcCameraHeight;
                    m_lookAtHeight = m_highArcLookAtHeight;
                    m_distance = m_highArcDistance;
                    m_angle = m_highArcAngle;
                    m_targetHorizontalMovementMultiplier = m_horizontalMovementMultiplier;
                    break;
            }
    }

    float GetAimingRayAngleOffset()
    {
        if (Camera.main != null)
        {
            var aimingCenterRay = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
            var skillRay = SingletonBehaviour<AimingSelector>.Instance.SelectedAiming.GetAimingRay();

            // Unsigned angle in degrees between the screen-centre ray and the skill's aiming ray;
            // LateUpdate adds it to the auto pitch.
            return Vector3.Angle(aimingCenterRay.direction, skillRay.direction);
        }
        else return 0;

    }

    Vector3 GetBoatUp(float currentHorizontalMovementMultiplier)
    {
        // Blends world up (multiplier 0) toward the mesh's tilted up (1) and then normalises; at
        // 0.2 it leans a fifth of the way.
        return ((m_pb.MeshRoot.transform.up - Vector3.up) * currentHorizontalMovementMultiplier + Vector3.up).normalized;
    }

    public Vector3 GetAimingPoint()
    {
        return SingletonBehaviour<AimingSelector>.Instance.SelectedAiming.GetAimingRay().origin;
    }

    public void LookAtTargetBoat(Boat target)
    {
        FollowTargetBoat(target);
        
        // FollowTargetBoat leaves the view still. Clearing the second target lets that offset
        // smooth to 0, which turns the camera onto the target over roughly 0.15 s.
        m_rotationOffsetTarget2 = 0;
        m_rotationOffsetVelocity2 = 0;
        PitchOffset = 0;
    }

    public void FollowTargetBoat(Boat target)
    {
        Vector3 diff = target.MeshRoot.transform.position - m_pb.MeshRoot.transform.position;

        Transform boatTransform = m_pb.transform;
        Vector3 xz = new Vector3(boatTransform.forward.x, 0, boatTransform.forward.z);
        Vector3 diffxz = new Vector3(diff.x, 0, diff.z);
        // Signed angle from the target direction to the boat heading on the flat plane. A target
        // to the boat's right gives a negative value, which LateUpdate's minus sign turns into a
        // rightward yaw.
        float angle = Vector3.Angle(diffxz, xz) * Mathf.Sign(Vector3.Cross(diffxz, xz).y);

        // Keeps the sum of the two offsets unchanged while the first snaps to the bearing. With
        // offsets 10 and 5 and a bearing of 30, the second becomes -15 and the sum stays 15.
        m_rotationOffset2 -= (angle - m_rotationOffset);
        m_rotationOffsetTarget2 = m_rotationOffset2;

        m_rotationOffsetTarget = angle;
        m_rotationOffset = angle;
    }

    public void LookAtDirection(Vector3 direction)
    {
        m_rotationOffsetTarget2 = 0;
        m_rotationOffsetVelocity2 = 0;
        PitchOffset = 0;

        Transform boatTransform = m_pb.transform;
        Vector3 xz = new Vector3(boatTransform.forward.x, 0, boatTransform.forward.z);
        Vector3 diffxz = new Vector3(direction.x, 0, direction.z);
        float angle = Vector3.Angle(diffxz, xz) * Mathf.Sign(Vector3.Cross(diffxz, xz).y);
        

        // Folds the second offset into the first so the total yaw is unchanged, then smooths only
        // the first toward the new direction.
        m_rotationOffset = m_rotationOffset + m_rotationOffset2;
        m_rotationOffsetTarget = angle;
        m_rotationOffset2 = 0;
    }

    void LateUpdate()
    {
        Transform boatMeshTransform = m_pb.MeshRoot.transform;
        Transform boatTransform = m_pb.transform;
        Vector3 boatUp = boatMeshTransform.up;
        Vector3 lookAtLocation = Vector3.zero;

        float targetHMM = m_targetHorizontalMovementMultiplier;

        Aiming aiming = SingletonBehaviour<AimingSelector>.Instance.SelectedAiming;
        if (aiming.GetAimingType() == Aiming.AimingType.None)
        {
            targetHMM = 0;
        }

        Vector3 xz = new Vector3(boatTransform.forward.x, 0, boatTransform.forward.z);
        float yawAngle = Vector3.Angle(Vector3.forward, xz) * Mathf.Sign(Vector3.Cross(Vector3.forward, xz).y);
        // Per-frame turn of the boat root. Crossing ±180 makes a 360 jump, which gives the same
        // rotation once it is used as an angle.
        float deltaYaw = yawAngle - m_previousYawAngle;
        m_previousYawAngle = yawAngle;


        if (m_targeting == null)
            m_targeting = GetComponent<Targeting>();

        if (m_targeting.CurrentTarget != null)
        {
            // While a target is held, yaw snaps to the target bearing without smoothing, and the
            // level frame is used.
            lookAtLocation = m_targeting.CurrentTarget.MeshRoot.transform.position - boatMeshTransform.position;

            targetHMM = 0;

            Vector3 lookAtLocXZ = new Vector3(lookAtLocation.x, 0, lookAtLocation.z);
            Vector3 boatXZ = new Vector3(boatTransform.forward.x, 0, boatTransform.forward.z);
            m_rotationOffsetTarget = Vector3.Angle(lookAtLocXZ, boatXZ) * Mathf.Sign(Vector3.Cross(lookAtLocXZ, boatXZ).y);
            m_rotationOffset = m_rotationOffsetTarget;
            m_rotationOffsetVelocity = 0;

            if (AutoRotatePitch)
            {
                Transform t = m_targeting.CurrentTarget.MeshRoot.transform;
                // Aims at the target position raised by half its hit box height along its up,
                // measured from the aiming ray origin. The elevation is positive when that point
                // is below, which raises the camera, and the aiming ray angle is added to it.
                lookAtLocation = t.position + t.up * (m_targeting.CurrentTarget.HitBox.max.y) * 0.5f - GetAimingPoint();
                lookAtLocXZ = new Vector3(lookAtLocation.x, 0, lookAtLocation.z);
                m_angle = Vector3.Angle(lookAtLocXZ, lookAtLocation) * Mathf.Sign(-lookAtLocation.y) + GetAimingRayAngleOffset();

                // Clamps m_angle against the pitch offset and last frame's clipped wave angle.
                // With minimum -15, delta 5 and a computed -25, m_angle becomes -20.
                float delta = PitchOffset + m_lastWaveAngle;
                if (m_angle + delta < m_minPitchAngle)
                {
                    m_angle = m_minPitchAngle - delta;
                }
                else if (m_angle + delta > m_maxPitchAngle)
                {
                    m_angle = m_maxPitchAngle - delta;
                }
            }
        }
        else
        {
            // m_angle keeps the last auto-pitch value after the target is gone, until world lock
            // or SetSkill rewrites it.
            if (aiming.ManualAimingActive)
            {
                targetHMM = 0;
            }

            if (LockWorldOrientation)
            {
                // Adding the boat's own turn to the second offset cancels that turn, so the camera
                // holds a world heading. Value and target move together, so there is no lag.
                m_rotationOffsetTarget2 += deltaYaw;
                m_rotationOffset2 = m_rotationOffsetTarget2;
                m_rotationOffsetVelocity2 = 0;
                m_angle = m_lockedPitchOffset;
            }
        }


        if (m_pitchTimer > 0)
        {
            m_pitchTimer -= Time.deltaTime;
            if (m_pitchTimer <= 0)
            {
                PitchOffset = 0;
            }
        }

        // The multiplier eases over 0.3 s and both yaw offsets over 0.15 s.
        m_currentHorizontalMovementMultiplier = Mathf.SmoothDamp(m_currentHorizontalMovementMultiplier, targetHMM, ref m_HMMSpeed, 0.3f);
        boatUp = GetBoatUp(m_currentHorizontalMovementMultiplier);

        m_rotationOffset = Mathf.SmoothDampAngle(m_rotationOffset, m_rotationOffsetTarget, ref m_rotationOffsetVelocity, 0.15f);
        m_rotationOffset2 = Mathf.SmoothDampAngle(m_rotationOffset2, m_rotationOffsetTarget2, ref m_rotationOffsetVelocity2, 0.15f);

        Quaternion yawRotation = Quaternion.AngleAxis(-m_rotationOffset - m_rotationOffset2, boatUp);

        Vector3 forward = Vector3.forward;
        Vector3 right = Vector3.right;

        // Forward and right blend the root's axes toward the mesh's tilted axes by the same
        // multiplier as the up vector.
        forward = (boatMeshTransform.transform.forward - boatTransform.forward) * m_currentHorizontalMovementMultiplier + boatTransform.forward;
        forward = forward.normalized;

        right = (boatMeshTransform.transform.right - boatTransform.right) * m_currentHorizontalMovementMultiplier + boatTransform.right;
        right = right.normalized;

        // Wave pitch of the blended forward in degrees, positive when the bow points up.
        float angle = Vector3.Angle(forward, new Vector3(forward.x, 0, forward.z)) * Mathf.Sign(forward.y);
        float tangle = TestPitchChange(angle);
        // The clipped wave angle is kept for the auto-pitch clamp on the next frame.
        m_lastWaveAngle = tangle;

        Vector3 v = new Vector3(-forward.x, -forward.y, -forward.z).normalized;

        // Subtracting angle minus tangle removes the part of the wave tilt that was clipped. With
        // pitch 60, maximum 65 and a wave angle of 10, tangle is 5 and the camera rotates by 55
        // instead of 60.
        Vector3 cameraDirection = Quaternion.AngleAxis(GetPitch() - (angle - tangle), yawRotation * right) * (yawRotation * v);


        Vector3 camv = cameraDirection * m_distance;


        Vector3 vel = m_pb.Predicted.Velocity.normalized;
        // The lead is 0 when the boat moves along the camera's forward (dot 1). It is the clamped
        // speed when the boat moves across the view, and twice that when it heads at the camera.
        // Dot 0, speed 2 and m_maxLeading 0.75 give 0.75 along the velocity; a stopped boat gets
        // no lead.
        float dot = Vector3.Dot(m_camera.transform.forward, vel);
        Vector3 ortho = (1 - dot) * vel;
        Vector3 leading = ortho * Mathf.Clamp(m_pb.Predicted.Velocity.magnitude, 0f, m_maxLeading);

        // Both targets carry the same lead and height, so the camera circles the raised point.
        PositionTarget = boatMeshTransform.position + camv + leading + boatUp * m_lookAtHeight;
        LookAtTarget = boatMeshTransform.position + leading + boatUp * m_lookAtHeight;
        CameraUp = boatUp;
    }

    void OnDrawGizmos()
    {
        // Editor lines: blue and cyan show the first offset's current and target yaw, magenta and
        // red the combined yaw, and yellow the blended and world up vectors.
        Transform boatTransform = m_pb.transform;

        Quaternion quat1 = Quaternion.AngleAxis(-m_rotationOffset, Vector3.up);
        Vector3 forward = quat1 * boatTransform.forward;
        Debug.DrawLine(m_pb.MeshRoot.transform.position, m_pb.MeshRoot.transform.position + forward, Color.blue);

        quat1 = Quaternion.AngleAxis(-m_rotationOffsetTarget, Vector3.up);
        forward = quat1 * m_pb.transform.forward;
        Debug.DrawLine(m_pb.MeshRoot.transform.position, m_pb.MeshRoot.transform.position + forward, Color.cyan);

        quat1 = Quaternion.AngleAxis(-m_rotationOffset2 - m_rotationOffset, Vector3.up);
        forward = quat1 * m_pb.transform.forward;
        Debug.DrawLine(m_pb.MeshRoot.transform.position, m_pb.MeshRoot.transform.position + forward, Color.magenta);

        quat1 = Quaternion.AngleAxis(-m_rotationOffsetTarget2 - m_rotationOffset, Vector3.up);
        forward = quat1 * m_pb.transform.forward;
        Debug.DrawLine(m_pb.MeshRoot.transform.position, m_pb.MeshRoot.transform.position + forward, Color.red);

        Debug.DrawLine(m_pb.MeshRoot.transform.position, m_pb.MeshRoot.transform.position + GetBoatUp(m_currentHorizontalMovementMultiplier), Color.yellow);
        Debug.DrawLine(m_pb.MeshRoot.transform.position, m_pb.MeshRoot.transform.position + Vector3.up, Color.yellow);
    }
}
