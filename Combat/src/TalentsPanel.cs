/*
 * Lists a crew member's talents as one TalentEntry per level row whose IDText matches the crew. It
 * tracks the selected TalentIcon to fill the description and show the activate and respec buttons.
 * The vertical scroll position is remembered per crew ID. Prepare rebuilds the rows and Refresh
 * updates them; both apply the scroll at once and again one frame later when active.
 * ActivateSelected and RespecSelected both forward to the selected icon's DoubleClicked, which
 * chooses the action itself.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Ocean;
using Ocean.Data;
using System.Collections;
using System.Collections.Generic;

public class TalentsPanel : MonoBehaviour
{
    public GameObject m_talentLevelBarPrefab;
    public Transform m_root;
    public GameObject m_activateButton;
    public GameObject m_respecButton;
    public TextLocalizer m_description;

    CrewRow m_row;
    TalentIcon m_currentSelection;
    TalentEntry[] m_entries;

    /// <summary>
    /// Scroll positions keyed by crew ID, kept across Prepare calls for different crew members;
    /// written by OnValueChanged and by the first SetScroll for a crew.
    /// </summary>
    Dictionary<uint, float> m_offsets = new Dictionary<uint, float>();

    public void Prepare(CrewRow row)
    {
        m_row = row;
        m_root.DestroyChildren();

        CrewLevelRow[] levelRows = StaticData.CrewLevels.Data.Where(r => r.IDText == m_row.IDText).ToArray();

        m_entries = new TalentEntry[levelRows.Length];

        for (int i = 0; i < levelRows.Length; ++i)
        {
            GameObject bar = Instantiate(m_talentLevelBarPrefab);
            m_entries[i] = bar.GetComponent<TalentEntry>();

            bar.transform.SetParent(m_root, false);
            m_entries[i].Prepare(this, m_row, levelRows[i]);
        }
        SetScroll();

        // Coroutines cannot start on an inactive object; the extra pass a frame later applies the
        // scroll after the new rows have been laid out.
        if(isActiveAndEnabled)
        {
            StartCoroutine(CoSetScroll());
        }
    }

    public void OnValueChanged(Vector2 value)
    {
        // Relies on Prepare having set m_row.
        m_offsets[m_row.ID] = value.y;
    }

    public void Refresh()
    {
        for (int i = 0; i < m_entries.Length; ++i)
        {
            m_entries[i].RefreshIconStates();
        }

        SetScroll();

        if (isActiveAndEnabled)
        {
            StartCoroutine(CoSetScroll());
        }
    }

    IEnumerator CoSetScroll()
    {
        yield return null;
        SetScroll();
    }

    void SetScroll()
    {
        if (m_offsets.ContainsKey(m_row.ID))
        {
            m_root.GetComponentInParent<ScrollRect>().verticalNormalizedPosition = m_offsets[m_row.ID];
        }
        else
        {
            // Default when no position is stored: entriesPerPage = 868/230/4 ≈ 0.943, and pos is
            // the lower of the last level with a picked talent and the crew level. InverseLerp
            // maps pos onto [0,1] and clamps it, from bottom (count-1.943) to top (2.943). With 10
            // levels, pos 3 gives about 0.99 (near the top) and pos 8 about 0.01 (near the
            // bottom). The result is stored, so later calls reuse it.
            float contentHeight = 868.0f;
            float entryHeight = 230.0f;
            float entriesPerPage = contentHeight / entryHeight / 4.0f;
            // Do not scroll further down than we are allowed to
            int pos = Mathf.Min(CrewController.GetLastLevelWithPickedTalent(m_row.ID), CrewController.GetLevel(m_row.ID));
            float offset = Mathf.InverseLerp(StaticData.CrewLevels.Data.Where(r => r.IDText == m_row.IDText).Count() - entriesPerPage - 1, 2 + entriesPerPage, pos);
            m_root.GetComponentInParent<ScrollRect>().verticalNormalizedPosition = offset;
            m_offsets[m_row.ID] = offset;
        }
    }

    public void SelectTalent(TalentIcon icon)
    {
        // Clicking the selected icon again keeps it selected; a null icon clears the selection.
        // The info is refreshed in every case.
        if(m_currentSelection != null
            && m_currentSelection != icon)
        {
            m_currentSelection.Select(false);
        }
        if(m_currentSelection != icon)
        {
            m_currentSelection = icon;
            if(m_currentSelection != null)
            {
                m_currentSelection.Select(true);
            }
        }
        

        RefreshTalentInfo(m_currentSelection);
    }

    public void RefreshTalentInfo(TalentIcon icon)
    {
        if(icon == null)
        {
            // With nothing selected, the description is emptied and both buttons are hidden.
            m_description.TextID = string.Empty;
            m_activateButton.SetActive(false);
            m_respecButton.SetActive(false);
        }
        else
        {
            TalentRow talent = icon.Talent;

            string description = (talent.IconDescription != null) ? Singleton<Localization>.Instance.Get(talent.IconDescription) : string.Empty;

            float value = 0;
            string skillGroupName = string.Empty;

            // Only perks supply a value and a skill group name; other types pass 0 and an empty
            // name.
            if (talent.Type == TalentType.Type.PERK)
            {
                CrewPerksRow perk = CrewPerksRow.Get(talent.PerkID);
                value = perk.AttributeValue.GetValueOrDefault();
                skillGroupName = Singleton<Localization>.Instance.Get(perk.SkillGroupName);
            }

            // The arguments are positional, matching the placeholders in the talent's description
            // text.
            m_description.SetTextAndArguments(talent.TalentDescription, value, skillGroupName, description, talent.FusingGroupBonus, talent.SCCrewBonus, talent.SCItemBonus);
            m_activateButton.SetActive(icon.CanActivate());
            m_respecButton.SetActive(icon.CanEnterRespecMode());
        }
    }

    public void RefreshIconStates()
    {
        // Children without a TalentEntry are skipped.
        for (int i = 0; i < m_root.childCount; ++i)
        {
            TalentEntry talentBar = m_root.GetChild(i).GetComponent<TalentEntry>();
            if (talentBar != null)
            {
                talentBar.RefreshIconStates();
            }
        }
    }

    public void ActivateSelected()
    {
        // Both buttons take the same path; DoubleClicked decides between respec, activation and
        // entering respec mode.
        m_currentSelection.DoubleClicked();
    }

    public void RespecSelected()
    {
        m_currentSelection.DoubleClicked();
    }
}
