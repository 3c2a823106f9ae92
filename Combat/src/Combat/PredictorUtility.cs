using UnityEngine;

namespace Combat {

/**
* A pair of interpolation points between which a physics object
* moves at a constant velocity and angular velocity.
*/
struct InterpolationStep
{
    // Time step.
    public InterpolationPoint a, b;

    // Constant velocity over the time step.
    public Vector3 velocity;

    // Constant angular velocity over the time step.
    public float angular_velocity;

    // Constant angular velocity of the turret over the time step.
    public float turret_angular_velocity;

    // Constant change in turret pitch over the time step
    public float turret_pitch_velocity;

    // Duration of the interpolation step.
    public float Duration { get { return b.time - a.time; } }

    // Returns the interpolation parameter indicating the location of moment t
    // between the two points a and b.
    public float InterpolationParam(SyncedTime t)
    {
        // A zero-length step returns 0 to avoid dividing by zero.
        if (Duration == 0) return 0;
        return (t - a.time) / Duration;
    }

    // Start of the interpolation interval.
    public Vector3 Origin { get { return a.position; } }

    // A vector pointing from the start of the interval to
    // the end of the interval.
    public Vector3 Direction { get { return b.position - a.position; } }

    public override string ToString()
    {
        return "a=" + a +
            " b=" + b +
            " v=" + velocity +
            " av=" + angular_velocity +
            " d=" + Duration +
            " it=" + InterpolationParam(SyncedTime.FrameFixedNow);
    }
};

struct InterpolationPoint
{
    public Vector3 position;
    public float direction;
    public float turret_direction;
    public float turret_pitch;
    public SyncedTime time;

    public override string ToString()
    {
        return "{ p=" + position + " d=" + direction + " t=" + time + " }";
    }
};

/// <summary>
/// Turns angles that wrap around at ±π into a continuous sequence, so weighted averages don't
/// cancel out across the seam. For example, samples 3.1 then -3.1 become 3.1 then about 3.18.
/// </summary>
struct Unwrap
{
    float? Prev;
    int Rotations;

	/// <summary>
	/// Any jump larger than π is treated as a wrap, and a whole turn is added or removed. The same
	/// correction is kept for later samples.
	/// </summary>
	public float ProcessSample(float sample) {
        sample += Rotations * 2 * Mathf.PI;
        if (Prev != null) {
            if (sample - Prev > Mathf.PI) {
                Rotations--;
                sample -= 2 * Mathf.PI;
            }
            else if (sample - Prev < -Mathf.PI) {
                Rotations++;
                sample += 2 * Mathf.PI;
            }
        }
        Prev = sample;
        return sample;
	}
}

/**
* A class for smoothing the predicted state of a physics object
* when it should be moved between interpolation windows.
*/
public class PredictorUtility
{
    const float TIME_STEP = 1.0f/30;

    // Duration for which to smoothly interpolate between the predicted states of
    // two consecutive interpolation windows.
    const float SMOOTH_INTERPOLATION_TRANSITION = 1.0f;
    const float INTERPOLATION_PREDICT_STEP = 1f;

    // Maximum number of frames in the past for which we remember and potentially
    // smooth together the state.
    const int MAX_INTERPOLATION_FRAMES = 90;

    /// <summary>
    /// One received state, plus how old it was on arrival. Predictions extrapolate linearly from
    /// Frame.Time.
    /// </summary>
    struct State
    {
        public PhysicsState Phys;
        public Frame Frame;
        public float Latency;

        public InterpolationStep CalculateStep(SyncedTime from, SyncedTime to)
        {
            InterpolationStep step = new InterpolationStep();

            var point_a = new InterpolationPoint();
            var point_b = new InterpolationPoint();

            point_a.position = PredictPosition(from);
            point_a.direction = PredictDirection(from);
            point_a.turret_direction = PredictTurretDirection(from);
            point_a.turret_pitch = PredictTurretPitch(from);
            point_a.time = from;
            point_b.position = PredictPosition(to);
            point_b.direction = PredictDirection(to);
            point_b.turret_direction = PredictTurretDirection(to);
            point_b.turret_pitch = PredictTurretPitch(to);
            point_b.time = to;

            step.a = point_a;
            step.b = point_b;
            step.velocity = Phys.Velocity;
            step.angular_velocity = Phys.AngularVelocity;
            step.turret_angular_velocity = Phys.TurretAngularVelocity;
            step.turret_pitch_velocity = Phys.TurretPitchVelocity;
            return step;
        }

        // Predict the position of the ship at a specific time.
        public Vector3 PredictPosition(SyncedTime t)
        {
            return Phys.Position + Phys.Velocity * (t - Frame.Time);
        }

        // Predict the orientation of the ship at a specific time.
        public float PredictDirection(SyncedTime t)
        {
            return Phys.Orientation + Phys.AngularVelocity * (t - Frame.Time);
        }

        // Predict the turret orientation of the ship at a specific time.
        public float PredictTurretDirection(SyncedTime t)
        {
            return Phys.TurretOrientation + Phys.TurretAngularVelocity * (t - Frame.Time);
        }

