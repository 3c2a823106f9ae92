/*
 * An animated bar and counter for one resource type. Each change to that resource restarts a
 * coroutine that calls Refresh every frame until the shown whole number equals the real amount.
 * The bar width is the fraction of the cap, or an arctangent curve when there is no cap.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Resourcebar : MonoBehaviour
{
	public Ocean.Data.ResourceType.Type m_resourceType;

	public RectTransform m_background;

	public RectTransform m_current;

	public Text m_text;

	private float m_currentFloat;

	private float m_currentVelocity;

	private void OnEnable()
	{
		OceanResources.OnChanged += OnChanged;
		OnChanged(m_resourceType);
	}

	private void OnDisable()
	{
		OceanResources.OnChanged -= OnChanged;
	}

	private void OnChanged(Ocean.Data.ResourceType.Type type)
	{
		if (type == m_resourceType)
		{
			StopAllCoroutines();
			StartCoroutine(CoUpdate());
		}
	}

	private IEnumerator CoUpdate()
	{
		while (Refresh())
		{
			yield return null;
		}
	}

	private bool Refresh()
	{
		int targetAmount = OceanResources.Get(m_resourceType);
		// SmoothDamp eases toward the target over about 0.3 s. The +1 followed by Min means rises
		// advance at least one unit per frame without overshooting, while falls snap straight to
		// the target.
		m_currentFloat = Mathf.SmoothDamp(m_currentFloat, targetAmount, ref m_currentVelocity, 0.3f);
		m_currentFloat = Mathf.Min(m_currentFloat + 1f, targetAmount);
		int shownAmount = Mathf.RoundToInt(m_currentFloat);
		var cap = OceanResources.Cap(m_resourceType);
		var rect = m_background.rect;
		// Without a cap, the width fraction is (atan(v/42000)·2/π)^(1/3). For example, v = 42000
		// gives atan(1) = π/4, then 0.5, and 0.5^(1/3) ≈ 0.79.
		var t = cap.HasValue ? (m_currentFloat / cap.Value) : UncappedCurve(m_currentFloat);
		m_current.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0f, rect.width * t);
		var firstChild = m_current.GetChild(0) as RectTransform;
		// The first child is always sized to the full background width, whatever the bar's current
		// fill width.
		firstChild.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0f, rect.width);
		m_text.text = PriceLabel.FormatCurrency(shownAmount);
		// The text turns red once the shown amount reaches the cap.
		m_text.color = (cap.HasValue && shownAmount >= cap.Value) ? Color.red : Color.white;
		if (cap != null)
		{
			GetComponent<ToolTip>().SetArguments(cap);
		}
		// Returning true keeps the coroutine running for another frame.
		return targetAmount != shownAmount;
	}

	private float UncappedCurve(float value)
	{
		int scale = 14000;
		float exponent = 3f;
		return Mathf.Pow(Mathf.Atan(value / (scale * exponent)) / Mathf.PI * 2f, 1f / exponent);
	}
}
