/*
 * Shows a health value with two masks. One mask snaps to the real fill at once; a second mask
 * covers the gap between that edge and a smoothed copy of the value, so a lost chunk shrinks away
 * over about a second. SetValue and SetMaxValue store the targets, refresh the label and raise a
 * dirty flag. LateUpdate then eases the smoothed copies toward the targets and lays out both masks
 * until the rounded copies match. Start records the widths the ratios are mapped onto, so it must
 * run before the first layout.
 */
using UnityEngine;
using UnityEngine.UI;

public class Healthbar : MonoBehaviour {

	public RectTransform m_animationMask;
	public RectTransform m_animationBar;
	public RectTransform m_currentMask;
	public Text m_text;
	public DamageIndicator m_change;

	int m_value;
	int m_maxValue;

	/// <summary>
	/// Widths are in sizeDelta units. The mask's width at Start counts as full, and empty is the
	/// sizeDelta that gives zero rect width. With sizeDelta.x 0 and rect width 200, full is 0,
	/// empty is -200, and half fill gives -100.
	/// </summary>
	float m_emptyWidth;
	float m_fullWidth;

	float m_valueAnim;
	float m_valueAnimVel;

	float m_maxAnim;
	float m_maxAnimVel;

	bool   m_dirty;

	private bool m_valueInitialized;
	private bool m_maxInitialized;

	private void Awake()
	{
		m_change.gameObject.SetActive(false);
	}

	public int Value() {
		return m_value;
	}
	public int MaxValue() {
		return m_maxValue;
	}

	public void SetValue(int value, bool animate = true) {

		// The first call never animates, so the bar starts at the given value instead of sliding
		// up from zero.
		if (!m_valueInitialized)
		{
			animate = false;
			m_valueInitialized = true;
		}

		if (m_value != value) {

			if (!animate) {
				m_valueAnim   = value;
				m_valueAnimVel = 0;
			} else {
				// The change passed on is new minus old, so a drop from 100 to 60 sends -40.
				m_change.AddDamage(value - m_value);
			}

			m_value = value;

			m_text.text = string.Format("{0} / {1}", m_value, m_maxValue);
			m_dirty = true;
		}
	}

	public void SetMaxValue(int maxValue, bool animate = true)
	{
		if (!m_maxInitialized)
		{
			animate = false;
			m_maxInitialized = true;
		}

		if (m_maxValue != maxValue) {

			if (!animate) {
				m_maxAnim   = maxValue;
				m_maxAnimVel = 0;
			}

			m_maxValue = maxValue;
			m_text.text = string.Format("{0} / {1}", m_value, m_maxValue);
			m_dirty = true;
		}
	}

	void Start() {
		m_fullWidth  = (m_animationMask.sizeDelta.x);
		m_emptyWidth = (m_animationMask.sizeDelta.x - m_animationMask.rect.width);
	}

	void LateUpdate() {
		if (!m_dirty)
		{
			return;
		}

		m_valueAnim = Mathf.SmoothDamp(m_valueAnim, m_value,    ref m_valueAnimVel, 1);
		m_maxAnim   = Mathf.SmoothDamp(m_maxAnim,   m_maxValue, ref m_maxAnimVel, 1);
		
		int value = Mathf.RoundToInt(m_valueAnim);
		int max   = Mathf.RoundToInt(m_maxAnim);

		float fillRatio = m_maxValue != 0 ? (float) m_value / (float) m_maxValue : 1.0f;
		Vector2 wideSize = m_currentMask.sizeDelta;
		wideSize.x = Mathf.Lerp(m_emptyWidth, m_fullWidth, fillRatio);
		m_currentMask.sizeDelta = wideSize;

		// The animation mask starts at the current edge (its x position), and its width is the
		// distance to the animated edge. The bar inside is shifted back by the same amount, so its
		// graphic stays put while the mask moves.
		float animFillRatio = m_maxAnim != 0 ? (float) value / m_maxAnim : 1.0f;
		Vector2 animSize = m_animationMask.sizeDelta;
		animSize.x = Mathf.Lerp(m_emptyWidth, m_fullWidth, animFillRatio) - wideSize.x;
		m_animationMask.sizeDelta = animSize;
		m_animationMask.anchoredPosition = new Vector2(wideSize.x, m_animationMask.anchoredPosition.y);
		m_animationBar.anchoredPosition  = new Vector2(-wideSize.x, m_animationBar.anchoredPosition.y);

		// Layout stops once the rounded animated values reach the targets; until then the flag
		// keeps this running each frame.
		if (m_value == value && m_maxValue == max) {
			m_dirty = false;
		}
	}
}
