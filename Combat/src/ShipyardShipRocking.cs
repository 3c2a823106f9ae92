/*
 * Bobs and tilts the object as if floating, sampling 2D simplex noise at a point that moves with
 * time. Height is the noise value times the amplitude; tilt comes from finite differences one
 * m_delta step along each axis, turned into angles by the arctangent of the slope. OnEnable calls
 * Update so the pose is set at once.
 */
using UnityEngine;

public class ShipyardShipRocking : MonoBehaviour {
	public Vector2 m_waveScale = new Vector3(1.0f, 1.0f);
	public Vector2 m_waveVelocity = new Vector2(1, 1);
	public float m_waveAmplitude = 0.1f;

	public float m_yRotation = 130.0f;

	SimplexNoise2D m_noise = new SimplexNoise2D(0);
	const float m_delta = 0.1f;

	protected void OnEnable() {
		Update();
	}

	void Update() {
		float v = Time.time * m_waveVelocity.y * m_waveScale.y;
		float u = Time.time * m_waveVelocity.x * m_waveScale.x;
		float h = m_noise.Generate(u, v) * m_waveAmplitude;
		float hdu = m_noise.Generate(u + m_delta * m_waveScale.x, v) * m_waveAmplitude - h;
		float hdv = m_noise.Generate(u, v + m_delta * m_waveScale.y) * m_waveAmplitude - h;
		float xAngle = Mathf.Atan(-hdu / m_delta) * Mathf.Rad2Deg;
		float zAngle = Mathf.Atan(hdv / m_delta) * Mathf.Rad2Deg;
		transform.localRotation = Quaternion.Euler(new Vector3(xAngle, m_yRotation, zAngle));
		Vector3 position = transform.localPosition;
		position.y = h;
		transform.localPosition = position;
	}
}
