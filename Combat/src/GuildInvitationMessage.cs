/*
 * Shows one guild invitation in a list. Accept or Reject sends the matching group message for the
 * stored group address, swaps the text for a localized result, and hides the buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using Ocean.Proto;
using Ocean.Data;

public class GuildInvitationMessage : MonoBehaviour
{
    public Color m_backgroundOdd;
    public Color m_backgroundEven;
    public GameObject m_name;
    public GameObject m_buttonRoot;

    /// <summary>
    /// Must be set through SetGroup before Accept or Reject, which read its Repr.
    /// </summary>
    GroupAddress m_group;

    public void SetIndex( int index )
    {
        // Even indices get the even colour, so neighbouring rows alternate.
        GetComponent<Image>().color = ( index % 2 == 0 ) ? m_backgroundEven : m_backgroundOdd;
    }

    public void SetGuild( string guild )
    {
        m_name.GetComponent<TextLocalizer>().SetArguments( guild );
    }

    public void SetGroup( GroupAddress group )
    {
        m_group = group;
    }

    public void Accept()
    {
        RealtimeConnection.Send( new JoinGroup { Group = m_group.Repr } );
        m_name.GetComponent<TextLocalizer>().SetTextAndArguments( "GUILD_INVITATION_ACCEPTED" );
        // The buttons are hidden so the invitation cannot be answered twice.
        m_buttonRoot.SetActive( false );
    }

    public void Reject()
    {
        RealtimeConnection.Send( new RefuseInviteOrRetractJoinRequest { Group = m_group.Repr } );
        m_name.GetComponent<TextLocalizer>().SetTextAndArguments( "GUILD_INVITATION_REJECTED" );
        m_buttonRoot.SetActive( false );
    }
}
