using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Picture and name of one ship type, as in a player's favourite ships.
/// </summary>
public class ShipIcon : MonoBehaviour
{
    public Image m_image;
    public TextLocalizer m_name;

    public void Prepare(uint shipTypeId)
    {
        ShipRow row = BaseItemRow.GetRow<ShipRow>(shipTypeId);
        m_image.sprite = SceneAssets.Get<Sprite>("ship-icons-large/" + row.IDText);
        m_name.TextID = row.Name;
    }
}
