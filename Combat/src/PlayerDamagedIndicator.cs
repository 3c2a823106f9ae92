/*
 * Flashes a damage overlay that fades out over DURATION seconds. The opacity is the square root of
 * the damage factor scaled by the remaining time fraction, so a factor of 0.25 starts at 0.5 and
 * is 0.25 halfway through. The object hides itself once the time runs out.
 */
using UnityEngine;

public class PlayerDamagedIndicator : MonoBehaviour
{
    private const float DURATION = 0.5f;

    public CanvasGroup m_canvasGroup;

    private float m_damageFactor;
    private float m_time = DURATION;

    public void DamageReceived(float damageFactor)
    {
        m_time = DURATION;
        m_damageFactor = Mathf.Sqrt(damageFactor);

        m_canvasGroup.alpha = m_damageFactor * Mathf.Clamp01(m_time / DURATION);
        gameObject.SetActive(true);
    }

    private void Update()
    {
        m_canvasGroup.alpha = m_damageFactor * Mathf.Clamp01(m_time / DURATION);
        m_time -= Time.deltaTime;

        if (m_time <= 0.0f) {
            gameObject.SetActive(false);
        }
    }
}
