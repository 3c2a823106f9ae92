/*
 * Shows one row of the guild search results: name with tag, member count over capacity, and
 * rating. It picks a background variant for every MultiImage, and a click opens that guild's
 * ViewGuildDialog.
 */
using UnityEngine;
using Ocean.Proto;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[ExecuteInEditMode]
public class GuildEntry : MonoBehaviour, IPointerClickHandler
{
    public Text m_name;
    public Text m_members;
    public Text m_infamy;
    GuildSearchResults.Guild m_guild = null;
    public MultiImage[] m_images = new MultiImage[0];

    public void Prepare( GuildSearchResults.Guild guild, int index )
    {
        m_guild = guild;
        m_infamy.text = guild.rating.ToString();
        m_name.text = PlayerName.Format( guild.properties.name, guild.properties.tag );
        m_members.text = guild.member_count + "/" + guild.capacity;

        // Variant 2 marks the player's own guild; other rows alternate between 0 and 1 by index,
        // so index 5 gives 1.
        index = SingletonPersistentBehaviour<GroupController>.Instance.Guild != null &&
            SingletonPersistentBehaviour<GroupController>.Instance.Guild.Group == guild.address ? 2 : index % 2;

        for ( int i = 0; i < m_images.Length; ++i )
        {
            m_images[i].SetSprite( index, false );
        }
    }

    public void OnPointerClick( PointerEventData eventData )
    {
        // m_guild is null until Prepare has run.
        ViewGuildDialog.Create( m_guild ).Show();
    }
}
