/*
 * Shows one selectable talent in a crew level row. Prepare stores the crew, level, 1-based index,
 * owning entry and panel, fills images and value text by talent type, then calls RefreshState.
 * Clicked passes selection to the panel, while DoubleClicked (also used by the panel's buttons)
 * tries respec, then activation, then entering respec mode. State is read from CrewController by
 * crew ID and level, where active talent 0 means none is picked.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Ocean;
using Ocean.Data;

public class TalentIcon : MonoBehaviour
{
    public Image m_background;
    public Image m_image;
    public Image m_icon;
    public Image m_foreground;
    public Text m_value;
    public GameObject m_alreadyActive;
    public GameObject m_selected;
    public GameObject m_respeccing;
    public GameObject m_active;
    public Sprite m_foregroundClear;
    public Sprite m_foregroundDarkened;

    CrewRow m_row;
    CrewLevelRow m_levelRow;
    TalentEntry m_bar;
    uint m_index;
    TalentsPanel m_panel;

    public bool IsSelected { get; private set; }
    public TalentRow Talent { get; private set; }

    public CrewRow Row { get { return m_row; } }
    public CrewLevelRow LevelRow { get { return m_levelRow; } }

    public int Index { get { return (int)m_index; } }
    
    public void Prepare(CrewRow crewrow, CrewLevelRow crewlevelrow, TalentRow talent, TalentEntry bar, uint index, TalentsPanel panel)
    {
        m_bar = bar;
        m_index = index;
        m_row = crewrow;
        m_levelRow = crewlevelrow;
        m_panel = panel;
        Talent = talent;
        m_background.color = talent.Color.Value;
		if (talent.Type == TalentType.Type.PERK)
		{
			CrewPerksRow perk = CrewPerksRow.Get(talent.PerkID);
			
			m_foreground.sprite = m_foregroundDarkened;
			m_image.sprite = SceneAssets.GetOrDefault<Sprite>(talent.Image);
			m_image.gameObject.SetActive(true);
			m_icon.sprite = SceneAssets.GetOrDefault<Sprite>(talent.Icon);
			m_icon.gameObject.SetActive(true);

            if(perk.AttributeValue.HasValue && perk.AttributeOperation.HasValue)
            {
                // For example, a percentage value of 0.15 shows as "+15%", and a plain value of -3
                // as "-3".
                m_value.text = perk.AttributeValue.Value.ToString(perk.ShowValueAsPercentage.HasValue && perk.ShowValueAsPercentage.Value ? "+0%;-0%" : "+#;-#");
                m_value.gameObject.SetActive(true);
            }
            else
            {
                m_value.gameObject.SetActive(false);
            }

		}
		else if (talent.Type == TalentType.Type.TRAIT)
		{
			m_foreground.sprite = m_foregroundDarkened;
			m_image.sprite = SceneAssets.GetOrDefault<Sprite>(talent.Image);
			m_icon.sprite = SceneAssets.GetOrDefault<Sprite>(talent.Icon);
			m_icon.gameObject.SetActive(true);
			// A bonus of 0.1 shows as "+10%".
			m_value.text = talent.FusingGroupBonus.Value.ToString("+0%;-0%");
			m_value.gameObject.SetActive(true);
		}
		else if (talent.Type == TalentType.Type.UNIQUE)
		{
			// Unique talents use the clear foreground and show only the main image.
			m_foreground.sprite = m_foregroundClear;
			m_image.sprite = SceneAssets.GetOrDefault<Sprite>(talent.Image);
			m_icon.gameObject.SetActive(false);
			m_value.gameObject.SetActive(false);
		}
		else if (talent.Type == TalentType.Type.SC)
		{
			m_foreground.sprite = m_foregroundDarkened;
			// The item bonus takes precedence; the crew bonus is used only when no item bonus is
			// set.
			float value = talent.SCItemBonus.HasValue ? talent.SCItemBonus.Value : talent.SCCrewBonus.Value;
			m_image.sprite = SceneAssets.GetOrDefault<Sprite>(talent.Image);
			m_icon.sprite = SceneAssets.GetOrDefault<Sprite>(talent.Icon);
			m_icon.gameObject.SetActive(true);
			m_value.text = value.ToString("+0%;-0%");
			m_value.gameObject.SetActive(true);
		}

        RefreshState();
    }

    public void Clicked()
    {
        // Without a panel, a click does nothing.
        if (m_panel != null)
        {
            m_panel.SelectTalent(this);
        }
       
    }

    public void DoubleClicked()
    {
        // Acts only on rows whose level the crew has reached.
        if (m_bar != null 
            && m_bar.m_active)
        {
            // Respec is tried first, so in respec mode a double click swaps the active talent to
            // this one.
            if (CanRespec())
            {
                CrewController.RespecTalent(m_row.ID, m_levelRow.Level, m_index);
                m_bar.RefreshIconStates();
                m_panel.RefreshTalentInfo(this);
            }
            else if (CanActivate())
            {
                CrewController.ActivateTalent(m_row.ID, m_levelRow.Level, m_index);
                m_bar.RefreshIconStates();
                m_panel.RefreshTalentInfo(this);
            }
            else if (CanEnterRespecMode())
            {
                // Enters respec mode, then calls itself again so the respec branch can run for
                // this talent.
                SingletonBehaviour<CrewPanel>.Instance.RespecClicked();
                DoubleClicked();
            }
        }
    }

    public void Select(bool selected)
    {
        IsSelected = selected;
        m_selected.SetActive(IsSelected);
    }

    public void RefreshState()
    {
        int activeTalent = CrewController.GetActiveTalent(m_row.ID, m_levelRow.Level);
        int respeccingTalent = CrewController.GetRespeccingTalent(m_row.ID, m_levelRow.Level);
        m_active.SetActive(activeTalent == m_index );
        // The respec marker shows only when the pending talent is not also the active one.
        m_respeccing.SetActive(respeccingTalent == m_index && respeccingTalent != activeTalent);
        // Marks a unique talent that has been picked elsewhere and is not the active one in this
        // slot.
        m_alreadyActive.SetActive(IsAlreadySelected(m_row.ID, m_levelRow.Level, m_index) && activeTalent != m_index);
    }

    /// <summary>
    /// The result depends only on Talent: true just for UNIQUE talents whose ID is in
    /// CrewController.UniqueTalents.
    /// </summary>
    public bool IsAlreadySelected(uint id, int level, uint index)
    {
        if (Talent.Type != TalentType.Type.UNIQUE)
            return false;
        return (CrewController.UniqueTalents.Contains(Talent.TalentID));
    }

    /// <summary>
    /// Requires the level to be reached, no respec mode, nothing yet active at this level, and the
    /// talent not a unique one taken elsewhere.
    /// </summary>
    public bool CanActivate()
    {
        return m_levelRow.Level <= CrewController.GetLevel(m_row.ID)
            && !CrewController.IsRespecMode(m_row.ID)
            && CrewController.GetActiveTalent(m_row.ID, m_levelRow.Level) == 0
            && !IsAlreadySelected(m_row.ID, m_levelRow.Level, m_index);
    }

    /// <summary>
    /// Needs respec mode and another talent already active at this level.
    /// </summary>
    public bool CanRespec()
    {
        int activeTalent = CrewController.GetActiveTalent(m_row.ID, m_levelRow.Level);
        return m_levelRow.Level <= CrewController.GetLevel(m_row.ID)
            && CrewController.IsRespecMode(m_row.ID)
            && activeTalent != 0
            && activeTalent != m_index
            && !IsAlreadySelected(m_row.ID, m_levelRow.Level, m_index);
    }

    /// <summary>
    /// Like CanRespec, but outside respec mode and only when no respec or training is already under
    /// way.
    /// </summary>
    public bool CanEnterRespecMode()
    {
        return m_levelRow.Level <= CrewController.GetLevel(m_row.ID)
            && !CrewController.IsRespecMode(m_row.ID)
            && CrewController.GetActiveTalent(m_row.ID, m_levelRow.Level) != 0
            && CrewController.GetActiveTalent(m_row.ID, m_levelRow.Level) != m_index
            && !CrewController.IsRespecing()
            && !CrewController.IsTraining()
            && !IsAlreadySelected(m_row.ID, m_levelRow.Level, m_index);
    }
}
