/*
 * Shows one hub chat line: the background alternates by index, and the sender and message go into
 * child Text objects named Sender and Message.
 */
using UnityEngine;
using UnityEngine.UI;

public class HubChatMessage : MonoBehaviour
{
    public Color m_backgroundOdd;
    public Color m_backgroundEven;
    string m_sender;

    public void SetIndex( int index )
    {
        GetComponent<Image>().color = ( index % 2 == 0 ) ? m_backgroundEven : m_backgroundOdd;
    }

    public void SetSender( string sender )
    {
        m_sender = sender;
        // FindChild returns null when no child has this name, so a prefab without it throws here.
        transform.FindChild("Sender").GetComponent<Text>().text = sender;
    }

    public void SetMessage( string msg )
    {
        transform.FindChild("Message").GetComponent<Text>().text = msg;
    }

    public void OpenPlayerInfoDialog()
    {
    }
}
