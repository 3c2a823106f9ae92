/*
 * Abstract base for the player boat's aiming component. When enabled it finds the boat, turret,
 * camera controller and targeting objects, and it holds the selected skill plus the current and
 * target aim points. Fire activates a skill from the turret toward the current aim point plus
 * offset. Subclasses implement Update and GetAimingType and may override the offset, manual-aiming
 * and target-change hooks. The base helpers turn an aim point and firing velocity into turret yaw
 * and pitch, place the screen reticle and skill visualization, and pick the enemy boat nearest an
 * aiming ray. OnEnable must run before the helpers, since they dereference the references it looks
 * up, and OnDisable clears the skill, hides visuals and unsubscribes from target changes.
 */
using System.Collections.Generic;
using UnityEngine;
using Ocean;
using Ocean.Serialize;
using Ocean.Data;

/// <summary>
/// Lives on a child of the PlayerBoat object, since OnEnable reads the boat from transform.parent;
/// in hub maps Start disables it.
/// </summary>
public abstract class Aiming : MonoBehaviour
{
    /// <summary>
    /// Pitch clamp range for UpdateTurretAngles, in degrees; the clamped value is converted to
    /// radians only afterwards.
    /// </summary>
    private const   float           MIN_TURRET_PITCH    = 0;
    private const   float           MAX_TURRET_PITCH    = 87.0f;

    public          GameObject      m_aimingReticlePrefab;
    public          GameObject      m_trajectoryHitPrefab;

    internal        Targeting       m_targeting;
    internal        PlayerBoat      m_pb;
    internal        Turret          m_turret;
    internal        Skill           m_selectedSkill;
    internal        AimingVisualization m_aimViz;
    internal        SailCameraController    m_sailCamera;

    internal        GameObject      m_aimingReticle;

    internal        float           m_currentTurretAngle;
    internal        float           m_currentTurretPitch;
    /// <summary>
    /// Cap for the turret angular velocity in degrees, converted to radians in UpdateTurretAngles;
    /// 0.1 becomes about 0.00175.
    /// </summary>
    internal        float           m_trackingSpeedAngle    = 0.1f;

    internal        bool            m_manualAimingActive    = false;
    internal        Vector3         m_aimingPosCurrent;
    /// <summary>
    /// Aim point in the boat's local space, captured when manual aiming is turned off so the aim
    /// keeps its place relative to the boat.
    /// </summary>
    internal        Vector3         m_aimingPosLocal        = Vector3.forward;
    internal        Vector3         m_aimingPosTarget       = Vector3.zero;
    /// <summary>
    /// SmoothDamp state for the pitch; it must persist between calls for the damping to stay
    /// continuous, and it is also sent to the boat as the pitch velocity.
    /// </summary>
    private         float           pitchVelocity           = 0.0f;

    internal        Vector3         m_reticlePosition               = Vector3.zero;
    internal        Vector3         m_reticleAnimationVelocity      = Vector3.zero;

    // Aiming visualzations
    public          GameObject      AimVizObj                       { get; set; }

    public float    ZoomLevel                                       { get; set; }
    public bool     ZoomEnabled                                     { get; set; }
    public bool     ZoomAllowed                                     { get; set; }
    public float    ZoomEnableTimer                                 { get; set; }
    public float    ZoomDisableTimer                                { get; set; }
    public virtual  Vector3     Offset                              { get; set; }
    public virtual  bool        ManualAimingActive                  {
        get { return m_manualAimingActive; }
        set {
            m_manualAimingActive    = value;
            // When disabling manual aiming, reset @Offset to 0
            if(!m_manualAimingActive)
            {
                // Captures the aim point with the current offset before the offset is cleared;
                // swapping these two lines would store the point without the offset.
                m_aimingPosLocal    = m_pb.transform.InverseTransformPoint(GetCurrentAimingPositionWithOffset());
                Offset              = Vector2.zero;
                // Reset pitch offset only on a valid current target - otherwise it will synchronize pitch offset to 0
                if(m_targeting.CurrentTarget != null)
                {
                    m_sailCamera.PitchOffset    = 0;
                }
            }
        }
    }
    internal        virtual void    UpdateManualAiming(Boat target)
    { }

