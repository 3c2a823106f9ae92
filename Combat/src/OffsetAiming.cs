/*
 * Drives turret aiming each frame, starting from the current target, an auto-found nearby boat, or
 * a point ahead of the camera on the water. Update runs the frame: it measures how far the boat
 * turned, updates zoom, picks the target and calls UpdateManualAiming when manual aiming is on. It
 * then eases a boat-local reticle toward GetTargetAimingPositionWithOffset and feeds the resulting
 * firing vector to the visuals and the turret. The manual yaw and range offsets persist between
 * frames and are cleared when the target becomes null or manual aiming is switched off. A helper
 * target is a target this class assigned itself, and it is released along with the targeting's
 * current target.
 */
using Ocean.Data;
using Ocean.Proto;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;
using Quaternion = UnityEngine.Quaternion;
using Ray = UnityEngine.Ray;

public class OffsetAiming : Aiming {
	/// <summary>
	/// Signed degrees the boat turned since the previous Update; the sign comes from the cross
	/// product's y.
	/// </summary>
	private float m_boatRotationAngle;
	private float m_manualAimingOffsetAngle;
	private float m_manualAimingOffsetDistance;
	private bool m_manualAimingRotating;
	private Vector3 m_oldBoatDirection = Vector3.forward;
	/// <summary>
	/// Non-null only while the targeting's current target was put there by this class's auto-aim
	/// search.
	/// </summary>
	internal Boat m_currentHelperTarget;
	private float m_targetSearchingAngle = 30f;
	private float m_maxManualAimingAngle = 10f;
	private float m_maxManualAimingDepth = 1.5f;
	private float m_manualAimingSpeed = 1f;
	private float m_trackingSpeedDistance = 100f;
	private float m_minTargetingAngle = 120f;
	private Vector3 m_manualAimingOffset = Vector3.zero;
	private float heightVel;
	private float reticleDistanceVel;
	/// <summary>
	/// Smoothing time in seconds for the reticle height following the water surface.
	/// </summary>
	private float heightSmoothTime = 0.2f;
	private float m_fovTarget = 60f;
	private float m_fovVelocity;
	/// <summary>
	/// Only a null target clears the offsets; switching to another boat keeps the accumulated
	/// manual offset.
	/// </summary>
	public override void TargetChanged(Boat boat)
	{
		if (boat == null) {
			this.m_manualAimingOffsetAngle = 0f;
			this.m_manualAimingOffsetDistance = 0f;
			this.m_currentHelperTarget = null;
		}
	}
	public override bool ManualAimingActive {
		get { return this.m_manualAimingActive; }
		set {
			// The base setter runs first, so the camera lock and the reset below see the new
			// value.
			base.ManualAimingActive = value;
			this.m_sailCamera.LockWorldOrientation = this.m_manualAimingActive;
			if (!this.m_manualAimingActive) {
				this.m_manualAimingOffset = Vector3.zero;
				this.m_manualAimingOffsetAngle = 0f;
				this.m_manualAimingOffsetDistance = 0f;
				// Only a target this class chose is dropped; a target the player picked stays
				// selected.
				if (this.m_currentHelperTarget != null) {
					this.m_targeting.CurrentTarget = null;
					this.m_currentHelperTarget = null;
				}
			}
		}
	}
	/// <summary>
	/// The dead zone and full-speed point shrink as zoom grows. At ZoomLevel 1 with x = 1.5, the
	/// fraction is (1.5 - 1) / (2.25 - 1) = 0.4; at ZoomLevel 2 both thresholds halve.
	/// </summary>
	internal override void UpdateManualAiming(Boat target)
	{
		float rangeShiftScale = 0.33f;
		float x = this.Offset.x;
		float rangeShiftInput = this.Offset.y * rangeShiftScale;
		float yawDeadZone = 1f / this.ZoomLevel;
		float yawFullSpeedAt = 2.25f / this.ZoomLevel;
		if (this.m_selectedSkill != null) {
			if (Mathf.Abs(x) > yawDeadZone) {
				float yawSpeedFraction = Mathf.Min(1f, (Mathf.Abs(x) - yawDeadZone) / (yawFullSpeedAt - yawDeadZone));
				float yawStep = this.m_trackingSpeedAngle * Time.deltaTime * yawSpeedFraction * Mathf.Sign(x) / this.ZoomLevel;
				// Adds the boat's own turn, scaled like the stick input, so the camera follows the
				// hull rotation as well as the stick.
				this.m_sailCamera.RotateYaw(yawStep + this.m_boatRotationAngle * yawSpeedFraction / this.ZoomLevel);
				if (target != null) {
					this.m_manualAimingOffsetAngle += yawStep + this.m_boatRotationAngle * yawSpeedFraction / this.ZoomLevel;
				}
				// Read by Update's next frame, because Update clears it before calling this
				// method.
				this.m_manualAimingRotating = true;
			}
			if (this.m_selectedSkill.Static.Aiming == SkillAiming.Type.X__ALL_AROUND) {
				Vector3 toTarget = this.m_aimingPosTarget - this.m_pb.transform.position;
				toTarget.y = 0f;
				float minRange = this.m_selectedSkill.Static.MinRange.Value;
				float max_range = this.m_selectedSkill.Dynamic.max_range;
				float rangeSpan = max_range - minRange;
				float distanceOffset = rangeShiftInput * rangeSpan;
				// For example, with min 5, max 20, target 30 away and Offset.y 0.5, the shift is
				// 0.165 * 15 = 2.475. The clamped distance is 20 and the excess 10; 22.475 exceeds
				// max, so the shift becomes 0 and the stored offset is -10, which pulls the aim
				// back to max range.
				float clampedDistance = Mathf.Clamp(toTarget.magnitude, minRange, max_range);
				float outOfRangeExcess = toTarget.magnitude - clampedDistance;
				float aimedDistance = clampedDistance + distanceOffset;
				if (aimedDistance > max_range) {
					distanceOffset = max_range - clampedDistance;
				}
				if (aimedDistance < minRange) {
					distanceOffset = minRange - clampedDistance;
				}
				this.m_manualAimingOffsetDistance = distanceOffset - outOfRangeExcess;
			}
		}
	}
	/// <summary>
	/// Turns the stick offset into a world displacement on camera-aligned axes, using the chord
	/// length swept when the aim vector is rotated by the yaw and pitch angles. depthOffset stays
	/// 0, so the forward term adds nothing. With max angle 10 and ZoomLevel 2, x = 0.8 gives 8,
	/// which is clamped to 5.
	/// </summary>
	internal override Vector3 GetOffsetInWorld()
	{
		if (this.m_turret == null) {
			return Vector3.zero;
		}
		Vector3 position = this.m_turret.Base.transform.position;
		Vector3 aimVector = this.m_aimingPosCurrent - position;
		Vector3 forward = SingletonBehaviour<SimpleCamera>.Instance.transform.forward;
		forward.y = 0f;
		Vector3 right = SingletonBehaviour<SimpleCamera>.Instance.transform.right;
		right.y = 0f;
		float x = this.Offset.x;
		float yawAngle = Mathf.Clamp(x * this.m_maxManualAimingAngle, -this.m_maxManualAimingAngle / this.ZoomLevel, this.m_maxManualAimingAngle / this.ZoomLevel);
		float pitchAngle = 0f;
		float depthOffset = 0f;
		if (this.m_selectedSkill != null) {
			if (this.m_selectedSkill.Static.Aiming == SkillAiming.Type.Y_UP_DOWN || this.m_selectedSkill.Static.Aiming == SkillAiming.Type.WRAPPING_UP_DOWN || this.m_selectedSkill.Static.Aiming == SkillAiming.Type.X_LEFT_RIGHT) {
				pitchAngle = Mathf.Clamp(this.Offset.y * this.m_maxManualAimingAngle, -this.m_maxManualAimingAngle / this.ZoomLevel, this.m_maxManualAimingAngle / this.ZoomLevel);
			}
		}
		aimVector += aimVector.normalized * depthOffset;
		Quaternion rotation = Quaternion.AngleAxis(pitchAngle, right);
		Vector3 verticalShift = rotation * aimVector - aimVector;
		rotation = Quaternion.AngleAxis(yawAngle, Vector3.up);
		Vector3 sideShift = rotation * aimVector - aimVector;
		// Magnitudes lose direction, so the sign of each angle is reapplied.
		return right * sideShift.magnitude * Mathf.Sign(yawAngle) + forward * depthOffset + Vector3.up * verticalShift.magnitude * Mathf.Sign(pitchAngle);
	}
	/// <summary>
	/// Rotates the line from the boat to the target about the up axis by the offset angle, then
	/// lengthens it by the offset distance. A zero vector normalizes to zero, so the distance
	/// offset has no effect in that case.
	/// </summary>
	internal override Vector3 GetTargetAimingPositionWithOffset()
	{
		Vector3 aimPoint = Vector3.zero;
		Vector3 toTarget = this.m_aimingPosTarget - this.m_pb.transform.position;
		Quaternion rotation = Quaternion.AngleAxis(this.m_manualAimingOffsetAngle, Vector3.up);
		aimPoint = rotation * toTarget;
		aimPoint += aimPoint.normalized * this.m_manualAimingOffsetDistance;
		aimPoint += this.m_pb.transform.position;
		if (this.m_selectedSkill != null && this.m_selectedSkill.Static.Aiming == SkillAiming.Type.X__ALL_AROUND) {
			aimPoint.y = SingletonBehaviour<SubdivisionWater>.Instance.SampleHeight(aimPoint.x, aimPoint.z);
		}
		return aimPoint;
	}
	public override bool Fire()
	{
		bool result = base.Fire();
		// When the target was chosen by the player rather than by auto-aim, the camera's rotation
		// offset target is reset after firing.
		if (this.m_targeting.CurrentTarget != null && this.m_currentHelperTarget == null) {
			this.m_sailCamera.m_rotationOffsetTarget2 = 0f;
		}
		return result;
	}
	public override void Update()
	{
		// On this map type, aiming visuals stay hidden with no arena and in any arena state other
		// than STARTING_UP.
		if (InstanceController.MapData.Type == MapType.Type.TypeLost_Temple && SingletonBehaviour<ArenaController>.Instance == null) {
			this.HideAimingVisuals();
			return;
		}
		if (InstanceController.MapData.Type == MapType.Type.TypeLost_Temple && SingletonBehaviour<ArenaController>.Instance.ArenaState != ArenaState.State.STARTING_UP) {
			this.HideAimingVisuals();
			return;
		}
		this.m_turret = this.m_pb.GetComponentInChildren<Turret>();
		if (this.m_selectedSkill == null) {
			// With no skill selected, the aim point sits 5 units ahead of the boat and the turret
			// is given a fixed vector.
			this.m_aimingPosCurrent = this.m_pb.transform.position + this.m_pb.transform.forward * 5f;
			if (this.m_turret != null) {
				this.UpdateTurretAngles(this.m_turret.Base.transform.position, 0f, new Vector3(1f, 0f, 0f));
			}
			return;
		}
		// Computed before the turret check, so the stored direction stays one frame old even on
		// frames that return early.
		this.m_boatRotationAngle = Vector3.Angle(this.m_oldBoatDirection, this.m_pb.transform.forward) * Mathf.Sign(Vector3.Cross(this.m_oldBoatDirection, this.m_pb.transform.forward).y);
		this.m_oldBoatDirection = this.m_pb.transform.forward;
		if (this.m_turret == null) {
			return;
		}
		Vector3 turretBasePos = this.m_turret.Base.transform.position;
		Vector3 shootingPos = this.m_turret.ShootingPos.transform.position;
		// Converts radians to degrees.
		this.m_trackingSpeedAngle = this.m_pb.Player.TurretAngularVelocity * 57.29578f;
		float aimHeightOffset = 0f;
		this.UpdateZoom(turretBasePos);
		Boat boat = this.m_targeting.CurrentTarget;
		if (Camera.main != null) {
			Vector3 forward = SingletonBehaviour<SimpleCamera>.Instance.transform.forward;
			forward.y = 0f;
			Ray cameraRay = new Ray(this.m_pb.transform.position, forward);
			// The search runs only when there is no target or the target is a helper, so a
			// player-chosen target is never replaced.
			if (boat == null || this.m_currentHelperTarget != null) {
				if (this.m_selectedSkill.Static.AutoAim > 0u) {
					if (this.ManualAimingActive) {
						// With no helper and no turning, the closest boat is adopted. While
						// turning, a different boat becomes the new helper; TurnCameraToTarget is
						// off during the assignment, and the offset angle is set to minus the
						// camera offset. While turning with no boat found, the helper is dropped
						// and zoom is switched off.
						Boat closestTarget = this.FindClosestTarget(cameraRay, this.m_targetSearchingAngle);
						if (closestTarget != null && this.m_currentHelperTarget == null && !this.m_manualAimingRotating) {
							this.m_currentHelperTarget = closestTarget;
							this.m_targeting.CurrentTarget = this.m_currentHelperTarget;
						} else if (closestTarget != null && closestTarget != this.m_currentHelperTarget && this.m_manualAimingRotating) {
							this.m_currentHelperTarget = closestTarget;
							this.m_targeting.TurnCameraToTarget = false;
							this.m_targeting.CurrentTarget = this.m_currentHelperTarget;
							this.m_targeting.TurnCameraToTarget = true;
							this.m_manualAimingOffsetAngle = -this.m_sailCamera.m_rotationOffset2;
						} else if (closestTarget == null && this.m_currentHelperTarget != null && this.m_manualAimingRotating) {
							this.m_currentHelperTarget = null;
							this.m_targeting.CurrentTarget = null;
							if (this.ZoomEnabled) {
								this.ZoomEnabled = false;
								this.ZoomDisableTimer = 0f;
							}
						}
						boat = this.m_currentHelperTarget;
					} else {
						boat = this.FindClosestTarget(cameraRay, this.m_targetSearchingAngle);
					}
				}
			}
			if (this.m_selectedSkill != null && boat != null) {
				this.m_aimingPosTarget = boat.MeshRoot.transform.position;
				// Aims half the hit box's top height above the mesh root.
				aimHeightOffset = boat.HitBox.max.y * 0.5f;
				this.m_aimingPosTarget.y = this.m_aimingPosTarget.y + aimHeightOffset;
			} else {
				// With no target, the point lies AimingRange along the camera's forward, with its
				// height replaced by the water height.
				float d = this.m_selectedSkill.Static.AimingRange.Value;
				this.m_aimingPosTarget = this.m_pb.transform.position + SingletonBehaviour<SimpleCamera>.Instance.transform.forward * d;
				this.m_aimingPosTarget.y = SingletonBehaviour<SubdivisionWater>.Instance.SampleHeight(this.m_aimingPosTarget.x, this.m_aimingPosTarget.z);
			}
		}
		this.m_manualAimingRotating = false;
		if (this.ManualAimingActive) {
			this.UpdateManualAiming(boat);
		}
		Vector3 targetAimingPositionWithOffset = this.GetTargetAimingPositionWithOffset();
		Vector3 to = targetAimingPositionWithOffset - turretBasePos;
		// The reticle direction turns toward the desired point by at most the tracking speed in
		// degrees per second, while its distance is smoothed over 0.05 seconds.
		float maxRadiansDelta = Mathf.Deg2Rad * this.m_trackingSpeedAngle;
		Vector3 reticleOffset = this.m_pb.transform.TransformPoint(this.m_aimingPosLocal) - turretBasePos;
		reticleOffset = Vector3.RotateTowards(reticleOffset, to, maxRadiansDelta * Time.deltaTime, 0f);
		reticleOffset = reticleOffset.normalized * Mathf.SmoothDamp(reticleOffset.magnitude, to.magnitude, ref this.reticleDistanceVel, 0.05f);
		this.m_aimingPosCurrent = turretBasePos + reticleOffset;
		float targetHeight = SingletonBehaviour<SubdivisionWater>.Instance.SampleHeight(this.m_aimingPosCurrent.x, this.m_aimingPosCurrent.z) + aimHeightOffset;
		this.m_aimingPosCurrent.y = Mathf.SmoothDamp(this.m_aimingPosCurrent.y, targetHeight, ref this.heightVel, this.heightSmoothTime);
		// Stored in boat-local space, so the reticle moves with the boat between frames.
		this.m_aimingPosLocal = this.m_pb.transform.InverseTransformPoint(this.m_aimingPosCurrent);
		Vector3 currentAimingPositionWithOffset = this.GetCurrentAimingPositionWithOffset();
		this.m_reticlePosition = Vector3.SmoothDamp(this.m_reticlePosition, currentAimingPositionWithOffset, ref this.m_reticleAnimationVelocity, 0.1f);
		Vector3 firingVector;
		this.m_selectedSkill.CalculateProjectileFiringVector(shootingPos, currentAimingPositionWithOffset, out firingVector);
		AimingReticle reticle = this.m_aimingReticle.GetComponent<AimingReticle>();
		reticle.DistanceToReach = 0f;
		// DistanceToReach is how far the target lies outside the skill's range. With min 5, max 20
		// and distance 25, the values are -20 and 5, giving 5. It is set only when the aim is
		// within m_maxManualAimingAngle of the target, and the alpha fades linearly: an angle of 4
		// against 10 gives 0.6.
		if (boat != null) {
			Vector3 toAim = currentAimingPositionWithOffset - this.m_pb.transform.position;
			Vector3 from = boat.transform.position - this.m_pb.transform.position;
			float angleFromTarget = Vector3.Angle(toAim, from);
			if (angleFromTarget < this.m_maxManualAimingAngle) {
				Vector3 targetPos = boat.transform.position;
				Vector3 boatPos = this.m_pb.transform.position;
				targetPos.y = 0f;
				boatPos.y = 0f;
				float targetDistance = (targetPos - boatPos).magnitude;
				float tooCloseBy = 0f;
				float tooFarBy = 0f;
				if (this.m_selectedSkill.Static.MinRange != null) {
					tooCloseBy = this.m_selectedSkill.Static.MinRange.Value - targetDistance;
				}
				if (this.m_selectedSkill.Dynamic.max_range > 0f) {
					tooFarBy = targetDistance - this.m_selectedSkill.Dynamic.max_range;
				}
				reticle.DistanceToReach = Mathf.Max(tooCloseBy, tooFarBy);
				reticle.DistanceAlpha = 1f - angleFromTarget / this.m_maxManualAimingAngle;
			}
		}
		this.VisualizeAiming(shootingPos, firingVector);
		this.UpdateTurretAngles(turretBasePos, 0f, firingVector);
	}
	/// <summary>
	/// Zooms in once 0.65 seconds of the conditions holding have passed, and zooms out once they
	/// have stopped holding for 0.85 seconds. Both timers are refilled every frame the opposite
	/// branch runs.
	/// </summary>
	private void UpdateZoom(Vector3 cannonPos)
	{
		if (this.m_targeting.CurrentTarget != null && this.ManualAimingActive && this.ZoomAllowed && (this.m_selectedSkill.Static.Aiming == SkillAiming.Type.Y_UP_DOWN || this.m_selectedSkill.Static.Aiming == SkillAiming.Type.WRAPPING_UP_DOWN)) {
			if (this.ZoomEnableTimer <= 0f) {
				this.ZoomEnabled = true;
				float targetDistance = (this.m_targeting.CurrentTarget.transform.position - cannonPos).magnitude;
				float scaledRange = this.m_selectedSkill.Static.AimingRange.Value * 1.5f;
				if (scaledRange > 0f) {
					// With a default FOV of 60 and AimingRange 10, the scaled range is 15 and the
					// full zoom FOV is 60 * 15 / 20 = 45. A target 10.5 away gives a Lerp factor
					// of 0.5, so 52.5. Targets 7 or less away get no zoom, and targets 14 or more
					// away get full zoom.
					this.m_fovTarget = this.m_sailCamera.m_defaultCameraFov * (30f - Mathf.Clamp(scaledRange, 10f, 20f)) / 20f;
					this.m_fovTarget = Mathf.Lerp(this.m_sailCamera.m_defaultCameraFov, this.m_fovTarget, Mathf.Clamp(targetDistance / 7f, 1f, 2f) - 1f);
					if (this.m_fovTarget < this.m_sailCamera.m_defaultCameraFov) {
						this.m_sailCamera.AutoRotatePitch = true;
					} else {
						this.m_sailCamera.AutoRotatePitch = false;
					}
				}
				this.ZoomDisableTimer = 0.85f;
			} else {
				this.ZoomEnableTimer -= Time.deltaTime;
			}
		} else {
			this.ZoomEnabled = false;
			this.ZoomEnableTimer = 0.65f;
			if (this.ZoomDisableTimer <= 0f) {
				this.m_fovTarget = this.m_sailCamera.m_defaultCameraFov;
				this.m_sailCamera.AutoRotatePitch = false;
				this.m_sailCamera.SetSkill(this.GetSelectedSkill());
			} else {
				this.ZoomDisableTimer -= Time.deltaTime;
			}
		}
		if (Camera.main != null) {
			// Read from the FOV before this frame's smoothing, so it lags one frame. A default of
			// 60 with a current FOV of 45 gives 1.33, which narrows the dead zones and angle
			// clamps elsewhere.
			this.ZoomLevel = this.m_sailCamera.m_defaultCameraFov / Camera.main.fieldOfView;
			Camera.main.fieldOfView = Mathf.SmoothDamp(Camera.main.fieldOfView, this.m_fovTarget, ref this.m_fovVelocity, 0.2f);
		}
	}
	public override Aiming.AimingType GetAimingType()
	{
		return Aiming.AimingType.AIMING_OFFSET;
	}
}
