/*
 * Lists the player's skills as icons and tracks one selected skill. The first skill added is
 * selected without firing. Clicking a manual-aiming skill fires it, while clicking any other skill
 * makes it the selection, switches the boat's weapon and sends the weapon index over the realtime
 * connection.
 */
using Ocean.Proto;
using UnityEngine;

public class CombatSkills : SingletonBehaviour<CombatSkills> {

    private Skill m_selectedSkill;
    private SkillIcon m_selectedSkillIcon;

    public void ClearSkills()
    {
        transform.DestroyChildren();
        // Resetting the selection lets the next AddSkill auto-select its skill.
        m_selectedSkill = null;
        m_selectedSkillIcon = null;
    }

    public void AddSkill(Skill skill)
    {
        SkillIcon icon = SkillIcon.Create(skill);
        icon.transform.SetParent(transform, false);
        icon.SetClickAction(() =>
        {
            SelectSkill(skill, icon);
        });

        if (m_selectedSkill == null)
            SelectSkill(skill, icon, false);
    }

    private void SelectSkill(Skill skill, SkillIcon icon, bool activate = true)
    {
        if (activate && skill != null && skill.Static.Aiming == Ocean.Data.SkillAiming.Type.MANUAL)
        {
            SingletonBehaviour<AimingSelector>.Instance.SelectedAiming.Fire(skill);
        }
        else if(m_selectedSkill != skill)
        {
            if (m_selectedSkillIcon != null)
            {
                m_selectedSkillIcon.SetSelected(false);
            }
            m_selectedSkill = skill;
            m_selectedSkillIcon = icon;
            SingletonBehaviour<AimingSelector>.Instance.SelectedAiming.SetSelectedSkill(skill);
            SingletonBehaviour<InstanceController>.Instance.CurrentPlayerBoat.ChangeWeapon(skill.Dynamic.item_type_id);

            RealtimeConnection.Send<SelectedWeapon>(new SelectedWeapon { index = skill.Dynamic.index });
        }
        // Runs after either branch, so whichever icon is stored as selected is marked, even when
        // the clicked skill was only fired or was already selected.
        m_selectedSkillIcon.SetSelected(true);
    }
}
