/*
 * Each frame, turns every listed rudder about its local up by the boat's negated predicted angular
 * velocity, clamped to ±m_maxAngle; it disables itself when no parent Boat exists.
 */
using System.Collections.Generic;
using System.ComponentModel.Design;

using UnityEngine;

public class Rudder : MonoBehaviour {
	public List<Transform> m_rudders = new List<Transform>();
	public float m_maxAngle = Mathf.PI / 6.0f;

	private Boat m_boat;

	private void Start()
	{
		m_boat = GetComponentInParent<Boat>();
		if (m_boat == null)
			enabled = false;
	}

	private void LateUpdate() {
		if (m_boat != null) {
			float angle = Mathf.Clamp(-m_boat.Predicted.AngularVelocity, -m_maxAngle, m_maxAngle);

			foreach (var rudder in m_rudders)
				rudder.localRotation = Maths.QuatAngleAxis(angle, Vector3.up);
		}
	}
}
