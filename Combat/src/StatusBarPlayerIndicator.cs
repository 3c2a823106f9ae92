/*
 * Shows one player's ship icon and name in a status bar; Init remembers the name's starting color
 * so SetDead can blacken both and later restore it.
 */
using Ocean.SceneAsset;
using UnityEngine;
using UnityEngine.UI;

public class StatusBarPlayerIndicator : MonoBehaviour
{
    public Image m_image;
    public GameObject m_dead;
    public Text m_name;
    Color m_color;

    public void Init(ShipRow ship, string name)
    {
        m_image.sprite = SceneAssets.GetOrDefault<Sprite>("ship-icons/" + ship.IDText);
        m_name.text= PlayerName.LimitLength(name, 13);
        
        m_color = m_name.color;

        SetDead(false);
    }

    public void SetDead(bool dead)
    {
        m_image.color = dead ? Color.black : Color.white;
        m_dead.gameObject.SetActive(dead);
        m_name.color = dead ? Color.black : m_color;
    }
}
