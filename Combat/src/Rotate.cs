/*
 * Sets world rotation directly from elapsed time, so each axis angle equals negative time times
 * its speed.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {
	public Vector3 m_angleSpeed;
	
	void Update () {
		transform.rotation = Quaternion.Euler(-Time.time * m_angleSpeed.x, -Time.time * m_angleSpeed.y, -Time.time * m_angleSpeed.z);
	}
}
