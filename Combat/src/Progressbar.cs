/*
 * Draws a horizontal fill by resizing a mask from the left edge to a smoothed fraction of the
 * bar's width. Value is the target fraction and Status is the label text.
 */
using UnityEngine;
using UnityEngine.UI;

public class Progressbar : MonoBehaviour
{
    public RectTransform m_mask;
    public Text m_text;

    public float Value { get; set; }
    public string Status { get { return m_text.text; } set { m_text.text = value; } }

    void Start()
    {
        // Runs one step at start, so the fill is laid out before the first frame.
        Update();
    }

	float m_valueAnim = 0.0f;
	float m_valueAnimVel = 0.0f;

    void Update()
    {
        // Eases toward Value with a smoothing time of 0.25 s; Value isn't clamped, and 0 to 1
        // spans empty to full.
        m_valueAnim = Mathf.SmoothDamp(m_valueAnim, Value, ref m_valueAnimVel, 0.25f);

        Rect rt = (transform as RectTransform).rect;
        // For example, width 200 and a settled value of 0.5 give a mask 100 wide. The child stays
        // full width, so the mask crops it rather than squashing it.
        m_mask.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0.0f, rt.width * m_valueAnim);
        ((m_mask.GetChild(0).transform) as RectTransform).SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0.0f, rt.width);
    }
}
