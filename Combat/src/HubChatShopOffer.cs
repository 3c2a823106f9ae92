/*
 * Shows a shop offer in the hub chat. Sender and message go into Text children under the Text
 * child, and SetTentative switches between the pending and the normal background sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class HubChatShopOffer : MonoBehaviour
{
    public Sprite m_backgroundPending;
    public Sprite m_background;

    public ShopItemIcon Item { get; set; }

    public void SetSender( string sender )
    {
        // The slash makes FindChild follow the path through the Text child to its Sender child.
        transform.FindChild( "Text/Sender" ).GetComponent<Text>().text = sender;
    }

    public void SetMessage( string msg )
    {
        transform.FindChild( "Text/Message" ).GetComponent<Text>().text = msg;
    }

    public void SetTentative( bool pending )
    {
        GetComponent<Image>().sprite = pending ? m_backgroundPending : m_background;
    }
}
