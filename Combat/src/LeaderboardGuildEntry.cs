/*
 * Fills one guild row of a leaderboard with rank, formatted guild name and points; clicking the
 * row does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Ocean;
using Ocean.Data;
using Ocean.Proto;

[ExecuteInEditMode]
public class LeaderboardGuildEntry : MonoBehaviour, IPointerClickHandler, ILeaderboardEntryBase {
	
	public Text m_position;
	public Text m_name;
	public Text m_infamy;
	public MultiImage[] m_images = new MultiImage[0];

	uint m_id;

	public void Prepare(Leaderboard.Entry entry, int index) {
		m_id = entry.id;
		m_position.text = entry.rank + ".";
		m_name.text = PlayerName.Format(entry.guild_name, entry.guild_tag);
		m_infamy.text = entry.points.ToString();
		// Uses variant 2 when the entry id equals the player id; otherwise rows alternate 0 and 1
		// by index.
		index = (InstanceController.PlayerID == entry.id)? 2 : index % 2;
		for (int i = 0; i < m_images.Length; i++) {
			m_images[i].SetSprite(index, false);
		}
	}
	
	public void OnPointerClick(PointerEventData eventData) {
	}
}