    /// <summary>
    /// Returns the target aim point unchanged, except for skills aimed on the water surface, whose
    /// height is replaced by the water height sampled at the same x and z.
    /// </summary>
    internal virtual Vector3    GetTargetAimingPositionWithOffset()
    {
        Vector3     ret         = m_aimingPosTarget;
        if( m_selectedSkill != null &&
            m_selectedSkill.Static.Aiming == SkillAiming.Type.CurColOnWater )
        {
            ret.y = SubdivisionWater.Instance.SampleHeight(ret.x, ret.z);
        }
        return ret;
    }

    /// <summary>
    /// The base adds no offset, so GetCurrentAimingPositionWithOffset equals m_aimingPosCurrent
    /// unless a subclass overrides this.
    /// </summary>
    internal        virtual Vector3 GetOffsetInWorld()
    {
        return Vector3.zero;
    }

    internal Vector3 GetCurrentAimingPositionWithOffset()
    {
        return  m_aimingPosCurrent + GetOffsetInWorld();
    }

    public enum AimingType
    {
        AIMING_RAY,
        AIMING_OFFSET,
        None
    }

    public abstract void Update();
    public abstract Aiming.AimingType GetAimingType();

    void            Awake()
    {
    }

    void            OnEnable()
    {
        // Requires a parent carrying a PlayerBoat; the turret, camera controller and Targeting are
        // looked up again on each enable.
        m_pb            = transform.parent.gameObject.GetComponent<PlayerBoat>();
        m_turret        = m_pb.GetComponentInChildren<Turret>();
        m_sailCamera    = FindObjectOfType<SailCameraController>();
        m_targeting     = FindObjectOfType<Targeting>();
        ZoomLevel       = 1.0f;
        ZoomAllowed     = true;

        InstantiateAimingPrefabs();
        // Subscribed here and removed in OnDisable, keeping the static event's handlers paired
        // with enable and disable.
        Targeting.TargetChanged      += TargetChanged;
    }

    void            Start()
    {
        if (InstanceController.MapData.Type == MapType.Type.Hub)
        {
            // Disabling here runs OnDisable, which clears the skill, hides the visuals and
            // unsubscribes.
            enabled = false;
        }
    }

    void            OnDisable()
    {
        SetSelectedSkill(null);
        HideAimingVisuals();
        Targeting.TargetChanged      -= TargetChanged;
    }

    void OnDestroy()
    {
        if (AimVizObj != null)
        {
            Destroy(AimVizObj);
        }
        if (m_aimingReticle != null)
        {
            Destroy(m_aimingReticle);
        }
    }

    public virtual void   TargetChanged(Boat boat)
    {
    }

    public virtual bool Fire()
    {
        // Fires only with a selected skill, a turret and a total cooldown of exactly zero, from
        // the turret's shooting position toward the current aim point plus offset; returns whether
        // the skill was activated.
        if (m_selectedSkill != null && m_turret != null && m_selectedSkill.TotalCooldown()==0)
        {
            m_selectedSkill.OnActivateLocal(m_pb.Player, m_pb.MeshRoot.transform, m_turret.ShootingPos, GetCurrentAimingPositionWithOffset());
            return true;
        }
        return false;
    }

    /// <summary>
    /// Shootermode only! - Note that no skill is dequeued
    /// </summary>
    public bool Fire(Skill skill)
    {
        // Unlike the parameterless overload, this ignores the selected skill and dereferences
        // skill without a null check.
        if(skill.TotalCooldown()==0 && m_turret != null)
        {
            skill.OnActivateLocal(m_pb.Player, m_pb.MeshRoot.transform, m_turret.ShootingPos, GetCurrentAimingPositionWithOffset());
            return true;
        }
        return false;
    }

    public void     SetSelectedSkill(Skill skill)
    {
        // Self-aimed skills are ignored entirely, so the previous selection and its visualization
        // stay in place.
        if (skill != null && skill.Static.Aiming == SkillAiming.Type.Self)
        {
            return;
        }
        m_selectedSkill     = skill;
        
        // The old visualization is destroyed even when the new skill is null, so clearing the
        // selection removes it.
        if (AimVizObj != null)
        {
            Destroy(AimVizObj);
        }

        if (m_selectedSkill != null)
        {
            // The prefab is loaded by name from Resources under prefabs/aiming and starts
            // inactive; an empty name means no visualization.
            if (m_selectedSkill.Static.AimingVisualization != string.Empty)
            {
                AimVizObj   = Instantiate(Resources.Load("prefabs/aiming/" + m_selectedSkill.Static.AimingVisualization) as GameObject);
                m_aimViz    = AimVizObj.GetComponent<AimingVisualization>();
                if (m_aimViz == null)
                {
                    Debug.LogError("aiming visualisation prefab \"" + m_selectedSkill.Static.AimingVisualization + "\" doesn't have an AimingVisualization component");
                }
                m_aimViz.PlayerBoat = m_pb;
                m_aimViz.Skill              = m_selectedSkill;
                AimVizObj.SetActive(false);
            }
            if (m_aimingReticle != null)
            {
                m_aimingReticle.GetComponent<AimingReticle>().CurrentSkill = skill;
            }
        }

        // The camera is told about every selection that passes the Self check, including null.
        m_sailCamera.SetSkill(skill);
    }
    public Skill    GetSelectedSkill()
    {
        return (m_selectedSkill);
    }

