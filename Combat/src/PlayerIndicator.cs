/*
 * Holds the parts of one boat's on-screen indicator, meaning the name plate, the off-screen HUD
 * arrow, the health bar and the target marker. It finds its Canvas once on first access and then
 * reuses it. The health and target setters do nothing when those parts are not assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerIndicator : MonoBehaviour
{
    public GameObject m_playerGroup;
    public GameObject m_hudGroup;
    public Text m_name;
    public Healthbar m_healthbar;
    public GameObject m_targeted;

    private Canvas m_canvas;

    public Boat Boat {
        get; set;
    }

    public Canvas Canvas {
        get {
            if (m_canvas != null) {
                return m_canvas;
            }

            m_canvas = GetComponentInParent<Canvas>();
            return m_canvas;
        }
    }

    public void SetName(string name) {
        m_name.text = name;
        // The GameObject is renamed as well, which makes each indicator easy to tell apart in the
        // scene hierarchy.
        this.name = "Indicator (" + name + ")";
    }

    public void SetHealth(int current, int maximum) {
        if (m_healthbar != null) {
            m_healthbar.SetValue(current);
            m_healthbar.SetMaxValue(maximum);
        }
    }

    public void SetTargeted(bool isTarget) {
        if (m_targeted != null) {
            m_targeted.SetActive(isTarget);
        }
    }
}