        // Predict the turret pitch of the ship at a specific time.
        public float PredictTurretPitch(SyncedTime t)
        {
            return Phys.TurretPitch + Phys.TurretPitchVelocity * (t - Frame.Time);
        }
    }

    CircularBuffer<State> m_states = new CircularBuffer<State>(30);

    public int Count {
        get { return m_states.Count; }
    }

    public PhysicsState Latest
    {
        // Index -1 means the newest entry. Reading it with no states stored is not guarded.
        get { return m_states[-1].Phys; }
    }

    public Frame LatestFrame
    {
        get { return m_states[-1].Frame; }
    }

    /// <summary>
    /// The history is discarded on request, when it is empty, or when more than 90 frames have
    /// passed since the last state, since blending that far back would pull toward stale positions.
    /// </summary>
    public void AddState(PhysicsState physicsState, Frame frame, bool forceReset = false)
    {
        State s = new State();
        s.Phys = physicsState;
        s.Frame = frame;
        s.Latency = SyncedTime.FrameFixedNow - frame.Time;
        if (forceReset || m_states.Count <= 0 || frame - m_states[-1].Frame > MAX_INTERPOLATION_FRAMES)
            m_states.Clear();
        m_states.Add(s);
    }

    /// <summary>
    /// Overwrites state with the blended prediction for the current synced time. With no history,
    /// turret values are reset to 0.
    /// </summary>
    public void Update(ref PhysicsState state)
    {
        SyncedTime predict_time = SyncedTime.FrameFixedNow;
        Vector3 position = Vector3.zero;

        Unwrap orientation_unwrap = new Unwrap();
        Unwrap turret_orientation_unwrap = new Unwrap();
        Unwrap turret_pitch_unwrap = new Unwrap();

        float orientation = 0;
        float turret_orientation = 0;
        float turret_pitch = 0;

        if (m_states.Count > 0)
        {
            // Weighted sum of predicted positions.
            float weight = 1.0f;

            // Prediction time base is the timestamp of the last packet, leaving room
            // for weighted sums of multiple packets in the past (they are used for
            // gradual movement between ordinary 'states').
            SyncedTime sim_time = m_states[-1].Frame.Time;
            // Walks from newest toward older states. Each takes up to the weight still left, and
            // the loop stops once the total is used up. m_states[0] is never visited here; it gets
            // whatever remains.
            for (int i = 1; i < m_states.Count && weight >= 0.0001f; i++)
            {
                State s = m_states[m_states.Count - i];

                InterpolationStep step = s.CalculateStep(
                    sim_time, sim_time + INTERPOLATION_PREDICT_STEP);

                // Ramps from 0 to 1 over one second after the state's time plus its latency. For
                // example, 0.4 s after that point, a state takes 40% of the remaining weight.
                float coeff = weight * Mathf.Clamp01(
                    (predict_time - s.Phys.Time - s.Latency) /
                    SMOOTH_INTERPOLATION_TRANSITION);

                position += coeff * (step.Origin + step.Direction *
                    step.InterpolationParam(predict_time));

                // Angles use latency-adjusted time, while position uses the raw time. All states
                // feed one Unwrap in sequence, so their angles stay on the same branch before
                // weighting.
                orientation += coeff * orientation_unwrap.ProcessSample(step.a.direction +
                    step.angular_velocity * step.InterpolationParam(predict_time - s.Latency));

                turret_orientation += coeff * turret_orientation_unwrap.ProcessSample(step.a.turret_direction +
                    step.turret_angular_velocity * step.InterpolationParam(predict_time - s.Latency));

                turret_pitch += coeff * turret_pitch_unwrap.ProcessSample(step.a.turret_pitch +
                    step.turret_pitch_velocity * step.InterpolationParam(predict_time - s.Latency));

                weight -= coeff;
            }

            // Assign remaining weight to the earliest prediction.
            if (weight >= 0.0001f)
            {
                var m = m_states[0];

                InterpolationStep step = m.CalculateStep(
                    sim_time, sim_time + INTERPOLATION_PREDICT_STEP);

                position += weight * (step.Origin + step.Direction *
                    step.InterpolationParam(predict_time));

                orientation += weight * orientation_unwrap.ProcessSample(step.a.direction +
                    step.angular_velocity * step.InterpolationParam(predict_time - m.Latency));

                turret_orientation += weight * turret_orientation_unwrap.ProcessSample(step.a.turret_direction +
                    step.turret_angular_velocity * step.InterpolationParam(predict_time - m.Latency));

                turret_pitch += weight * turret_pitch_unwrap.ProcessSample(step.a.turret_pitch +
                    step.turret_pitch_velocity * step.InterpolationParam(predict_time - m.Latency));
                // Non-blended fields such as velocity are copied from the oldest state. Position
                // and angles are overwritten just below.
                state = m.Phys;
            }
        }
        else
        {
            position = state.Position;
            orientation = state.Orientation;
        }

        state.Orientation = orientation;
        state.Position = position;
        state.TurretOrientation = turret_orientation;
        state.TurretPitch = turret_pitch;
        state.Time = predict_time;
    }
}

}
