/*
 * Keeps the latest authoritative physics state received for an object and drives its transform
 * through a PredictorUtility. Network updates arrive through the OnPhysUpdate overloads. Each
 * overload drops frames that are not newer than the last one, converts the message into a
 * PhysicsState and adds it to the predictor. Each Update asks the predictor for the current
 * predicted state, lets OnUpdate subscribers adjust it, then applies its position and rotation.
 */
using UnityEngine;
using Ocean.Proto;
using Vector3 = UnityEngine.Vector3;

public class Predictor : MonoBehaviour
{
    private Frame m_recvFrame;
    public Frame RecvFrame
    {
        get { return m_recvFrame; }
        set { m_recvFrame = value; }
    }

    private PhysicsState m_recv;

    PhysicsState m_predicted;

    Combat.PredictorUtility m_predictor = new Combat.PredictorUtility();

    /// <summary>
    /// Both states are passed by reference, so handlers may change the received and predicted
    /// states before they reach the transform.
    /// </summary>
    public delegate void PredictorUpdateDelegate(Combat.PredictorUtility predictor, ref PhysicsState canon, ref PhysicsState predicted);
    public event PredictorUpdateDelegate OnUpdate;

    void Awake()
    {
        // Seeds the predictor with the spawn position at rest, so Update has a state to predict
        // from before any network update.
        m_recv = new PhysicsState();
        m_recv.Position = transform.position;
        m_recv.Orientation = 0f;
        m_recv.Velocity = Vector3.zero;
        m_recv.AngularVelocity = 0f;
        m_recv.TurretOrientation = 0f;
        m_recv.TurretAngularVelocity = 0f;
        m_predictor.AddState(m_recv, m_recvFrame);
    }

    public void Update()
    {
        m_predictor.Update(ref m_predicted);
        if(OnUpdate != null)
        {
            OnUpdate(m_predictor, ref m_recv, ref m_predicted);
        }

        transform.position = m_predicted.Position;
        transform.rotation = m_predicted.Rotation;
    }

    public void OnPhysUpdate(PhysicsState ps, Frame frame)
    {
        // Updates whose frame Id is not greater than the last accepted one are ignored, so late or
        // repeated packets cannot rewind the state.
        if (frame.Id > m_recvFrame.Id)
        {
            m_recvFrame = frame;
            m_recv = ps;
            m_recv.Time = frame.Time;

            m_predictor.AddState(m_recv, m_recvFrame);
        }
    }
    public void OnPhysUpdate(Ocean.Proto.PhysUpdate pu, Frame frame)
    {
        if (frame.Id > m_recvFrame.Id)
        {
            m_recvFrame = frame;

            m_recv.Position = pu.position.ToUnity();
            m_recv.Orientation = pu.orientation;
            m_recv.Velocity = (pu.velocity != null) ? pu.velocity.ToUnity() : Vector3.zero;
            m_recv.AngularVelocity = (pu.angular_velocitySpecified) ? pu.angular_velocity : 0f;
            m_recv.TurretOrientation = pu.turret_orientation;
            // Turret velocities are not in this message and are set to zero rather than kept from
            // the previous state.
            m_recv.TurretAngularVelocity = 0f;
            m_recv.TurretPitch = pu.turret_pitch;
            m_recv.TurretPitchVelocity = 0f;
            m_recv.Time = m_recvFrame.Time;

            m_predictor.AddState(m_recv, m_recvFrame);
        }
    }
    public void OnPhysUpdate(custom_proto.ShipPhysUpdate msg, Frame frame, bool forceReset = false)
    {
        // forceReset accepts the update even when its frame is not newer, and is passed on to
        // AddState.
        if(frame.Id > m_recvFrame.Id || forceReset)
        { 
            m_recvFrame = frame;
            m_recv.Position = Maths.ToVector3(msg.position);
            m_recv.Orientation = msg.orientation;
            // Velocity arrives as a direction and a magnitude: Vector3.right is rotated about the
            // up axis by the direction, then scaled, so magnitude 3 gives a horizontal vector of
            // length 3.
            m_recv.Velocity = (msg.velocity != null) ? Maths.QuatAngleAxis(msg.velocity.Value.direction, Vector3.up) * Vector3.right * msg.velocity.Value.magnitude : Vector3.zero;
            m_recv.AngularVelocity = (msg.angular_velocity != null) ? msg.angular_velocity.Value : 0f;
            m_recv.TurretOrientation = msg.turret_orientation;
            m_recv.TurretAngularVelocity = 0f;
            m_recv.TurretPitch = msg.turret_pitch;
            m_recv.TurretPitchVelocity = 0f;
            m_recv.Time = m_recvFrame.Time;

            m_predictor.AddState(m_recv, m_recvFrame, forceReset);
        }
    }

    public override string ToString()
    {
        return
        "m_recvFrame: " + m_recvFrame.Id + "/" + m_recvFrame.Time + "\n" +
        "m_recvPosition: " + m_recv.Position + "\n" +
        "m_recvDirection: " + m_recv.Orientation + "\n" +
        "m_recvVelocity: " + m_recv.Velocity + "\n" +
        "m_recvAngularVelocity: " + m_recv.AngularVelocity + "\n";
	}

    public PhysicsState RecvState
    {
        get { return m_recv; }
    }
    public PhysicsState Predicted
    {
        get { return m_predicted; }
    }
}
