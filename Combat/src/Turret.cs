/*
 * Each frame after movement, turns the turret base and barrel to the boat's predicted turret yaw
 * and pitch, limiting barrel pitch.
 */
using Ocean.Proto;
using UnityEngine;
using Ocean.Combat.Skills;
using Vector3 = UnityEngine.Vector3;

public class Turret : MonoBehaviour {
    public Transform Barrel;
    public Transform ShootingPos;

    Boat m_boat;

    public Transform Base
    {
        get { return transform; }
    }
    
    /// <summary>
    /// Without a parent Boat there is no orientation to follow, so the component turns itself off.
    /// </summary>
    void Start () {
        m_boat = GetComponentInParent<Boat>();
        if(m_boat == null) {
            enabled = false;
        }
	}

        void LateUpdate()
    {
        if (Base == null || m_boat == null) return;
        // Q&D copy of Movement Algorithm Design.doc
        Vector3 angles = Base.transform.localEulerAngles;
        // The parent's world yaw is subtracted so that the base's world yaw equals the predicted
        // radians converted to degrees.
        angles.y = m_boat.Predicted.TurretOrientation * Mathf.Rad2Deg - Base.transform.parent.eulerAngles.y;
        Base.transform.localEulerAngles = angles;

        angles = Barrel.transform.localEulerAngles;
        // Pitch is negated because a negative Euler x raises the barrel in Unity. For example, 0.5
        // rad becomes -28.6, which wraps to 331.4.
        angles.x = -m_boat.Predicted.TurretPitch * Mathf.Rad2Deg - Barrel.transform.parent.eulerAngles.x;
        angles.x = Mathf.Repeat(angles.x, 360);

		// Wrapped angles between 87 and 273 are clamped to the nearer limit, which holds pitch
		// within about ±87 degrees.
		if (angles.x > 87 && angles.x < 180) {
			angles.x = 87;
		}
		if (angles.x >= 180 && angles.x < 273) {
			angles.x = 273;
		}

        Barrel.transform.localEulerAngles = angles;
    }
}
