/*
 * Runs ray-based aiming for the player's boat every frame. It casts the camera's aiming ray and
 * may pick a nearby enemy when the selected skill has auto-aim. It then finds an aim point, either
 * on a plane or by stepping along the ray against colliders and land. The current aim vector turns
 * toward that point at the turret's angular speed, and the result drives the reticle, the
 * trajectory visuals and the turret angles. UpdateZoom narrows the camera field of view while a
 * target is held in manual aiming. m_currentHelperTarget marks a target chosen by the auto-aim
 * helper, so that ending manual aiming clears only that target.
 */
using Ocean.Data;
using UnityEngine;

public class RayAiming : Aiming {
	/// <summary>
	/// Boat forward direction from the previous Update, kept so the next Update can measure how far
	/// the boat has turned.
	/// </summary>
	private Vector3 m_oldBoatDirection = Vector3.forward;
	/// <summary>
	/// Signed yaw, in degrees, that the boat turned since the last Update; it is added to the
	/// camera yaw only while the horizontal offset is outside the deadzone.
	/// </summary>
	private float m_boatRotationAngle;
	private Boat m_currentHelperTarget;

	/// <summary>
	/// Vertical offset from the previous call; pitch follows the change in offset, not the offset
	/// itself.
	/// </summary>
	private float oldOffsetY;
	/// <summary>
	/// SmoothDamp velocity for the length of the aim vector, kept between frames.
	/// </summary>
	private float reticleDistanceVel;

	public override bool ManualAimingActive {
		get {
			return m_manualAimingActive;
		}
		set {
			// When manual aiming turns off and the helper picked the current target, that target
			// is also removed from targeting, so the auto-aim lock does not outlast manual aiming.
			base.ManualAimingActive = value;
			if (!m_manualAimingActive && m_currentHelperTarget != null) {
				m_targeting.CurrentTarget = null;
				m_currentHelperTarget = null;
			}
		}
	}

	internal override void UpdateManualAiming(Boat target) {
		float mouseXMovement = Offset.x;
		float mouseYMovement = Offset.y;
		float RotationDeadzone = 1.25f;
		float RotationMidpoint = 1.75f;

		if (m_selectedSkill != null) {
			if (Mathf.Abs(mouseXMovement) > RotationDeadzone) {
				// Offsets within ±1.25 do nothing, and speed ramps up to full at 1.75, keeping the
				// sign. For example, an offset of 1.5 gives (1.5-1.25)/0.5 = 0.5 of full speed,
				// and 2.0 clamps to 1.
				float rotationMultiplier = Mathf.Min(1, (Mathf.Abs(mouseXMovement) - RotationDeadzone) / (RotationMidpoint - RotationDeadzone)) * Mathf.Sign(mouseXMovement);
				float rotationDelta = m_trackingSpeedAngle * Time.deltaTime * rotationMultiplier;
				m_sailCamera.RotateYaw(rotationDelta + m_boatRotationAngle);				
			}
			// Pitch moves by the change in vertical offset since the last call, divided by screen
			// height and scaled by Offset.z and 300, with the sign inverted.
			m_sailCamera.RotatePitch(-(mouseYMovement-oldOffsetY) / Screen.height * Offset.z * 300);
			oldOffsetY = mouseYMovement;
		}
	}

	public override bool Fire() {
		bool result = base.Fire();
		if(m_targeting.CurrentTarget != null && m_currentHelperTarget == null) {
			m_sailCamera.m_rotationOffsetTarget2 = 0;
		}
		return result;
	}

