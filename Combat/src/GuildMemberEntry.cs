using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Ocean.Data;
using Ocean.Proto;

/// <summary>
/// One row of a guild's member list: name, infamy and the rank, invitation or join-request mark; a click
/// opens the player's profile.
/// </summary>
public class GuildMemberEntry : MonoBehaviour, IPointerClickHandler
{
    public Text m_name;
    public Text m_infamy;
    public GameObject m_leader;
    public GameObject m_officer;
    public GameObject m_invited;
    public GameObject m_requested;
    public MultiImage[] m_images = new MultiImage[0];

    uint m_id;

    public void Prepare(int index, MemberInfo member)
    {
        m_id = member.id;
        m_name.text = member.name;
        m_infamy.text = member.infamy.ToString();
        m_leader.SetActive((member.flags & Group.MemberFlags.FLAG_LEADER) != 0);
        m_officer.SetActive((member.flags & Group.MemberFlags.FLAG_OFFICER) != 0);
        m_invited.SetActive((member.flags & Group.MemberFlags.Invite) != 0);
        m_requested.SetActive((member.flags & Group.MemberFlags.Request) != 0);

        // Rows alternate between sprites 0 and 1; the player's own row uses 2.
        index = (InstanceController.PlayerID == member.id) ? 2 : index % 2;
        for (int i = 0; i < m_images.Length; i++)
        {
            m_images[i].SetSprite(index, false);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        PlayerInfoDialog.Create(m_id).Show();
    }
}
