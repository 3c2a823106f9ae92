/*
 * Sizes a current bar and a potential bar as fractions of a background's width and can write a
 * label. SetValues stores the three values and redraws, and Refresh also runs whenever this rect's
 * size changes, so both bars follow layout changes.
 */
using UnityEngine;

public class Attributebar : MonoBehaviour
{
    public RectTransform m_background;
    public RectTransform m_current;
    public RectTransform m_potential;
    public UnityEngine.UI.Text m_text;

    private float m_currentValue;
    private float m_potentialValue;
    private float m_maximumValue;

    public void SetValues(float current, float potential, float maximum, string format)
    {
        m_currentValue = current;
        m_potentialValue = potential;
        m_maximumValue = maximum;
        Refresh();
        
        if (m_text != null)
        {
			// Placeholders {0}, {1} and {2} receive current, potential and maximum.
			m_text.text = string.Format(format, current, potential, maximum);
        }
    }

    public void Refresh()
    {
        Rect rect = m_background.rect;

        if (m_current != null)
        {
            // Width scales by value over maximum: a 200 px background with 50 of 200 gives 50 px;
            // a maximum of 0 fills the whole width, and values are not clamped, so 300 of 200
            // gives 300 px.
            float width = (m_maximumValue != 0) ? rect.width * m_currentValue / m_maximumValue : rect.width;
            m_current.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0, width);

            // the mask can never be rendered at invalid sizes
            RectTransform child = m_current.GetChild(0) as RectTransform;
            // Needs at least one child; keeping it at full background width means its content
            // stays the same size while the parent's width changes.
            child.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0, rect.width);
        }

        if (m_potential != null)
        {
            float width = (m_maximumValue != 0) ? rect.width * m_potentialValue / m_maximumValue : rect.width;
            m_potential.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0, width);
            
            // the mask can never be rendered at invalid sizes
            RectTransform child = m_potential.GetChild(0) as RectTransform;
            child.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0, rect.width);
        }
    }

    private void OnRectTransformDimensionsChange()
    {
        Refresh();
    }
}
