using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Icon of one achievement with the number of tiers reached, as in a player's profile.
/// </summary>
public class AchievementIcon : MonoBehaviour
{
    public Image m_icon;
    public Text m_count;

    public void Prepare(uint id, uint count)
    {
        AchievementRow row = StaticData.Achievements.Data.FirstOrDefault(r => r.ID == id);
        if (row != null)
            m_icon.sprite = SceneAssets.Get<Sprite>(row.Icon);
        m_count.text = count.ToString();
    }
}
