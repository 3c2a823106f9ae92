/*
 * Builds the crew list and ties the detail panel, the talent panel and the buttons together. Awake
 * creates one button per crew row in data order and selects the first, so at least one row is
 * needed. Select prepares both panels for a row with no talent chosen. Refresh runs on enable and
 * on crew or captain level events, and redraws the panels and every button.
 */
using UnityEngine;

public class CrewUI : SingletonBehaviour<CrewUI>
{
    public GameObject m_crewButtonPrefab;
    public Transform m_layoutGroup;
    public CrewPanel m_crewMemberPanel;
    public TalentsPanel m_talentPanel;

    CrewButton[] m_buttons;

    public override void Awake()
    {
        base.Awake();

        m_buttons = new CrewButton[StaticData.Crew.Data.Count];

        for(int i = 0; i < StaticData.Crew.Data.Count; i++)
        {
            GameObject go = Instantiate<GameObject>(m_crewButtonPrefab);
            m_buttons[i] = go.GetComponent<CrewButton>();
            m_buttons[i].transform.SetParent(m_layoutGroup, false);
            m_buttons[i].Prepare(StaticData.Crew.Data[i]);
            go.SetActive(true);
        }

        Select(StaticData.Crew.Data[0]);
        m_buttons[0].SetSelected(true);
    }

    void OnEnable()
    {
        CrewController.OnChanged += Refresh;
        CrewController.OnCaptainLevelChanged += Refresh;
        Refresh();
    }

    void OnDisable()
    {
        CrewController.OnChanged -= Refresh;
        CrewController.OnCaptainLevelChanged -= Refresh;
    }

    public void Select(CrewRow row)
    {
        m_crewMemberPanel.Prepare(row);
        m_talentPanel.Prepare(row);
        m_talentPanel.SelectTalent(null);
    }

    public void Refresh()
    {
        m_crewMemberPanel.Refresh();
        m_talentPanel.Refresh();
        for(int i = 0; i < m_buttons.Length; i++)
        {
            m_buttons[i].Refresh();
        }
    }
}
