using Ocean.Data;
using Ocean.Proto;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;
using Quaternion = UnityEngine.Quaternion;
using Ray = UnityEngine.Ray;

/// <summary>
/// Turret aiming that adds a player-controlled yaw and distance offset to the target point, plus a
/// helper that locks onto enemies near the camera direction while manual aiming is on.
/// </summary>
public class OffsetAiming : Aiming {
	private float m_boatRotationAngle;
	private float m_manualAimingOffsetAngle;
	private float m_manualAimingOffsetDistance;
	private bool m_manualAimingRotating;
	private Vector3 m_oldBoatDirection = Vector3.forward;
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
	private float heightSmoothTime = 0.2f;
	private float m_fovTarget = 60f;
	private float m_fovVelocity;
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
			base.ManualAimingActive = value;
			this.m_sailCamera.LockWorldOrientation = this.m_manualAimingActive;
			if (!this.m_manualAimingActive) {
				this.m_manualAimingOffset = Vector3.zero;
				this.m_manualAimingOffsetAngle = 0f;
				this.m_manualAimingOffsetDistance = 0f;
				if (this.m_currentHelperTarget != null) {
					this.m_targeting.CurrentTarget = null;
					this.m_currentHelperTarget = null;
				}
			}
		}
	}
	internal override void UpdateManualAiming(Boat target)
	{
		// The vertical stick only scales range by a third; at full deflection a skill with 20 to
		// 80 range shifts by 0.33 * 60 = 19.8.
		float num = 0.33f;
		float x = this.Offset.x;
		float num2 = this.Offset.y * num;
		// Dead zone and full-speed thresholds shrink with zoom; at ZoomLevel 2 yaw starts past 0.5
		// and reaches full speed at 1.125.
		float num3 = 1f / this.ZoomLevel;
		float num4 = 2.25f / this.ZoomLevel;
		if (this.m_selectedSkill != null) {
			if (Mathf.Abs(x) > num3) {
				float num7 = Mathf.Min(1f, (Mathf.Abs(x) - num3) / (num4 - num3));
				float num8 = this.m_trackingSpeedAngle * Time.deltaTime * num7 * Mathf.Sign(x) / this.ZoomLevel;
				// The boat's own turn is added so the camera keeps its world heading while the
				// hull turns under it.
				this.m_sailCamera.RotateYaw(num8 + this.m_boatRotationAngle * num7 / this.ZoomLevel);
				if (target != null) {
					// The offset is only kept against a target; free aiming rotates the camera
					// alone.
					this.m_manualAimingOffsetAngle += num8 + this.m_boatRotationAngle * num7 / this.ZoomLevel;
				}
				this.m_manualAimingRotating = true;
			}
			if (this.m_selectedSkill.Static.Aiming == SkillAiming.Type.X__ALL_AROUND) {
				Vector3 vector = this.m_aimingPosTarget - this.m_pb.transform.position;
				vector.y = 0f;
				float num9 = this.m_selectedSkill.Static.MinRange.Value;
				float max_range = this.m_selectedSkill.Dynamic.max_range;
				float value = max_range - num9;
				float num10 = num2 * value;
				// The current horizontal distance is clamped into the skill's range, so the offset
				// is measured from the nearest reachable distance.
				float num11 = Mathf.Clamp(vector.magnitude, num9, max_range);
				float num12 = vector.magnitude - num11;
				float num13 = num11 + num10;
				// Keeps clamped distance plus offset inside the range, e.g. clamped 70 plus 19.8
				// on a max of 80 is cut to an offset of 10.
				if (num13 > max_range) {
					num10 = max_range - num11;
				}
				if (num13 < num9) {
					num10 = num9 - num11;
				}
				// Subtracting the out-of-range excess pulls an out-of-range target point back to
				// the range limit before the stick offset applies.
				this.m_manualAimingOffsetDistance = num10 - num12;
			}
		}
	}
	internal override Vector3 GetOffsetInWorld()
	{
		if (this.m_turret == null) {
			return Vector3.zero;
		}
		Vector3 position = this.m_turret.Base.transform.position;
		Vector3 vector = this.m_aimingPosCurrent - position;
		Vector3 forward = SingletonBehaviour<SimpleCamera>.Instance.transform.forward;
		forward.y = 0f;
		Vector3 right = SingletonBehaviour<SimpleCamera>.Instance.transform.right;
		right.y = 0f;
		float x = this.Offset.x;
		// Horizontal reticle swing is capped at the max angle divided by zoom, so zoomed aiming
		// moves less per stick deflection.
		float num = Mathf.Clamp(x * this.m_maxManualAimingAngle, -this.m_maxManualAimingAngle / this.ZoomLevel, this.m_maxManualAimingAngle / this.ZoomLevel);
		float num2 = 0f;
		float num3 = 0f;
		if (this.m_selectedSkill != null) {
			if (this.m_selectedSkill.Static.Aiming == SkillAiming.Type.Y_UP_DOWN || this.m_selectedSkill.Static.Aiming == SkillAiming.Type.WRAPPING_UP_DOWN || this.m_selectedSkill.Static.Aiming == SkillAiming.Type.X_LEFT_RIGHT) {
				num2 = Mathf.Clamp(this.Offset.y * this.m_maxManualAimingAngle, -this.m_maxManualAimingAngle / this.ZoomLevel, this.m_maxManualAimingAngle / this.ZoomLevel);
			}
		}
		vector += vector.normalized * num3;
		Quaternion rotation = Quaternion.AngleAxis(num2, right);
		Vector3 vector2 = rotation * vector - vector;
		rotation = Quaternion.AngleAxis(num, Vector3.up);
		Vector3 vector3 = rotation * vector - vector;
		// Turns the two angular swings into world-space side and vertical displacements at the
		// current aim distance, keeping their signs.
		return right * vector3.magnitude * Mathf.Sign(num) + forward * num3 + Vector3.up * vector2.magnitude * Mathf.Sign(num2);
	}
	internal override Vector3 GetTargetAimingPositionWithOffset()
	{
		Vector3 vector = Vector3.zero;
		Vector3 v = this.m_aimingPosTarget - this.m_pb.transform.position;
		Quaternion rotation = Quaternion.AngleAxis(this.m_manualAimingOffsetAngle, Vector3.up);
		vector = rotation * v;
		// Distance offset is applied along the rotated aim line, so it lengthens or shortens the
		// shot without changing its heading.
		vector += vector.normalized * this.m_manualAimingOffsetDistance;
		vector += this.m_pb.transform.position;
		if (this.m_selectedSkill != null && this.m_selectedSkill.Static.Aiming == SkillAiming.Type.X__ALL_AROUND) {
			// All-around skills aim at the water surface at the offset point rather than at the
			// target's height.
			vector.y = SingletonBehaviour<SubdivisionWater>.Instance.SampleHeight(vector.x, vector.z);
		}
		return vector;
	}
	public override bool Fire()
	{
		bool result = base.Fire();
		// After firing at a target the player picked, the camera's extra rotation offset is reset;
		// helper-locked targets keep it.
		if (this.m_targeting.CurrentTarget != null && this.m_currentHelperTarget == null) {
			this.m_sailCamera.m_rotationOffsetTarget2 = 0f;
		}
		return result;
	}
	public override void Update()
	{
		if (InstanceController.MapData.Type == MapType.Type.TypeLost_Temple && SingletonBehaviour<ArenaController>.Instance == null) {
			this.HideAimingVisuals();
			return;
		}
		// On that map aiming is hidden unless the arena is still starting up.
		if (InstanceController.MapData.Type == MapType.Type.TypeLost_Temple && SingletonBehaviour<ArenaController>.Instance.ArenaState != ArenaState.State.STARTING_UP) {
			this.HideAimingVisuals();
			return;
		}
		this.m_turret = this.m_pb.GetComponentInChildren<Turret>();
		if (this.m_selectedSkill == null) {
			this.m_aimingPosCurrent = this.m_pb.transform.position + this.m_pb.transform.forward * 5f;
			if (this.m_turret != null) {
				this.UpdateTurretAngles(this.m_turret.Base.transform.position, 0f, new Vector3(1f, 0f, 0f));
			}
			return;
		}
		// Signed yaw the boat turned since last frame, positive when the cross product points up,
		// so the camera can follow the hull while aiming.
		this.m_boatRotationAngle = Vector3.Angle(this.m_oldBoatDirection, this.m_pb.transform.forward) * Mathf.Sign(Vector3.Cross(this.m_oldBoatDirection, this.m_pb.transform.forward).y);
		this.m_oldBoatDirection = this.m_pb.transform.forward;
		if (this.m_turret == null) {
			return;
		}
		Vector3 position = this.m_turret.Base.transform.position;
		Vector3 position2 = this.m_turret.ShootingPos.transform.position;
		// Turret speed arrives in radians per second; the factor converts it to degrees.
		this.m_trackingSpeedAngle = this.m_pb.Player.TurretAngularVelocity * 57.29578f;
		float num = 0f;
		this.UpdateZoom(position);
		Boat boat = this.m_targeting.CurrentTarget;
		if (Camera.main != null) {
			Vector3 forward = SingletonBehaviour<SimpleCamera>.Instance.transform.forward;
			forward.y = 0f;
			Ray cameraRay = new Ray(this.m_pb.transform.position, forward);
			// The helper runs only when there is no picked target or the current target came from
			// the helper itself.
			if (boat == null || this.m_currentHelperTarget != null) {
				if (this.m_selectedSkill.Static.AutoAim > 0u) {
					if (this.ManualAimingActive) {
						Boat boat2 = this.FindClosestTarget(cameraRay, this.m_targetSearchingAngle);
						// A new helper target is taken only while the stick is still, so it does
						// not snap while the player is turning.
						if (boat2 != null && this.m_currentHelperTarget == null && !this.m_manualAimingRotating) {
							this.m_currentHelperTarget = boat2;
							this.m_targeting.CurrentTarget = this.m_currentHelperTarget;
						} else if (boat2 != null && boat2 != this.m_currentHelperTarget && this.m_manualAimingRotating) {
							this.m_currentHelperTarget = boat2;
							// Camera auto-turn is switched off while swapping targets so the view
							// does not jump, and the current camera offset becomes the aim offset.
							this.m_targeting.TurnCameraToTarget = false;
							this.m_targeting.CurrentTarget = this.m_currentHelperTarget;
							this.m_targeting.TurnCameraToTarget = true;
							this.m_manualAimingOffsetAngle = -this.m_sailCamera.m_rotationOffset2;
						} else if (boat2 == null && this.m_currentHelperTarget != null && this.m_manualAimingRotating) {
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
				// Aim at half the hitbox height; the same lift is added to the water height below.
				num = boat.HitBox.max.y * 0.5f;
				this.m_aimingPosTarget.y = this.m_aimingPosTarget.y + num;
			} else {
				float d = this.m_selectedSkill.Static.AimingRange.Value;
				this.m_aimingPosTarget = this.m_pb.transform.position + SingletonBehaviour<SimpleCamera>.Instance.transform.forward * d;
				this.m_aimingPosTarget.y = SingletonBehaviour<SubdivisionWater>.Instance.SampleHeight(this.m_aimingPosTarget.x, this.m_aimingPosTarget.z);
			}
		}
		// Cleared every frame; UpdateManualAiming sets it again only while the stick is past the
		// dead zone, so the helper logic above sees last frame's value.
		this.m_manualAimingRotating = false;
		if (this.ManualAimingActive) {
			this.UpdateManualAiming(boat);
		}
		Vector3 targetAimingPositionWithOffset = this.GetTargetAimingPositionWithOffset();
		Vector3 to = targetAimingPositionWithOffset - position;
		float maxRadiansDelta = 0.017453292f * this.m_trackingSpeedAngle;
		Vector3 vector = this.m_pb.transform.TransformPoint(this.m_aimingPosLocal) - position;
		// The reticle turns toward the goal no faster than the turret tracking speed, and its
		// distance eases in over 0.05 s.
		vector = Vector3.RotateTowards(vector, to, maxRadiansDelta * Time.deltaTime, 0f);
		vector = vector.normalized * Mathf.SmoothDamp(vector.magnitude, to.magnitude, ref this.reticleDistanceVel, 0.05f);
		this.m_aimingPosCurrent = position + vector;
		float num2 = SingletonBehaviour<SubdivisionWater>.Instance.SampleHeight(this.m_aimingPosCurrent.x, this.m_aimingPosCurrent.z) + num;
		this.m_aimingPosCurrent.y = Mathf.SmoothDamp(this.m_aimingPosCurrent.y, num2, ref this.heightVel, this.heightSmoothTime);
		// Stored in boat space so next frame starts from the same point relative to the moving
		// hull.
		this.m_aimingPosLocal = this.m_pb.transform.InverseTransformPoint(this.m_aimingPosCurrent);
		Vector3 currentAimingPositionWithOffset = this.GetCurrentAimingPositionWithOffset();
		this.m_reticlePosition = Vector3.SmoothDamp(this.m_reticlePosition, currentAimingPositionWithOffset, ref this.m_reticleAnimationVelocity, 0.1f);
		Vector3 vector2;
		this.m_selectedSkill.CalculateProjectileFiringVector(position2, currentAimingPositionWithOffset, out vector2);
		AimingReticle component = this.m_aimingReticle.GetComponent<AimingReticle>();
		component.DistanceToReach = 0f;
		if (boat != null) {
			Vector3 vector3 = currentAimingPositionWithOffset - this.m_pb.transform.position;
			Vector3 from = boat.transform.position - this.m_pb.transform.position;
			float num3 = Vector3.Angle(vector3, from);
			// Range feedback shows only when the aim lies within the max manual angle of the
			// target, fading out toward that angle.
			if (num3 < this.m_maxManualAimingAngle) {
				Vector3 position3 = boat.transform.position;
				Vector3 position4 = this.m_pb.transform.position;
				position3.y = 0f;
				position4.y = 0f;
				float num4 = (position3 - position4).magnitude;
				float num5 = 0f;
				float num6 = 0f;
				if (this.m_selectedSkill.Static.MinRange != null) {
					num5 = this.m_selectedSkill.Static.MinRange.Value - num4;
				}
				if (this.m_selectedSkill.Dynamic.max_range > 0f) {
					num6 = num4 - this.m_selectedSkill.Dynamic.max_range;
				}
				// Positive means the target is that far too close or too far; zero or less means
				// it is in range.
				component.DistanceToReach = Mathf.Max(num5, num6);
				component.DistanceAlpha = 1f - num3 / this.m_maxManualAimingAngle;
			}
		}
		this.VisualizeAiming(position2, vector2);
		this.UpdateTurretAngles(position, 0f, vector2);
	}
	private void UpdateZoom(Vector3 cannonPos)
	{
		// Zoom applies only to up-down aiming skills with a target while manual aiming is on; it
		// starts after 0.65 s and stays 0.85 s after conditions end.
		if (this.m_targeting.CurrentTarget != null && this.ManualAimingActive && this.ZoomAllowed && (this.m_selectedSkill.Static.Aiming == SkillAiming.Type.Y_UP_DOWN || this.m_selectedSkill.Static.Aiming == SkillAiming.Type.WRAPPING_UP_DOWN)) {
			if (this.ZoomEnableTimer <= 0f) {
				this.ZoomEnabled = true;
				float num = (this.m_targeting.CurrentTarget.transform.position - cannonPos).magnitude;
				float num2 = this.m_selectedSkill.Static.AimingRange.Value * 1.5f;
				if (num2 > 0f) {
					// Zoomed FOV with the scaled range clamped to 10..20 gives 1.0 to 0.5 of the
					// default FOV, blended in as the target goes from 7 to 14 units away.
					this.m_fovTarget = this.m_sailCamera.m_defaultCameraFov * (30f - Mathf.Clamp(num2, 10f, 20f)) / 20f;
					this.m_fovTarget = Mathf.Lerp(this.m_sailCamera.m_defaultCameraFov, this.m_fovTarget, Mathf.Clamp(num / 7f, 1f, 2f) - 1f);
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
			// ZoomLevel comes from the FOV before this frame's smoothing, so it lags the zoom by
			// one frame.
			this.ZoomLevel = this.m_sailCamera.m_defaultCameraFov / Camera.main.fieldOfView;
			Camera.main.fieldOfView = Mathf.SmoothDamp(Camera.main.fieldOfView, this.m_fovTarget, ref this.m_fovVelocity, 0.2f);
		}
	}
	public override Aiming.AimingType GetAimingType()
	{
		return Aiming.AimingType.AIMING_OFFSET;
	}
}
