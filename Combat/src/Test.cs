/*
 * Turns on the gyroscope and, each frame, sets the material's _HueShift to the sum of the
 * attitude's Euler angles.
 */
using UnityEngine;

public class Test : MonoBehaviour
{
	private Gyroscope m_gyro;
	private Material m_material;

	private void Start()
	{
		m_gyro = Input.gyro;

		if (m_gyro != null)
			m_gyro.enabled = true;

		UnityEngine.UI.RawImage raw = GetComponent<UnityEngine.UI.RawImage>();
		m_material = raw.material;
	}

	private void Update()
	{
		if (m_gyro != null)
		{
			Quaternion attitude = m_gyro.attitude;
			Vector3 vec = attitude.eulerAngles;
			// Dividing by 360 turns each angle into a fraction of a turn, so 90 becomes 0.25.
			vec /= 360.0f;

			if (vec.x < 0.0f)
			{
				vec.x += 1.0f;
			}

			if (vec.y < 0.0f)
			{
				vec.y += 1.0f;
			}

			if (vec.z < 0.0f)
			{
				vec.z += 1.0f;
			}

			m_material.SetFloat("_HueShift", vec.x + vec.y + vec.z);
		}
	}
}
