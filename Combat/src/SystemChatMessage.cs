/*
 * Shows one system chat row: alternating background by index, with a localization key and
 * arguments passed to the TextLocalizer on the "Message" child.
 */
using UnityEngine;
using UnityEngine.UI;

public class SystemChatMessage : MonoBehaviour
{
    public Color m_backgroundOdd;
    public Color m_backgroundEven;
    
    string m_sender = null;


    public void SetIndex(int index)
    {
        // Index 0 gets the even colour, index 1 the odd.
        GetComponent<Image>().color = (index % 2 == 0) ? m_backgroundEven : m_backgroundOdd;
    }

    public void SetMessage(string msg, params object[] p)
    {
        transform.FindChild("Message").GetComponent<TextLocalizer>().SetTextAndArguments(msg, p);
    }
}
