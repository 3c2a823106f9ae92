/*
 * Shows one crew level in the talents panel. Prepare creates one TalentIcon per talent id in the
 * level row and styles the row as active once the crew has reached that level. RefreshIconStates
 * updates each icon's markers and reapplies the same styling after a talent change, also
 * refreshing the crew member panel while in respec mode.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Ocean;
using Ocean.Data;

[ExecuteInEditMode]
public class TalentEntry : MonoBehaviour
{
    public GameObject m_talentIconPrefab;
    public MultiImage m_background;
    public GameObject m_currentLevel;
    public Transform m_root;
    public Text m_level;
    public CanvasGroup m_fadeOut;
    public bool m_active = false;

    CrewRow m_row;
    CrewLevelRow m_levelRow;
    TalentsPanel Panel { get; set; }
    List<TalentIcon> m_icons = new List<TalentIcon>();

    public void Prepare(TalentsPanel panel, CrewRow crewrow, CrewLevelRow crewlevelrow)
    {
        m_row = crewrow;
        m_levelRow = crewlevelrow;
        m_icons.Clear();
        int crewLevel = CrewController.GetLevel(crewrow.ID);

        for (int i = 0; i < m_levelRow.Talents.Length ; ++i)
        {
            // Set inside the loop, so a level with no talents leaves the text unchanged.
            m_level.text = m_levelRow.Level.ToString();
            GameObject icon = Instantiate(m_talentIconPrefab);
            TalentIcon entry = icon.GetComponent<TalentIcon>();

            m_icons.Add(entry);
            
            entry.transform.SetParent(m_root, false);
            // Indices start at 1 because 0 stands for "no active talent" in the checks TalentIcon
            // makes.
            entry.Prepare(crewrow, m_levelRow, TalentRow.Get(m_levelRow.Talents[i]), this, (uint)i + 1, panel);

            icon.SetActive(true);
        }

        // Active rows are levels the crew has reached; only the exact current level shows the
        // marker; inactive rows get half-transparent text and a 0.7 group alpha.
        m_active = (m_levelRow.Level <= crewLevel);
        m_currentLevel.SetActive(m_levelRow.Level == crewLevel);
        m_level.color = m_active ? Color.white : new Color(1.0f, 1.0f, 1.0f, 0.5f);
        // The background variant is the talent count minus one, so a level with three talents uses
        // sprite 2.
        m_background.SetSprite(m_levelRow.Talents.Length - 1, true);
        m_fadeOut.alpha = m_active? 1.0f : 0.7f;

    }

    public void RefreshIconStates()
    {
        for (int i = 0; i < m_icons.Count; ++i)
        {
            m_icons[i].RefreshState();
        }
        if (CrewController.IsRespecMode(m_row.ID))
        {
            SingletonBehaviour<CrewUI>.Instance.m_crewMemberPanel.Refresh();
        }

        int crewLevel = CrewController.GetLevel(m_row.ID);
        m_active = (m_levelRow.Level <= crewLevel);
        m_currentLevel.SetActive(m_levelRow.Level == crewLevel);
        m_level.color = m_active ? Color.white : new Color(1.0f, 1.0f, 1.0f, 0.5f);
        m_background.SetSprite(m_levelRow.Talents.Length - 1, true);
        m_fadeOut.alpha = m_active ? 1.0f : 0.7f;
    }
}