	public override void Update() {
		// In arena maps, aiming visuals are hidden and nothing else updates until an
		// ArenaController exists and its state is Running.
		if(InstanceController.MapData.Type == Ocean.Data.MapType.Type.Arena && (ArenaController.Instance == null)) {
			HideAimingVisuals();
			return;
		}
		if(InstanceController.MapData.Type == Ocean.Data.MapType.Type.Arena && ArenaController.Instance.ArenaState != Ocean.Proto.ArenaState.State.Running) {
			HideAimingVisuals();
			return;
		}
		// Everything below dereferences m_selectedSkill.
		if(m_selectedSkill == null) {
			return;
		}

		// Vector3.Angle is unsigned, so the sign of the cross product's y gives the turn
		// direction: positive for a right turn seen from above.
		m_boatRotationAngle = Vector3.Angle(m_oldBoatDirection, m_pb.transform.forward) * Mathf.Sign(Vector3.Cross(m_oldBoatDirection, m_pb.transform.forward).y);
		m_oldBoatDirection = m_pb.transform.forward;

		Vector3 cannonPos = m_turret.Base.transform.position;
		Vector3 cannonBallStartPos = m_turret.ShootingPos.transform.position;

		m_trackingSpeedAngle = m_pb.Player.TurretAngularVelocity * Mathf.Rad2Deg;

		UpdateZoom(cannonPos);

		Boat target = m_targeting.CurrentTarget;
		if (Camera.main != null) {
			Ray ray = GetAimingRay();
			// The helper runs when no target is held, or when the held target came from the helper
			// so it can be replaced.
			if (target == null || m_currentHelperTarget != null) {
				if (m_selectedSkill.Static.AutoAim > 0) {
					if(ManualAimingActive) {
						// In manual aiming, any nearest boat found within 30 that differs from the
						// current one becomes the locked helper target and is pushed into
						// targeting. If none is found, the previous helper target stays. Outside
						// manual aiming, the nearest boat is used for this frame only and
						// targeting is left unchanged.
						Boat helperTarget = FindClosestTarget(ray, 30.0f);
						if (helperTarget != null && m_currentHelperTarget == null) {
							m_currentHelperTarget = helperTarget;
							m_targeting.CurrentTarget = m_currentHelperTarget;
						} else if(helperTarget != null && helperTarget != m_currentHelperTarget) {
							m_currentHelperTarget = helperTarget;
							m_targeting.CurrentTarget = m_currentHelperTarget;
						}
						target = m_currentHelperTarget;
					} else {
						target = FindClosestTarget(ray, 30.0f);
					}
				}
			}

			// Only auto-aim skills with a target use the plane intersection; all other cases march
			// the ray through the world up to 100.
			if(m_selectedSkill != null && target != null && m_selectedSkill.Static.AutoAim > 0) {
				m_aimingPosTarget = FindTargetPointRayToPlane(target, m_selectedSkill, ray.origin, ray.direction, 100);
			} else {
				m_aimingPosTarget = FindTargetPointRayToWorld(ray.origin, ray.direction, 100);
			}

			// Only draws a yellow debug line along the camera's forward direction, starting at the
			// boat's distance; aiming does not use it.
			Vector3 rayPlaneDist = m_pb.MeshRoot.transform.position - Camera.main.transform.position;
			Debug.DrawLine(Camera.main.transform.position + Camera.main.transform.forward * rayPlaneDist.magnitude, Camera.main.transform.position + Camera.main.transform.forward * rayPlaneDist.magnitude * 50 + Camera.main.transform.forward, Color.yellow);
		}

		Vector3 aimPosTargetWithOffset = GetTargetAimingPositionWithOffset();

		Vector3 targetVector = aimPosTargetWithOffset - cannonPos;

		// The aim point is stored in boat-local space, so it moves with the boat. Each frame it
		// rotates toward the target by at most tracking speed × deltaTime; at 90°/s and 60 fps
		// that is 1.5° per frame. Its length is smoothed separately over 0.05 s.
		float trackingSpeedRadians = Mathf.PI / 180 * m_trackingSpeedAngle;
		Vector3 aimingVectorCurrent = m_pb.transform.TransformPoint(m_aimingPosLocal) - cannonPos;
		// Measured before the rotation, in radians, and passed on to UpdateTurretAngles.
		float angleBetweenVectors = Vector3.Angle(aimingVectorCurrent, targetVector) * Mathf.PI / 180;
		aimingVectorCurrent = Vector3.RotateTowards(aimingVectorCurrent, targetVector, trackingSpeedRadians * Time.deltaTime, 0);
		aimingVectorCurrent = aimingVectorCurrent.normalized * Mathf.SmoothDamp(aimingVectorCurrent.magnitude, targetVector.magnitude, ref reticleDistanceVel, 0.05f);

		m_aimingPosCurrent = cannonPos + aimingVectorCurrent;
		m_aimingPosLocal =  m_pb.transform.InverseTransformPoint(m_aimingPosCurrent);

		m_reticlePosition = Vector3.SmoothDamp(m_reticlePosition, GetCurrentAimingPositionWithOffset(), ref m_reticleAnimationVelocity, 0.1f);

		Vector3 bulletLaunchVector;
		// The launch vector uses the smoothed current aim, not the target point, so the shown
		// trajectory matches where the turret actually points.
		m_selectedSkill.CalculateProjectileFiringVector(cannonBallStartPos, GetCurrentAimingPositionWithOffset(), out bulletLaunchVector);
		VisualizeAiming(cannonBallStartPos, bulletLaunchVector);

		UpdateTurretAngles(cannonPos, angleBetweenVectors, bulletLaunchVector);
	}

	public override Aiming.AimingType GetAimingType() {
		return Aiming.AimingType.AIMING_RAY;
	}

	private float m_disableTimer;
	private float m_enableTimer;
	private float m_fovVelocity;
	private float m_fovTarget = 60.0f;

