/*
 * Publishes Time.time to shaders as g_time and bobs this object vertically by s_waveAmplitude.
 */
using UnityEngine;

public class WaveTransform : MonoBehaviour
{
    public static float s_waveAmplitude;
    
    void Update()
    {
        Shader.SetGlobalFloat("g_time", Time.time);
        transform.localPosition = Vector3.up * Mathf.Sin(Time.time + 0.5f) * s_waveAmplitude;
    }
}
