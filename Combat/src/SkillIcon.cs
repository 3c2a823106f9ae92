/*
 * Builds a UI icon for a combat skill from a prefab, skinned from the skill's item row. Each frame
 * it mirrors the skill's total cooldown into the fill of m_cooldown and posts the reload sound
 * once the cooldown reaches zero after a change. Selection toggles the highlight objects and
 * raises the static OnSelect event.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Ocean;
using Ocean.Data;

public class SkillIcon : MonoBehaviour
{
    public Image m_background;
    public Image m_item;
    public Image m_border;
    public Image m_cooldown;
    public GameObject m_highlight;
    public GameObject m_notSelected;
    
    Skill m_skill;
    
    /// <summary>
    /// Set whenever the fill changes and cleared after the reload event is posted, so the sound
    /// plays once per cooldown run.
    /// </summary>
    bool m_reloading = false;

    public static event SelectAction OnSelect;
    public delegate void SelectAction();
    
    public static SkillIcon Create(Skill skill)
    {
        GameObject prefab = Resources.Load<GameObject>("prefabs/SkillIcon");
        GameObject instance = GameObject.Instantiate(prefab);
        SkillIcon skillIcon = instance.GetComponent<SkillIcon>();

        ItemRow row = BaseItemRow.GetRow<ItemRow>(skill.Dynamic.item_type_id);

        skillIcon.m_background.sprite = ItemIcon.LoadBackground(row);
        skillIcon.m_item.sprite = ItemIcon.LoadIcon(row);
        skillIcon.m_border.sprite = ItemIcon.LoadBorder(row);

        skillIcon.m_skill = skill;

        return skillIcon;
    }

    public void SetClickAction(UnityAction onClick)
    {
        // A null action disables the button; listeners are cleared first, so repeated calls never
        // stack handlers.
        GetComponent<Button>().enabled = (onClick != null);
        GetComponent<Button>().onClick.RemoveAllListeners();
        if (onClick != null)
        {
            GetComponent<Button>().onClick.AddListener(onClick);
        }
    }

    public void SetSelected(bool selected)
    {
        m_highlight.SetActive(selected);
        m_notSelected.SetActive(!selected);

        // Raised for both selecting and deselecting, with no argument saying which icon changed.
        if (OnSelect != null)
        {
            OnSelect();
        }
    }

    void Update()
    {
        // Any change counts, including a jump straight to zero; in that case both branches run in
        // the same frame and the sound still plays.
        if(m_cooldown.fillAmount != m_skill.TotalCooldown())
        {
            m_cooldown.fillAmount = m_skill.TotalCooldown();
            m_reloading = true;
        }

        if(m_reloading && m_skill.TotalCooldown() <= 0.0f)
        {
            Fabric.EventManager.Instance.PostEvent(SingletonPersistentBehaviour<AudioSettings>.Instance.WeaponReloadEvent);
            m_reloading = false;
        }
    }
}