	/// <summary>
	/// Zoom needs a target, manual aiming and ZoomAllowed. m_enableTimer delays zooming in by 0.65
	/// s. While zoomed, m_disableTimer is reset to 0.85 s each frame, so the field of view resets
	/// and SetSkill runs only 0.85 s after zoom ends.
	/// </summary>
	private void UpdateZoom(Vector3 cannonPos) {
		if(m_targeting.CurrentTarget != null && ManualAimingActive && ZoomAllowed) {
			if(m_enableTimer <= 0.0f) {
				ZoomEnabled = true;
				float enemyDistance = (m_targeting.CurrentTarget.transform.position - cannonPos).magnitude;
				float maxRange = m_selectedSkill.Dynamic.max_range;
				// With max_range at or below zero, the previous field-of-view target is kept.
				if(maxRange > 0.0f) {
					// Range is clamped to 10–20, giving a factor from 1.0 down to 0.5. For
					// example, a default of 60 and range 15 give 60·15/20 = 45.
					m_fovTarget = m_sailCamera.m_defaultCameraFov * (30.0f - Mathf.Clamp(maxRange, 10.0f, 20.0f)) / 20.0f;
					// The blend depends on distance: up to 7 means no zoom, 14 or more means full
					// zoom, and 10.5 gives halfway (52.5 in the example above).
					m_fovTarget = Mathf.Lerp(m_sailCamera.m_defaultCameraFov, m_fovTarget, Mathf.Clamp(enemyDistance / 7.0f, 1.0f, 2.0f) - 1.0f);
				}
				m_disableTimer = 0.85f;
			} else {
				m_enableTimer -= Time.deltaTime;
			}
		} else {
			ZoomEnabled = false;
			m_enableTimer = 0.65f;
			if(m_disableTimer <= 0.0f) {
				m_fovTarget = m_sailCamera.m_defaultCameraFov;
				m_sailCamera.SetSkill(GetSelectedSkill());
			} else {
				m_disableTimer -= Time.deltaTime;
			}
		}
		if(Camera.main != null) {
			// The ratio is read before this frame's smoothing; for example, 60/45 gives about
			// 1.33.
			ZoomLevel = m_sailCamera.m_defaultCameraFov / Camera.main.fieldOfView;
			Camera.main.fieldOfView = Mathf.SmoothDamp(Camera.main.fieldOfView, m_fovTarget, ref m_fovVelocity, 0.2f);
		}
	}

	/// <summary>
	/// Horizontal skills hit a level plane at the player's boat. Vertical skills hit an upright
	/// plane through the target, facing the player's boat horizontally. Other aiming types, a miss,
	/// or a hit beyond the distance fall back to FindTargetPointRayToWorld.
	/// </summary>
	internal Vector3 FindTargetPointRayToPlane(Boat target, Skill currentSkill, Vector3 startPos, Vector3 direction, float distance) {
		Ray ray = new Ray(startPos, direction);

		float enter = 0;
		bool didHit = false;
		if (currentSkill.Static.Aiming == SkillAiming.Type.Horizontal) {
			didHit = new Plane(Vector3.up, m_pb.MeshRoot.transform.position).Raycast(ray, out enter);
		} else if (currentSkill.Static.Aiming == SkillAiming.Type.Vertical) {
			Vector3 between = m_pb.MeshRoot.transform.position - target.MeshRoot.transform.position;
			between.y = 0;
			didHit = new Plane(between.normalized, target.MeshRoot.transform.position).Raycast(ray, out enter);
		}

		if (didHit && distance > enter) {
			return ray.origin + ray.direction.normalized * enter;
		} else {
			return FindTargetPointRayToWorld(startPos, direction, distance);
		}
	}

	/// <summary>
	/// Walks the ray in `steps` equal segments (1 unit each with the defaults) and raycasts each
	/// one. It returns the first hit whose collider has a parent without a PlayerBoat, or else the
	/// first point not over water, snapped to terrain height. Otherwise it returns the end point;
	/// with steps 0 it returns startPos.
	/// </summary>
	internal Vector3 FindTargetPointRayToWorld(Vector3 startPos, Vector3 direction, float distance, int steps = 100) {
		Vector3 prev = startPos;
		Vector3 last = startPos;

		// Captured once so every water check in the march uses the same synced frame.
		SyncedTime frame = SyncedTime.FrameFixedNow;

		direction = direction.normalized * (distance / steps);

		for (int i = 0; i < steps; ++i) {
			Vector3 next = prev + direction;
			Vector3 diff = next - prev;

			RaycastHit hit;
			if (Physics.Raycast(prev, diff, out hit, diff.magnitude)) {
				if (hit.collider.transform.parent != null && hit.collider.transform.parent.GetComponent<PlayerBoat>() == null)
					return hit.point;
			}

			if (!SubdivisionWater.Instance.isOverWater(next, frame)) {
				next.y = SubdivisionWater.Instance.SampleHeight(next.x, next.z);
				return next;
			}

			prev = next;
			last = next;
		}

		return last;
	}

}
