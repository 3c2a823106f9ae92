/*
 * Fills one player row of a leaderboard from a Leaderboard.Entry and opens that player's info
 * dialog when the row is clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Ocean;
using Ocean.Data;
using Ocean.Proto;

[ExecuteInEditMode]
public class LeaderboardEntry : MonoBehaviour, IPointerClickHandler, ILeaderboardEntryBase {
	
	public Text m_position;
	public Text m_name;
	public Text m_guildName;
	public Text m_infamy;
	public Text m_level;
	public Image m_flag;
	public MultiImage[] m_images = new MultiImage[0];

	uint m_id;

	public void Prepare(Leaderboard.Entry entry, int index) {
		m_id = entry.id;
		m_position.text = entry.rank + ".";
		m_level.text = entry.captain_level.ToString();
		m_name.text = entry.name;
		// The guild is shown only when the entry has a guild id set; otherwise the text is blank.
		m_guildName.text = entry.guild_idSpecified? PlayerName.Format(entry.guild_name, entry.guild_tag) : string.Empty;
		m_infamy.text = entry.points.ToString();
		m_flag.sprite = Flags.Load(entry.country);
		// Picks the sprite variant: 2 highlights the local player's row, and other rows alternate
		// 0 and 1 by index, so index 5 gives 1.
		index = (InstanceController.PlayerID == entry.id)? 2 : index % 2;
		for (int i = 0; i < m_images.Length; i++) {
			m_images[i].SetSprite(index, false);
		}
	}
	
	public void OnPointerClick(PointerEventData eventData) {
		PlayerInfoDialog.Create(m_id).Show();
	}
	
}
