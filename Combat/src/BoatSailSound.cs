/*
 * Loops m_clip on an added AudioSource and sets the volume to the boat's canonical speed clamped
 * to 0..1: speed 0.4 gives 0.4, and above 1 gives full volume.
 */
using UnityEngine;

public class BoatSailSound : MonoBehaviour
{
	public AudioClip m_clip;

	private AudioSource m_audioSource;
	private Boat m_boat;

	void Start()
	{
		m_audioSource = this.gameObject.AddComponent<AudioSource>();
		m_boat = GetComponent<Boat>();
	}

	void Update()
	{
		if(!m_audioSource.isPlaying)
		{
			m_audioSource.clip = m_clip;
			m_audioSource.Play();
		}
		else
		{
			m_audioSource.volume = Mathf.Clamp01(m_boat.Canonical.Velocity.magnitude);
		}
	}
}
