/*
 * Shows a number badge that hides itself whenever the count is zero or negative; Awake sets 0, so
 * the badge starts hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountBubble : MonoBehaviour
{
    public Text m_count;
    int m_value;

    void Awake()
    {
        Count = 0;
    }

    public int Count
    {
        get
        {
            return m_value;
        }
        set
        {
            m_value = value;
            m_count.text = value.ToString();
            gameObject.SetActive(value > 0);
        }
    }
}
