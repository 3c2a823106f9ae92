/*
 * Fills one player row of an arena info panel from the team's player at the given index. It sets
 * the name and guild, each cut to 15 characters, the captain level, a large ship icon found by the
 * ship row's IDText, and a country flag. The name is green for the local team and red otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArenaInfoPlayerLabel : MonoBehaviour
{
		public Text m_name;
		public Text	m_guild;
		public Text m_captainLevel;
		public Image m_shipIcon;
		public Image m_flag;
		
		public void Init(Ocean.Proto.ArenaInfo.Team team, int index, bool isPlayerTeam)
		{
			ShipRow ship = BaseItemRow.GetRow<ShipRow>(team.players[index].ship);
			
			m_name.text = PlayerName.LimitLength(team.players[index].name, 15);
			
			m_name.color = isPlayerTeam ? Color.green : Color.red;
			
			m_guild.text = team.players.Count > index ? PlayerName.LimitLength(team.players[index].guild, 15) : string.Empty;
			
			m_captainLevel.text = team.players[index].captain_level.ToString();
			
			m_shipIcon.sprite = SceneAssets.Get<Sprite>("ship-icons-large/" + ship.IDText);
			
			m_flag.sprite = Flags.Load(team.players[index].country);
		}
}
