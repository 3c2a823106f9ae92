/*
 * Shows the captain's name, level and infamy, and an XP bar whose fill glides toward the current
 * value. OnChange runs on enable and on each captain or crew level event. It reads the new targets
 * and restarts CoUpdate, which calls Refresh every frame until the rounded animated value reaches
 * the target XP.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CaptainAndInfamyUI : MonoBehaviour
{
    public Text m_captainName;
    public Text m_captainLevel;
    public Text m_infamy;
    public RectTransform m_background;
    public RectTransform m_current;
    public Text m_xpText;
    public ToolTip m_captainLevelTooltip;

    /// <summary>
    /// The animated XP value and its SmoothDamp velocity persist between restarts, so a change
    /// continues from the current fill.
    /// </summary>
    private float m_currentFloat = 0;
    private float m_currentVelocity = 0;
    private uint m_xp;
    private uint m_xpMax;
    private bool m_isMaxLevel;
    private uint m_previousCaptainLevel;

    void OnEnable()
    {
        CrewController.OnCaptainLevelChanged += OnChange;
        CrewController.OnCrewLevelChanged += OnChange;
        OnChange();
    }

    void OnDisable()
    {
        CrewController.OnCaptainLevelChanged -= OnChange;
        CrewController.OnCrewLevelChanged -= OnChange;
    }

    void OnChange()
    {
        // Nothing is shown until the captain has a level.
        if (Captain.Level == 0)
        {
            return;
        }

        // On a level up the bar restarts from empty instead of sliding down from the old level's
        // value.
        if (Captain.Level > m_previousCaptainLevel)
        {
            m_currentFloat = 0;
            m_currentVelocity = 0;
        }

        m_captainName.text = PlayerName.Name;
        m_previousCaptainLevel = Captain.Level;
        m_captainLevel.text = Captain.Level.ToString();
        m_infamy.text = Captain.Infamy.ToString();

        m_xp = CrewController.CaptainXP(Captain.Level);
        m_isMaxLevel = CrewController.IsCaptainMaxLevel(Captain.Level);
        // At max level the divisor in Refresh is set to 1, and the tooltip shows 0 XP remaining.
        m_xpMax = m_isMaxLevel ? 1 : CrewController.CaptainXPMax(Captain.Level);

        // Stopping first keeps only one animation loop running.
        StopAllCoroutines();
        StartCoroutine(CoUpdate());
    }

    IEnumerator CoUpdate()
    {
        while (Refresh())
        {
            yield return null;
        }
    }

    bool Refresh()
    {
        m_currentFloat = Mathf.SmoothDamp(m_currentFloat, m_xp, ref m_currentVelocity, 0.3f);
        int xp = Mathf.RoundToInt(m_currentFloat);
        Rect backgroundRect = m_background.rect;
        float currentpercentage = m_currentFloat / m_xpMax;
        // The fill's width is the background width times the fraction: 250 of 1000 XP on a bar 400
        // wide gives 100. Its first child is then held at the full bar width, so the child does
        // not stretch with the fill.
        m_current.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0, backgroundRect.width * currentpercentage);
        ((RectTransform)m_current.GetChild(0)).SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0, backgroundRect.width);

        m_xpText.text = string.Format(Singleton<Localization>.Instance.Get("CAPTAIN_XP"), xp.ToStringWithThousandSeparators());
        m_captainLevelTooltip.SetArguments(Captain.Level, m_isMaxLevel ? 0 : m_xpMax - m_xp);

        // The loop ends once the animated value rounds to the target.
        return m_xp != xp;
    }
}
