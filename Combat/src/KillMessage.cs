/*
 * Shows one kill line, red when the destroyed player is on the player's team and green otherwise.
 * It fades as its timer's last second runs out and is destroyed three seconds after Init.
 */
using UnityEngine;
using UnityEngine.UI;

public class KillMessage : MonoBehaviour {

	public Text m_text;

	float m_time = 3;

	public void Init(InstanceController.Player killed, InstanceController.Player killer) {
		m_text.color = killed.Team == SingletonBehaviour<InstanceController>.Instance.PlayerTeam ? Color.red : Color.green;

		if (killer != null)
		{
			m_text.text  = killer.Name + " destroyed " + killed.Name;
		}
		else
		{
			m_text.text  = killed.Name + " got destroyed!";
		}

		Destroy(gameObject, m_time);
	}

	void Update() {
		GetComponent<CanvasGroup>().alpha = Mathf.Clamp01(m_time);
		m_time -= Time.deltaTime;
	}
}
