/*
 * Pulses an object's x and y scale along a sine wave between a minimum and maximum factor of its
 * starting scale, leaving z untouched, and restores the starting scale when disabled.
 */
using UnityEngine;

public class SinScaler : MonoBehaviour
{
	public Transform m_objectToScale;

	public float m_periodLength = 1.0f;

	public float m_minScale = 0.9f;

	public float m_maxScale = 1.1f;

	public bool m_useRandomPhase = true;

	private Vector3 m_originalScale;

	private float m_randomPhase;

	private void Start()
	{
		m_randomPhase = m_useRandomPhase ? Random.value * Mathf.PI : 0.0f;
		if (m_objectToScale == null)
		{
			m_objectToScale = transform;
		}

		m_originalScale = m_objectToScale.localScale;
	}

	private void OnDisable()
	{
		if (m_objectToScale != null)
		{
			m_objectToScale.localScale = m_originalScale;
		}
	}

	private void Update()
	{
		// a maps the sine from -1..1 into 0..1, so with the defaults a = 0.5 gives a factor of
		// 1.0.
		float a = (Mathf.Sin((Time.time * Mathf.PI + m_randomPhase) * m_periodLength) + 1.0f) * 0.5f;
		float b = Mathf.Lerp(m_minScale, m_maxScale, a);
		m_objectToScale.localScale = new Vector3(m_originalScale.x * b, m_originalScale.y * b, m_originalScale.z);
	}
}
