/*
 * Fills one row of an arena result screen from a player's result and the matching ArenaInfo entry:
 * identity, ship icon, flag, damage, kills, infamy change, tokens, a killed marker, and a
 * highlight when the row is the local player.
 */
using UnityEngine;
using UnityEngine.UI;

using Ocean.Proto;

public class ResultPlayerStats : MonoBehaviour {
	public Text m_name;
	public Text m_guild;
	public Text m_captainLevel;
	public Image m_shipIcon;
	public Image m_flag;
	public GameObject m_killed;
	public GameObject m_playerHighlight;

	public Text m_damage;
	public Text m_kills;
	public Text m_infamy;
	public Text m_stars;

	public void Init(ArenaResult.Player result, bool isPlayerTeam) {
		// The player is looked up by the result's user_id, and the ship row comes from that
		// player's ship.
		ArenaInfo.Player player = InstanceController.GetPlayer(InstanceController.ArenaInfo, result.user_id);
		ShipRow shipRow = BaseItemRow.GetRow<ShipRow>(player.ship);

		m_name.text = PlayerName.LimitLength(player.name, 15);
		m_name.color = isPlayerTeam ? Color.green : Color.red;
		m_guild.text = !string.IsNullOrEmpty(player.guild) ? PlayerName.LimitLength(player.guild, 15) : string.Empty;
		m_captainLevel.text = player.captain_level.ToString();
		m_shipIcon.sprite = SceneAssets.Get<Sprite>("ship-icons-large/" + shipRow.IDText);
		m_flag.sprite = Flags.Load(player.country);

		m_damage.text = result.damage_done.ToString();
		m_kills.text = result.kills.ToString();
		// The format "+#;-#;0" prints gains with a plus sign, losses with a minus sign, and no
		// change as 0; old 1200 and new 1185 show "-15".
		m_infamy.text = (result.new_infamy - (int)result.old_infamy).ToString("+#;-#;0");
		m_infamy.color = result.new_infamy == result.old_infamy ? Color.white : result.new_infamy > result.old_infamy ? Color.green : Color.red;
		m_stars.text = result.tokens.ToString();

		m_killed.SetActive(result.health <= 0);
		m_playerHighlight.SetActive(result.user_id == InstanceController.PlayerID);
	}
}
