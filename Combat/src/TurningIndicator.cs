/*
 * Fades the left and right turn arrows by steering direction, between 0.3 and full alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class TurningIndicator : MonoBehaviour {

    public Image m_left;
    public Image m_right;

    public void SetSteering(float direction) {
        // Lerp clamps t, so direction 1 gives left 1 and right 0.3, and direction 0 gives 0.3 for
        // both.
        m_left.color = new Color(1,1,1, Mathf.Lerp(0.3f, 1, direction));
        m_right.color = new Color(1,1,1, Mathf.Lerp(0.3f, 1, -direction));
    }
}
