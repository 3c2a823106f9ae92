/*
 * Unity toggle button: a click passes the requested new state to Action, and the button then shows
 * whatever state Action returns. Returning the old state rejects the toggle.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
 
public class DebugButton : MonoBehaviour
{
    public Sprite                 m_active;
    public Sprite                 m_deactive;

    public Func<bool, bool>       Action;

    public Text                   m_name;

    bool                          m_state;
    public bool                   ActiveState{
        get { return m_state; }
        set {
            m_state = value;
            // Swaps the sprite of the Image component on the same GameObject.
            GetComponent<Image>().sprite = m_state ? m_active : m_deactive;
        }
    }

    public string Name {
        get { return m_name.text; }
        set { m_name.text = value; }
    }

	public void OnClick() {
		ActiveState = Action(!ActiveState);
	}
}
