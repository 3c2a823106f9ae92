/*
 * Plays random clips from m_clips on this object's AudioSource, pausing between them for the clip
 * length plus a random delay from m_minDelay to m_maxDelay; an empty list ends it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioRandomizer : MonoBehaviour
{
    public List<AudioClip> m_clips = new List<AudioClip>();
    public float m_minDelay;
    public float m_maxDelay;
private IEnumerator Start()
	{
		AudioSource source = GetComponent<AudioSource>();
		while (m_clips.Count > 0)
		{
			source.clip = m_clips[Random.Range(0, m_clips.Count)];
			source.Play();
			yield return new WaitForSeconds(source.clip.length + Random.Range(m_minDelay, m_maxDelay));
		}
	}
}