    public Ray      GetAimingRay()
    {
        if (Camera.main != null)
        {
            // Ray through the centre of the viewport; with no main camera a default Ray is
            // returned.
            return Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0f));
        }
        else
        {
            return new Ray();
        }
    }

    internal void VisualizeAiming(Vector3 cannonTipPos, Vector3 firingVelocity)
    {
        List<Vector3>       traj        = null;
        Vector3             hitPos;
        Projectile.CollisionType    collisionType;

        // Simulates the shot in steps of 1/30; only the can-hit result is used below.
        bool                canHit      = Projectile.GetTrajectory(m_selectedSkill, cannonTipPos, firingVelocity, 1.0f / 30.0f
                                            , ref traj, Projectile.CollisionMask, out hitPos, out collisionType);

        // Aiming Reticle 
        if (m_aimingReticle != null)
        {
            // The reticle is a UI object, so it is placed at the screen-space projection of
            // m_reticlePosition.
            m_aimingReticle.transform.position  = SimpleCamera.Instance.Camera.WorldToScreenPoint(m_reticlePosition);
            Vector3     reticle2world           = m_aimingPosCurrent - Camera.main.transform.position;
            // Hidden when the aim point lies behind the main camera, i.e. its direction has a
            // non-positive dot product with the camera's forward.
            bool        reticleVisible          = Vector3.Dot(Camera.main.transform.forward, reticle2world) > 0;
            m_aimingReticle.SetActive(reticleVisible);
            m_aimingReticle.GetComponent<AimingReticle>().CanHit  = canHit;
        }

        // Aiming visualization
        if (AimVizObj != null)
        {
            m_aimViz.Target = m_reticlePosition;
        }
    }

    /// <summary>
    /// Tests points at fractions i/steps from start toward end and returns true at the first one
    /// not over water; end itself is not tested, and steps of zero or less returns false. For steps
    /// 4 the fractions are 0, 0.25, 0.5 and 0.75, all checked at the same frame time.
    /// </summary>
    internal bool TestWaterCollision(Vector3 start, Vector3 end, int steps)
    {
        bool collides = false;
        SyncedTime timeNow = SyncedTime.FrameFixedNow;
        for (int i = 0; i < steps; ++i)
        {
            float dist = (float)i / (float)steps;
            Vector3 pos = Vector3.Lerp(start, end, dist);
            if (!SubdivisionWater.Instance.isOverWater(pos, timeNow))
            {
                collides = true;
                break;
            }
        }
        return collides;
    }

    internal void       UpdateTurretAngles(Vector3 cannonPos, float angularVelocity, Vector3 firingVelocity)
    {
        float       maxAngularStep      = Mathf.Deg2Rad * m_trackingSpeedAngle;

        // Set target position
        Vector3     aimingTarget2Player = m_aimingPosCurrent - cannonPos;
        // Yaw uses the horizontal direction from cannon to aim point, measured against world +Z in
        // radians; the cross product's y gives the side, so a point due +X yields +90 degrees,
        // π/2.
        aimingTarget2Player.y           = 0;
        aimingTarget2Player.Normalize();

        float angleSign                 = Mathf.Sign(Vector3.Cross(Vector3.forward, aimingTarget2Player).y);
        m_currentTurretAngle            = Vector3.Angle(aimingTarget2Player, Vector3.forward) * angleSign* Mathf.Deg2Rad;

        // Only caps the velocity from above; negative values pass through unchanged.
        if (angularVelocity > maxAngularStep)
        {
            angularVelocity             = maxAngularStep;
        }

        // Pitch is the elevation of the firing velocity above horizontal, e.g. (0, 1, 1) gives 45
        // degrees; downward velocities come out negative and are clamped to 0.
        Vector3 firingDirWithoutY       = new Vector3(firingVelocity.x, 0, firingVelocity.z);
        angleSign                       = Mathf.Sign(firingVelocity.y);
        float angle                     = Vector3.Angle(firingVelocity, firingDirWithoutY) * angleSign;

        if (angle < MIN_TURRET_PITCH) {
            angle   = MIN_TURRET_PITCH; 
        }
        if (angle > MAX_TURRET_PITCH)
        {
            angle   = MAX_TURRET_PITCH;
        }


        angle                          *= Mathf.Deg2Rad;

        // Pitch eases toward the clamped angle with a 0.5 second smoothing time, while yaw is
        // applied directly.
        m_currentTurretPitch            = Mathf.SmoothDamp(m_currentTurretPitch, angle, ref pitchVelocity, 0.5f);
        m_pb.SetTurretOrientation(m_currentTurretAngle, m_currentTurretPitch);
        m_pb.SetTurretVelocity(angularVelocity, pitchVelocity);
    }

    /// <summary>
    /// Returns the live, active enemy boat whose mesh root lies closest to the aiming ray's line,
    /// among boats within angleLimit degrees of the ray direction; null if none qualifies. Ray
    /// keeps its direction normalized, so the cross product's length is the perpendicular distance.
    /// </summary>
    internal Boat FindClosestTarget(Ray aimingRay, float angleLimit)
    {
        Boat        bestBoat            = null;
        // Boats farther than 1000000 from the ray line never qualify; ties keep the earlier boat
        // because the comparison is strict.
        float       bestDistance        = 1000000.0f;
        float       bestAngleFromAim    = 180f;

        // foreach enemy
        foreach (KeyValuePair<uint, InstanceController.Player> pair in SingletonBehaviour<InstanceController>.Instance.Players)
        {
            Boat        boat            = pair.Value.ActiveBoat;

            if(boat == null){
                continue;
            }

            // skip not active boats
            if (pair.Key == InstanceController.PlayerID ||
                !boat.gameObject.activeSelf ||
                boat.Dead)
            {
                continue;
            }

            // skip boats of the same team
            if (boat.Player.Team == SingletonBehaviour<InstanceController>.Instance.PlayerTeam)
            {
                continue;
            }

            Vector3     boatAimPos              = boat.MeshRoot.transform.position;
            Vector3     boatCrossAxis           = Vector3.Cross(aimingRay.direction, boatAimPos - aimingRay.origin);
            Vector3     relativeBoatPos         = boatAimPos - m_pb.MeshRoot.transform.position;
            float       boat2AimingDistance     = boatCrossAxis.magnitude;
            // This angle is measured from the player's own mesh root, not from the ray origin.
            float       boat2SailDirAngle       = Vector3.Angle(aimingRay.direction, relativeBoatPos);
            // target must be closer, and the angle to it must be less than limit
            if (boat2AimingDistance < bestDistance && boat2SailDirAngle <= angleLimit)
            {
                bestBoat                        = boat;
                bestDistance                    = boat2AimingDistance;
                bestAngleFromAim                = boat2SailDirAngle;
            }
        }

        return bestBoat;
    }

    private void    InstantiateAimingPrefabs()
    {
        GameObject          inGameUI    = SingletonBehaviour<PlayerIndicators>.Instance.gameObject;
        if (inGameUI != null)
        {
            // The reticle is parented under the in-game indicator UI, made the last sibling so it
            // draws above its siblings, and starts hidden until VisualizeAiming shows it.
            m_aimingReticle             = Instantiate(m_aimingReticlePrefab);
            m_aimingReticle.transform.SetParent(inGameUI.transform, false);
            m_aimingReticle.transform.SetAsLastSibling();
            m_aimingReticle.SetActive(false);
        }
    }

    /// <summary>
    /// Only deactivates; the objects are destroyed in OnDestroy or, for the visualization, on the
    /// next skill change.
    /// </summary>
    internal void HideAimingVisuals()
    {
        if (m_aimingReticle != null)
        {
            m_aimingReticle.SetActive(false);
        }
        // Aiming visualization
        if (AimVizObj != null)
        {
            AimVizObj.SetActive(false);
        }
    }

    internal Targeting GetTargeting()
    {
        return m_targeting;
    }
}
