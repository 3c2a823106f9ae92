/*
 * Builds a camera offset by adding up several decaying Perlin-noise shakes. Each ShakeEffect
 * advances its own elapsed time and exponential envelope in Update. Apply scales noise by that
 * envelope, the amplitude and a distance falloff. CameraShaker ticks every effect, drops finished
 * ones and sums the offsets for a position.
 */
using System;
using System.Collections.Generic;
using Fabric;
using UnityEngine;
using Ocean;
using Ocean.Framework;

public class ShakeEffect
{
    public Vector3 m_position; // source position
    public float m_frequency;
    public float m_amplitude;
    public float m_decay;
    public float m_minRadius;
    public float m_maxRadius;

    public float m_shakeTime; // accumulated time from beginning
    public float m_shakePhase;

    public void Update()
    {
        m_shakeTime += Time.deltaTime;
        // With a negative decay the envelope starts at 1 and shrinks: decay -2 gives about 0.135
        // after 1 s and drops under the 0.01 done level near 2.3 s. A zero or positive decay never
        // finishes, and before the first Update the envelope is 0.
        m_shakePhase = Mathf.Pow((float)Math.E, m_decay * m_shakeTime);
    }

    public Vector3 Apply(Vector3 pos, float seed)
    {
        // The falloff below is 1 inside m_minRadius and 0 beyond m_maxRadius; with 2, 10 and a
        // distance of 6 it is 0.5.
        float mag = (pos - m_position).magnitude;

        // inverse lerp
        float lerp = Mathf.InverseLerp(m_maxRadius, m_minRadius, mag);


        // Noise advances with level time, not shake time; the seed shifts where it is sampled.
        float t = (Time.timeSinceLevelLoad) * m_frequency + seed;

        Vector3 offset;
        offset.x = (Mathf.PerlinNoise(t, 0) - 0.5f) * m_shakePhase * m_amplitude * lerp;
        offset.y = (Mathf.PerlinNoise(0, t) - 0.5f) * m_shakePhase * m_amplitude * lerp;
        offset.z = (Mathf.PerlinNoise(t, t) - 0.5f) * m_shakePhase * m_amplitude * lerp;

        return offset;
    }

    public bool IsDone()
    {
        return m_shakePhase < 0.01f;
    }
}

public class CameraShaker
{
    List<ShakeEffect> m_effects = new List<ShakeEffect>();

    public void Add(ShakeEffect effect)
    {
        m_effects.Add(effect);
    }

    public void Update()
    {
        // Walks backwards so RemoveAt never shifts an entry that has not been visited yet.
        for (int i = m_effects.Count - 1; i >= 0; i--)
        {
            m_effects[i].Update();

            if (m_effects[i].IsDone())
                m_effects.RemoveAt(i);
        }
    }

    public Vector3 Apply(Vector3 pos, float seed)
    {
        Vector3 result = Vector3.zero;
        for (int i = 0; i < m_effects.Count; i++)
        {
            result += m_effects[i].Apply(pos, seed);
        }
        return result;
    }

}
