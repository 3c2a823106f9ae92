/*
 * Adds a per-frame local rotation of negative deltaTime times speed per axis, turning the object
 * from its current orientation.
 */
using UnityEngine;

public class RotateLocal : MonoBehaviour {
	public Vector3 m_angleSpeed;
	
	void Update () {
		transform.localRotation = transform.localRotation * Quaternion.Euler(-Time.deltaTime * m_angleSpeed.x, -Time.deltaTime * m_angleSpeed.y, -Time.deltaTime * m_angleSpeed.z);
	}
}
