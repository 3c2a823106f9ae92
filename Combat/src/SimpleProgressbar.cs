/*
 * Sizes a fill image to a fraction of the background width and writes current and maximum into a
 * label through a format string, optionally recoloring the fill.
 */
using UnityEngine;

public class SimpleProgressbar : MonoBehaviour
{
	public RectTransform m_background;

	public UnityEngine.UI.Image m_current;

	public UnityEngine.UI.Text m_text;

	public void SetValues(ulong current, ulong maximum, string format, Color color)
	{
		RectTransform currentRect = m_current.transform as RectTransform;
		// Width is the background width times current/maximum, and Lerp clamps the fraction to
		// 0..1. For example, 30 of 120 on a 200-wide background gives 50.
		currentRect.sizeDelta = new Vector2(Mathf.Lerp(0.0f, m_background.sizeDelta.x, (float)current / maximum), currentRect.sizeDelta.y);
		m_current.color = color;
		m_text.text = string.Format(format, current, maximum);
	}

	public void SetValues(ulong current, ulong maximum, string format)
	{
		RectTransform currentRect = m_current.transform as RectTransform;
		currentRect.sizeDelta = new Vector2(Mathf.Lerp(0.0f, m_background.sizeDelta.x, (float)current / maximum), currentRect.sizeDelta.y);
		m_text.text = string.Format(format, current, maximum);
	}

	public void SetValues(int current, int maximum, string format, Color color)
	{
		SetValues((ulong)current, (ulong)maximum, format, color);
	}
}
