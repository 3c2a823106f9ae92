/*
 * Shows a running total of damage and healing that fades out a second after the last change.
 * AddDamage adds to the sum, recolours it and restarts the fade; FadeAway then clears the sum and
 * hides the object.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class DamageIndicator : MonoBehaviour
{
    public Text m_text;

    public Color m_damage;
    public Color m_heal;

    private int m_value;

	void OnEnable () {
        StartCoroutine(FadeAway());
    }

    public void AddDamage(int damage)
    {
        if (!transform.parent.gameObject.activeInHierarchy) return;

        m_value += damage;

        // Signed format: a sum of -10 then -5 reads "-15" in the damage colour, and +8 reads "+8"
        // in the heal colour.
        m_text.text = m_value.ToString("+#;-#");
        m_text.color = m_value < 0 ? m_damage : m_heal;

        if (gameObject.activeSelf)
        {
            StopAllCoroutines();
            StartCoroutine(FadeAway());
        }
        else
        {
            gameObject.SetActive(true);
        }
    }

    IEnumerator FadeAway()
    {
        m_text.CrossFadeAlpha(1.0f, 0.0f, false);

        yield return new WaitForSeconds(1.0f);

        m_text.CrossFadeAlpha(0.0f, 1.0f, false);

        yield return new WaitForSeconds(1.0f);

        m_value = 0;
        gameObject.SetActive(false);
    }
}
