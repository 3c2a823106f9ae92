/*
 * Counts deaths of players outside one team (the player's or the enemy's, chosen in the Inspector)
 * and shows the count in the Text on the same object. It listens from Start until destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class KillCounter : MonoBehaviour {
	public bool m_playerTeam;

	int     m_count;
	uint    m_team;

	void Start() {
		m_team = m_playerTeam ? SingletonBehaviour<InstanceController>.Instance.PlayerTeam : SingletonBehaviour<InstanceController>.Instance.EnemyTeam;
		GetComponent<Text>().text = "0";
		InstanceController.OnPlayerDeath += OnPlayerDeath;
	}

	void OnDestroy() {
		InstanceController.OnPlayerDeath -= OnPlayerDeath;
	}

	void OnPlayerDeath(InstanceController.DeathReason reason, InstanceController.Player killed, InstanceController.Player killer) {
		if (m_team != killed.Team) {
			m_count++;
			GetComponent<Text>().text = m_count.ToString();
		}
	}
}
