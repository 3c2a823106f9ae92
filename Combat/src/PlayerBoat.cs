/*
 * Simulates the local player's boat on a frame clock of 30 steps per second taken from
 * RealtimeConnection, and reports it to the server. Each Unity update, UpdateImpl steps the
 * canonical state m_current frame by frame using recorded input, navmesh collision, impulses and
 * rope pulls. It then sends either a full physics update or windows of recent throttle and turning
 * input. Finally it extrapolates m_extrapolated slightly ahead in real time to place the
 * transform. Server corrections in OverridePhysicsState replace m_current and replay the frames
 * since, reading past input from m_inputHistory shifted back by InputLatency. SetInitialFrame sets
 * the frame anchor that stepping starts from.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Combat;

using PhysUpdate = Ocean.Proto.PhysUpdate;
using InputUpdate = Ocean.Proto.InputUpdate;

public class PlayerBoat : Boat
{
	/// <summary>
	/// Input recorded once per stepped frame, newest entry at index Count - 1; read back during
	/// replay by InputForFrame.
	/// </summary>
	CircularBuffer<PlayerInput> m_inputHistory = new CircularBuffer<PlayerInput>(1024);
	/// <summary>
	/// Frame of the newest entry in m_inputHistory, used to turn a frame into a distance back
	/// through the buffer.
	/// </summary>
	Frame m_inputHistoryLatestFrame = new Frame();

	PhysicsConstants m_consts = new PhysicsConstants();

	/// <summary>
	/// A latency change scheduled for a future frame, as (frame, latency); applied by
	/// UpdateInputLatency, and while set InputState repeats the last recorded input.
	/// </summary>
	KeyValuePair<Frame, int>? m_nextLatency;
	float m_turning = 0;
	float m_throttle = 0;
	float m_turretOrientation;
	float m_turretAngularVelocity;

	float m_turretPitch;
	float m_turretPitchVelocity;

	public bool InputDriven {
		get; set;
	}

	public int InputLatency {
		get; set;
	}

	List<Rope> m_ropes = new List<Rope>();

	/// <summary>
	/// Fed each freshly integrated canonical state in UpdatePhysics; replayed frames are not added.
	/// </summary>
	PredictorUtility m_predictor = new PredictorUtility();

	/// <summary>
	/// Looks up the input that applied at a frame, delayed by InputLatency. Example: latest
	/// recorded frame 100, latency 3, frame 50 gives frame 47, diff 53, so the entry 53 back from
	/// the newest. A frame newer than the history falls back to the live InputState, and one older
	/// than the history is clamped to the oldest entry.
	/// </summary>
	Combat.PlayerInput InputForFrame(Frame frame) {
		if (m_inputHistory.Count == 0) {
			return InputState;
		}
		// The shift is clamped so the frame never goes below id 0.
		if (frame.Id > this.InputLatency) {
			frame -= this.InputLatency;
		} else {
			frame -= frame.Id;
		}

		var diff = (int)(m_inputHistoryLatestFrame.Id - frame.Id);
		if (diff < 0) {
			return InputState;
		}

		diff = Math.Min(diff, m_inputHistory.Count - 1);
		return m_inputHistory[m_inputHistory.Count - diff - 1];
	}

	/// <summary>
	/// Live input from the throttle and turning setters, except while a latency switch is pending.
	/// </summary>
	Combat.PlayerInput InputState {
		get {
			if (m_nextLatency != null) {
				// We're in the middle of changing the latency
				// Ignore input commands for this time
				if (m_inputHistory.Count > 0) {
					return m_inputHistory[m_inputHistory.Count - 1];
				}
				return new PlayerInput();
			}
			return new PlayerInput() {
				Throttle = GetThrottle(),
				Turning = GetTurning()
			};
		}
	}

	public void SetThrottle(float throttle) {
		m_throttle = throttle;
	}

	public float GetThrottle() {
		return m_throttle;
	}

	public void SetTurning(float direction) {
		// Turning is kept within -1 to 1; throttle is stored as given.
		m_turning = Mathf.Clamp(direction, -1.0f, 1.0f);
	}

	public float GetTurning() {
		return m_turning;
	}

	/// <summary>
	/// A turret move beyond tolerance from the last sent value sets the input-change frame 31
	/// frames back, so now minus it is 31 and SendInputUpdate, which sends only below 30, skips
	/// until throttle or turning change again.
	/// </summary>
	public void SetTurretOrientation(float orientation, float pitch) {
		if (Mathf.Abs(m_lastSent.TurretOrientation - orientation) > PHYS_TURRET_ANGLE_TOLERANCE ||
			Mathf.Abs(m_lastSent.TurretPitch - pitch) > PHYS_TURRET_PITCH_TOLERANCE) {
			// Hold position for 31 frames so that the user can have a change to aim accurately
			const int frameDelay = 31;
			// Early in a session the frame is pinned to 0 instead of subtracting below it.
			if (RealtimeConnection.Instance.Frame.Id <= frameDelay) {
				m_lastInputChangeFrame = RealtimeConnection.Instance.MakeFrame(0);
			} else {
				m_lastInputChangeFrame = RealtimeConnection.Instance.Frame - frameDelay;
			}
		}
		m_turretOrientation = orientation;
		m_turretPitch = pitch;
	}

	public void SetTurretVelocity(float angularVelocity, float pitchVelocity) {
		if (Mathf.Abs(m_lastSent.TurretAngularVelocity - angularVelocity) > PHYS_TURRET_ANGULAR_VELOCITY_TOLERANCE ||
			Mathf.Abs(m_lastSent.TurretPitchVelocity - pitchVelocity) > PHYS_TURRET_PITCH_VELOCITY_TOLERANCE) {
			const int frameDelay = 31;
			if (RealtimeConnection.Instance.Frame.Id <= frameDelay) {
				m_lastInputChangeFrame = RealtimeConnection.Instance.MakeFrame(0);
			} else {
				// Here the change frame lands 29 frames back, so now minus it is 29 and input
				// updates are still sent this frame, unlike the 31-frame gap in
				// SetTurretOrientation.
				m_lastInputChangeFrame = RealtimeConnection.Instance.Frame - 30 + 1;
			}
		}
		m_turretAngularVelocity = angularVelocity;
		m_turretPitchVelocity = pitchVelocity;
	}

	/// <summary>
	/// Built fresh on every read from Player and ShipRow, so callers take one copy per stepping
	/// loop.
	/// </summary>
	private ShipStats Stats {
		get {
			return new ShipStats() {
				Speed = Player.Speed,
				Agility = Player.Agility,
				AccelerationForce = ShipRow.AccelerationForce,
				DecelerationForce = ShipRow.DecelerationForce,
				WaterVelocityFactor = ShipRow.WaveFactor,
				SlideFactor = ShipRow.SlideFactor,
				TurretAngularVelocity = Player.TurretAngularVelocity,
				MaxTurretAngularVelocity = Player.MaxTurretAngulerVelocity,
				UphillEffect = ShipRow.UphillEffect,
				DownhillEffect = ShipRow.DownhillEffect
			};
		}
	}

	public override PhysicsState Canonical {
		get {
			return m_current;
		}
	}

	public override PhysicsState Predicted {
		get {
			return m_extrapolated;
		}
	}

	PhysicsState m_current;
	PhysicsState m_extrapolated;
	ShipCollider m_collider;

	PhysicsState m_lastSent;
	Frame m_lastSendFrame;
	Frame m_lastUpdateFrame;

	/// <summary>
	/// Seconds of simulation covered by canonical frame steps, advanced by frames elapsed divided
	/// by 30.
	/// </summary>
	float m_accumServer;
	/// <summary>
	/// Seconds of real Unity time; the gap to m_accumServer is how far ahead the render state is
	/// extrapolated.
	/// </summary>
	float m_accumUnity;

	/// <summary>
	/// Seconds between full physics updates when nothing has drifted beyond the tolerances below.
	/// </summary>
	const float PHYS_UPDATE_FREQUENCY = 0.2f;

	const float PHYS_ANGLE_TOLERANCE = 0.01f;
	const float PHYS_SPEED_TOLERANCE = 0.01f;

	const float PHYS_TURRET_ANGLE_TOLERANCE = 0.05f;
	const float PHYS_TURRET_ANGULAR_VELOCITY_TOLERANCE = 0.05f;

	const float PHYS_TURRET_PITCH_TOLERANCE = 0.05f;
	const float PHYS_TURRET_PITCH_VELOCITY_TOLERANCE = 0.05f;

	/// <summary>
	/// Replaces the canonical state with the server's state at pu.timestamp, then replays every
	/// frame from there up to m_lastUpdateFrame with the recorded input, collision and impulses. If
	/// the server frame is not behind m_lastUpdateFrame, no frames are replayed and the server
	/// state stands as is.
	/// </summary>
	public void OverridePhysicsState(PhysUpdate pu) {
		m_current = TransportExtensions.ToPhysicsState(pu);

		var theirFrame = RealtimeConnection.Instance.MakeFrame(pu.timestamp);
		var updateFrame = m_lastUpdateFrame;

		var stats = this.Stats;
		for (var frame = theirFrame; frame < updateFrame; frame += 1) {
			var prev = m_current;
			var input = InputForFrame(frame);
			// Logging is requested only for the first replayed frame.
			Integrate(ref m_current, frame, frame + 1, input, stats, frame == theirFrame, frame + 100000);

			if (m_collider != null) {
				m_collider.CollideNavMesh(this, prev, ref m_current);
			}

			ApplyImpulse(ref m_current, stats, frame);
		}
	}

	/// <summary>
	/// Same replay as the PhysUpdate overload, but the state comes from a ShipPhysUpdate and its
	/// time from the given frame.
	/// </summary>
	public void OverridePhysicsState(custom_proto.ShipPhysUpdate msg, Frame frame) {
		m_current = PhysUtil.ToPhysicsState(msg);
		m_current.Time = RealtimeConnection.Instance.MakeFrame(frame.Id).Time;

		var theirFrame = m_current.Time.Frame;
		var updateFrame = m_lastUpdateFrame;

		var stats = this.Stats;
		for (var i = theirFrame; i < updateFrame; i += 1) {
			var prev = m_current;
			var input = InputForFrame(i);
			Integrate(ref m_current, i, i + 1, input, stats, i == theirFrame, i + 100000);

			if (m_collider != null) {
				m_collider.CollideNavMesh(this, prev, ref m_current);
			}

			ApplyImpulse(ref m_current, stats, i);
		}
	}

	/// <summary>
	/// On death, aiming and this component are switched off and the camera is handed over from
	/// sailing control to the observer camera.
	/// </summary>
	override public void Kill(bool showExplosionEffect) {
		base.Kill(showExplosionEffect);
		SingletonBehaviour<AimingSelector>.Instance.SelectedAiming.enabled = false;
		GetComponent<PlayerBoat>().enabled = false;
		GetComponent<SailCameraController>().enabled = false;
		GetComponent<ObserverCameraController>().enabled = true;
	}

	/// <summary>
	/// A frame still in the future defers the change to UpdateInputLatency; a current or past frame
	/// applies it at once.
	/// </summary>
	public void SetInputLatency(int latency, uint fromFrame) {
		var frame = RealtimeConnection.Instance.MakeFrame(fromFrame);
		if (frame > RealtimeConnection.Instance.Frame) {
			m_nextLatency = new KeyValuePair<Frame, int>(frame, latency);
		} else {
			this.InputLatency = latency;
		}
	}

	/// <summary>
	/// Anchors stepping at the given frame and clears both time accumulators so extrapolation
	/// starts with no lead.
	/// </summary>
	public void SetInitialFrame(Frame frame) {
		m_lastUpdateFrame = frame;
		m_lastInputChangeFrame = frame;
		m_accumServer = 0;
		m_accumUnity = 0;
	}

	public void AddRope(Rope rope) {
		m_ropes.Add(rope);
	}

	public void RemoveRope(Rope rope) {
		m_ropes.Remove(rope);
	}

	/// <summary>
	/// Seeds the canonical state from the transform, with yaw converted from degrees to radians.
	/// Copying it into m_lastSent makes the first send tolerance checks compare against the
	/// starting pose.
	/// </summary>
	virtual protected void OnEnable() {
		m_current = new PhysicsState();
		m_current.Position = transform.position;
		m_current.Orientation = transform.rotation.eulerAngles.y * Mathf.Deg2Rad;

		m_lastSent = m_current;

		m_collider = SingletonBehaviour<InstanceController>.Instance.ShipCollider;
		m_lastInputChangeFrame = RealtimeConnection.Instance.Frame;

		m_turretOrientation = m_current.Orientation;
		m_turretPitch = 0;

		// Registered per instance and removed in OnDisable.
		DebugMenu.AddAction(this, "Drop Buoy", delegate {
			RealtimeConnection.Send<Ocean.Proto.DebugDropBuoy>(null);
		});
	}

	void OnDisable() {
		DebugMenu.Remove(this);
	}

	/// <summary>
	/// Order matters: a scheduled latency change is applied before stepping. The server accumulator
	/// is advanced before UpdatePhysics moves m_lastUpdateFrame to now. Extrapolation runs last so
	/// it starts from the newest canonical state.
	/// </summary>
	override protected void UpdateImpl() {
		UpdateInputLatency();

		if (ShouldUpdateCanonical()) {
			m_accumServer += (float)(RealtimeConnection.Instance.Frame - m_lastUpdateFrame) / 30.0f;
			UpdatePhysics();

			if (!this.InputDriven) {
				SendPhysicsUpdate();
			} else {
				SendInputUpdate();
			}
		}
		m_accumUnity += Time.deltaTime;

		UpdateTentativePhysicsState();
	}

	/// <summary>
	/// Steps the canonical state one frame at a time from m_lastUpdateFrame to now, recording the
	/// live input for each frame before integrating so InputForFrame can find it.
	/// </summary>
	void UpdatePhysics() {
		var frame = RealtimeConnection.Instance.Frame;

		// If the server has not responded for 30 seconds, just ignore and move on
		if (frame - m_lastUpdateFrame > 900) {
			m_lastUpdateFrame = frame - 900;
		}

		var input = InputState;

		var stats = this.Stats;
		for (var i = m_lastUpdateFrame; i < frame; i += 1) {
			var prev = m_current;

			InputPreUpdate(input, i);
			// Only integrate if this is fairly recent; otherwise delays when switching away and back to the tab
			if (frame - i < 30) {
				Integrate(ref m_current, i, i + 1, InputForFrame(i), stats, true, i);

				if (m_current.Time - prev.Time != 0 && m_collider != null) {
					m_collider.CollideNavMesh(this, prev, ref m_current);
				}

				ApplyImpulse(ref m_current, stats, i);
				m_predictor.AddState(m_current, i);
			}
			InputPostUpdate(input, i);
		}
		// Turret values are not integrated; they are copied from the setters after the loop.
		m_current.TurretOrientation = m_turretOrientation;
		m_current.TurretAngularVelocity = m_turretAngularVelocity;
		m_current.TurretPitch = m_turretPitch;
		m_current.TurretPitchVelocity = m_turretPitchVelocity;
		m_lastUpdateFrame = frame;
	}

	/// <summary>
	/// Builds the render state by integrating the canonical state forward by m_accumUnity -
	/// m_accumServer seconds using live input, then applies it to the transform.
	/// </summary>
	void UpdateTentativePhysicsState() {
		m_extrapolated = m_current;

		// Lead limits: the maximum is 1/15 s, about 0.067; the minimum is a fifth of that, about
		// 0.013; the reset value is their mean, 0.04 s.
		const float maxSyncTimeDelta = 1.0f / 15.0f;
		const float minSyncTimeDelta = maxSyncTimeDelta / 5.0f;
		const float defaultOffset = (minSyncTimeDelta + maxSyncTimeDelta) / 2.0f;

		var stats = this.Stats;

		var p = m_extrapolated;
		// If real time fell behind the frame clock, or ran more than 1/15 s ahead of it, the lead
		// snaps back to 0.04 s; otherwise it keeps growing with deltaTime between frame steps.
		if (m_accumServer > m_accumUnity) {
			m_accumUnity = m_accumServer + defaultOffset;
		} else if (m_accumUnity > m_accumServer + maxSyncTimeDelta) {
			m_accumUnity = m_accumServer + defaultOffset;
		}

		Integrate(ref m_extrapolated, m_lastUpdateFrame.Time, m_lastUpdateFrame.Time + (m_accumUnity - m_accumServer), InputState, stats, false, m_lastUpdateFrame);
	
		if (m_collider != null && m_extrapolated.Time - p.Time != 0) {
			m_collider.CollideNavMesh(this, p, ref m_extrapolated);
		}
		
		m_extrapolated.TurretOrientation = m_turretOrientation;
		m_extrapolated.TurretAngularVelocity = m_turretAngularVelocity;

		m_extrapolated.TurretPitch = m_turretPitch;
		m_extrapolated.TurretPitchVelocity = m_turretPitchVelocity;

		transform.position = m_extrapolated.Position;
		transform.rotation = m_extrapolated.Rotation;
	}

	/// <summary>
	/// True only when the connection's frame has moved past the last stepped frame.
	/// </summary>
	bool ShouldUpdateCanonical() {
		return RealtimeConnection.Instance.Frame > m_lastUpdateFrame;
	}

	/// <summary>
	/// Blends velocity toward the rope velocity, more strongly the larger the difference is. For
	/// example, with resistance 0.5 and the difference equal to the target's magnitude, the factor
	/// is 0.5. A zero target counts as the largest difference, so the factor is 1 - resistance.
	/// </summary>
	public static Vector3 InterpolateRopeVelocity(Vector3 from, Vector3 to, float resistance) {
		var vec = to - from;
		var factor = (1.0f - resistance) * Mathf.Clamp01(to.magnitude > 0 ? vec.magnitude / to.magnitude : 1f);
		return factor * to + (1.0f - factor) * from;
	}

	/// <summary>
	/// Adds any predicted impulse along the movement direction, scaled by its strength and the
	/// ship's base speed, then pulls velocity toward the averaged rope velocity with resistance
	/// 0.5.
	/// </summary>
	void ApplyImpulse(ref PhysicsState st, ShipStats stats, Frame frame) {
		var impulse = PredictedImpulseForFrame(frame);
		if (impulse != null) {
			st.Velocity += st.MovementVector * impulse.Value.Strength * this.ShipRow.Speed;

		}

		if (m_ropes.Count > 0) {
			// Carried by a tow hands; their velocity has impacted us
			var goal = RopeVelocityForFrame(frame);

			if (goal != null) {
				st.Velocity = InterpolateRopeVelocity(st.Velocity, goal.Value, 0.5f);
			}
		}
	}

	/// <summary>
	/// Averages the goal velocities of ropes active at this frame, meaning inside [StartFrame,
	/// EndFrame) and not yet destroyed, on whichever end this boat is. Example: goals (2,0,0) and
	/// (0,0,4) give (1,0,2). Returns null when no rope contributes.
	/// </summary>
	Vector3? RopeVelocityForFrame(Frame frame) {
		var goal = Vector3.zero;
		var numRopes = 0;
		for (int i = 0; i < m_ropes.Count; i++) {
			var rope = m_ropes[i];
			if (frame < rope.StartFrame || frame >= rope.EndFrame) {
				continue;
			}
			if (rope.DestroyedFrame != null && frame >= rope.DestroyedFrame) {
				continue;
			}
			if (rope.Source.Object == this.gameObject) {
				var v = rope.SourceGoalVelocity(frame);
				if (v != null) {
					goal += v.Value;
					numRopes++;
				}
			} else if (rope.Target.Object == this.gameObject) {
				var v = rope.TargetGoalVelocity(frame);
				if (v != null) {
					goal += v.Value;
					numRopes++;
				}
			}
		}

		if (numRopes > 0) {
			return goal * (1.0f / (float)numRopes);
		}
		return null;
	}

	/// <summary>
	/// Compares the live setter values with the last values pushed to the windows, so a change
	/// marks this frame as the input-change frame before the new values are pushed.
	/// </summary>
	void InputPostUpdate(PlayerInput input, Frame frame) {
		// Check for changes to the input
		if (IsInputChanged()) {
			m_lastInputChangeFrame = frame;
		}

		m_throttleWindow.Push(input.Throttle);
		m_turningWindow.Push(input.Turning);
	}

	/// <summary>
	/// Must run before Integrate for the same frame, so the newest history entry covers it.
	/// </summary>
	void InputPreUpdate(PlayerInput input, Frame frame) {
		// Record input state
		m_inputHistory.Add(input);
		m_inputHistoryLatestFrame = frame;
	}

	/// <summary>
	/// Once the scheduled frame is reached, the latency is applied and the pending value cleared,
	/// which also ends the input freeze in InputState.
	/// </summary>
	void UpdateInputLatency() {
		if (m_nextLatency != null) {
			if (m_nextLatency.Value.Key <= RealtimeConnection.Instance.Frame) {
				this.InputLatency = m_nextLatency.Value.Value;
				m_nextLatency = null;
			}
		}
	}

	/// <summary>
	/// Optional fields are copied only when their Specified flag is set, so absent ones stay
	/// absent; the remaining fields listed here are always copied.
	/// </summary>
	static Ocean.Proto.PhysUpdate Clone(Ocean.Proto.PhysUpdate pu) {
		var clone = new Ocean.Proto.PhysUpdate();
		if (pu.angular_velocitySpecified) {
			clone.angular_velocity = pu.angular_velocity;
		}
		if (pu.input_latencySpecified) {
			clone.input_latency = pu.input_latency;
		}
		if (pu.throttleSpecified) {
			clone.throttle = pu.throttle;
		}
		if (pu.timestampSpecified) {
			clone.timestamp = pu.timestamp;
		}
		if (pu.turret_angular_velocitySpecified) {
			clone.turret_angular_velocity = pu.turret_angular_velocity;
		}
		if (pu.turret_pitch_velocitySpecified) {
			clone.turret_pitch_velocity = pu.turret_pitch_velocity;
		}

		clone.object_id = pu.object_id;
		clone.orientation = pu.orientation;
		clone.position = pu.position;
		clone.turret_orientation = pu.turret_orientation;
		clone.turret_pitch = pu.turret_pitch;
		return clone;
	}

	/// <summary>
	/// At most one send per connection frame. A send is due after PHYS_UPDATE_FREQUENCY seconds
	/// since the last sent state's time, or when heading, velocity or any turret value drifts past
	/// its tolerance.
	/// </summary>
	private bool ShouldSendPhysicsUpdate {
		get {
			if (RealtimeConnection.Instance.Frame.Id == m_lastSendFrame.Id)
				return false;

			return (SyncedTime.FrameFixedNow - m_lastSent.Time >= PHYS_UPDATE_FREQUENCY ||
				Mathf.Abs(Canonical.Orientation - m_lastSent.Orientation) > PHYS_ANGLE_TOLERANCE ||
				(Canonical.Velocity - m_lastSent.Velocity).magnitude > PHYS_SPEED_TOLERANCE ||
				Mathf.Abs(Canonical.TurretOrientation - m_lastSent.TurretOrientation) > PHYS_TURRET_ANGLE_TOLERANCE ||
				Mathf.Abs(Canonical.TurretAngularVelocity - m_lastSent.TurretAngularVelocity) > PHYS_TURRET_ANGULAR_VELOCITY_TOLERANCE ||
				Mathf.Abs(Canonical.TurretPitch - m_lastSent.TurretPitch) > PHYS_TURRET_PITCH_TOLERANCE ||
				Mathf.Abs(Canonical.TurretPitchVelocity - m_lastSent.TurretPitchVelocity) > PHYS_TURRET_PITCH_VELOCITY_TOLERANCE);
		}
	}

	/// <summary>
	/// force skips the due check. The sent state becomes m_lastSent, the reference for later
	/// tolerance checks, including those in the turret setters.
	/// </summary>
	public void SendPhysicsUpdate(bool force = false) {
		if (!force && !this.ShouldSendPhysicsUpdate) {
			return;
		}

		m_lastSendFrame = RealtimeConnection.Instance.Frame;
		m_lastSent = m_current;

		// The message is reused, so every optional field is cleared before the non-zero values set
		// it again; an absent velocity reads as zero.
		m_msg.velocity = null;
		m_msg.angular_velocitySpecified = false;
		m_msg.input_latencySpecified = false;
		m_msg.throttleSpecified = false;
		m_msg.timestampSpecified = false;
		m_msg.turret_angular_velocitySpecified = false;
		m_msg.turret_pitch_velocitySpecified = false;
		m_msg.position = m_lastSent.Position.ToProto();
		m_msg.orientation = m_lastSent.Orientation;
		if (m_lastSent.Velocity.magnitude > 0) {
			m_msg.velocity =  m_lastSent.Velocity.ToProto();
		}
		if (m_lastSent.AngularVelocity != 0) {
			m_msg.angular_velocity = m_lastSent.AngularVelocity;
		}
		m_msg.turret_orientation = m_lastSent.TurretOrientation;
		if (m_lastSent.TurretAngularVelocity != 0) {
			m_msg.turret_angular_velocity = m_lastSent.TurretAngularVelocity;
		}
		m_msg.turret_pitch = m_lastSent.TurretPitch;
		if (m_lastSent.TurretPitchVelocity != 0) {
			m_msg.turret_pitch_velocity = m_lastSent.TurretPitchVelocity;
		}

		RealtimeConnection.Send(m_msg, Ocean.Proto.Channel.Semantic.Position);
	}

	/// <summary>
	/// Sends only within 30 frames of the last input change. It carries the throttle and turning
	/// windows with their offsets, where an offset of 0 stays unset, plus the turret state.
	/// </summary>
	private void SendInputUpdate() {
		if (RealtimeConnection.Instance.Frame - m_lastInputChangeFrame >= 30) {
			return;
		}

		var msg = new InputUpdate();
		msg.throttle.AddRange(m_throttleWindow.DataRange);
		if (m_throttleWindow.Offset == 0) {
			msg.throttle_offsetSpecified = false;
		} else {
			msg.throttle_offset = m_throttleWindow.Offset;
		}

		msg.turning.AddRange(m_turningWindow.DataRange);
		if (m_turningWindow.Offset == 0) {
			msg.turning_offsetSpecified = false;
		} else {
			msg.turning_offset = m_turningWindow.Offset;
		}


		msg.turret_orientation = Canonical.TurretOrientation;
		if (Canonical.TurretAngularVelocity == 0) {
			msg.turret_angular_velocitySpecified = false;
		} else {
			msg.turret_angular_velocity = Canonical.TurretAngularVelocity;
		}

		// Keeps m_lastSent's turret values current even in input mode, so the turret setters
		// compare against what was just sent.
		m_lastSent.TurretOrientation = Canonical.TurretOrientation;
		m_lastSent.TurretAngularVelocity = Canonical.TurretAngularVelocity;

		msg.turret_pitch = Canonical.TurretPitch;
		if (Canonical.TurretPitchVelocity == 0) {
			msg.turret_pitch_velocitySpecified = false;
		} else {
			msg.turret_pitch_velocity = Canonical.TurretPitchVelocity;
		}

		m_lastSent.TurretPitch = Canonical.TurretPitch;
		m_lastSent.TurretPitchVelocity = Canonical.TurretPitchVelocity;

		RealtimeConnection.Send(msg, Ocean.Proto.Channel.Semantic.Position);
	}

	/// <summary>
	/// Maps diff linearly to a frame count from 1 to 30: at or below minInterval gives 1, at or
	/// above maxInterval gives 30. Example: min 0, max 1 makes factor 29, and diff 0.5 gives
	/// (int)15.5 = 15.
	/// </summary>
	int LerpFrames(float diff, float minInterval, float maxInterval) {
		float factor = (29.0f /
			(maxInterval - minInterval));

		if (diff <= minInterval) {
			return 1;
		} else if (diff >= maxInterval) {
			return 30;
		} else {
			return (int)(1.0f + diff * factor);
		}
	}
	

	bool IsInputChanged() {
		return m_throttleWindow.Latest != GetThrottle() ||
				m_turningWindow.Latest != GetTurning();
	}

	/// <summary>
	/// Frame-based step: the span in frames is divided by 30 to get seconds. Without a water
	/// instance the surface normal stays straight up and the map stats keep their defaults.
	/// </summary>
	void Integrate(ref PhysicsState current, Frame t0, Frame t1, PlayerInput input, ShipStats stats, bool log = false, Frame frame = default(Frame)) {
		var mapStats = new MapStats();
		var waveVel = new UnityEngine.Vector3(0.0f, 1.0f, 0.0f);
		if (SingletonBehaviour<SubdivisionWater>.Instance != null)
		{
			mapStats.WaveVelocity = SingletonBehaviour<SubdivisionWater>.Instance.m_waveVelocity;
			waveVel = SingletonBehaviour<SubdivisionWater>.Instance.Normal(current.Position.x, current.Position.z, t0);
		}

		PhysUtil.IntegrateBoatMovement(ref current, (t1 - t0) * (1.0f / 30.0f), waveVel, input, mapStats, stats, m_consts, log, frame);
		current.Time = t1.Time;
	}

	/// <summary>
	/// Time-based step: t1 - t0 is passed as seconds directly, and the state's time becomes t1
	/// itself rather than a frame's time.
	/// </summary>
	void Integrate(ref PhysicsState current, SyncedTime t0, SyncedTime t1, PlayerInput input, ShipStats stats, bool log = false, Frame frame = default(Frame)) {
		var mapStats = new MapStats();
		            var waveVel = new UnityEngine.Vector3(0.0f, 1.0f, 0.0f);
		if (SingletonBehaviour<SubdivisionWater>.Instance != null)
		{
			mapStats.WaveVelocity = SingletonBehaviour<SubdivisionWater>.Instance.m_waveVelocity;
			waveVel = SingletonBehaviour<SubdivisionWater>.Instance.Normal(current.Position.x, current.Position.z, t0);
		}
		PhysUtil.IntegrateBoatMovement(ref current, t1 - t0, waveVel, input, mapStats, stats, m_consts, log, frame);
		current.Time = t1;
	}

	/// <summary>
	/// Recent per-frame throttle and turning values, sized 30 with 0 as the starting value; their
	/// ranges and offsets are what SendInputUpdate transmits.
	/// </summary>
	DeltaWindow<float> m_throttleWindow = new DeltaWindow<float>(30, 0.0f);
	DeltaWindow<float> m_turningWindow = new DeltaWindow<float>(30, 0.0f);

	/// <summary>
	/// One physics message reused for every send; SendPhysicsUpdate resets its optional fields each
	/// time.
	/// </summary>
	Ocean.Proto.PhysUpdate m_msg = new Ocean.Proto.PhysUpdate();
	/// <summary>
	/// Frame of the last input change; SendInputUpdate sends only while now is less than 30 frames
	/// past it.
	/// </summary>
	Frame m_lastInputChangeFrame = new Frame();
}
