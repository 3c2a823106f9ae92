/*
 * On spawn, adds a one-off camera shake to the SimpleCamera shaker. The shake is centred at the
 * object's starting position and uses this component's frequency, amplitude, decay and radius
 * settings. Without a camera instance nothing happens.
 */
using UnityEngine;

public class ApplyShake : MonoBehaviour
{
    public float m_shakeFrequency = 10f;
    public float m_shakeAmplitude = 0.1f;
    public float m_shakeDecay = -7.0f;
    public float m_minRadius      = 10;
    public float m_maxRadius      = 100;

    void Start()
    {
        if ( SingletonBehaviour< SimpleCamera >.Instance == null )
        {
            return;
        }
        ShakeEffect effect = new ShakeEffect()
        {
            m_position  = this.transform.position,
            m_frequency = m_shakeFrequency,
            m_amplitude = m_shakeAmplitude,
            m_decay     = m_shakeDecay,
            m_minRadius = m_minRadius,
            m_maxRadius = m_maxRadius,
        };

        SingletonBehaviour< SimpleCamera >.Instance.Shaker.Add( effect );
    }
}
