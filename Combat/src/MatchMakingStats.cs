/*
 * Shows the queue size and a counting-down wait estimate during matchmaking. Both come from
 * MatchmakingStats messages that arrive while the object is enabled, and both labels stay hidden
 * until the first message.
 */
using UnityEngine;
using Ocean;
using Ocean.Proto;

public class MatchMakingStats : MonoBehaviour {

	float m_waitTime;
	
	public TextLocalizer m_queueSize;
	public TextLocalizer m_timeEstimate;

	void OnEnable() {
		m_timeEstimate.gameObject.SetActive(false);
		m_queueSize.gameObject.SetActive(false);
		RealtimeConnection.AddListener<MatchmakingStats>(OnMatchmakingStats);
	}

	void OnDisable() {
		RealtimeConnection.RemoveListenersForTarget(this);
	}

	void OnMatchmakingStats(MatchmakingStats stats) {
		m_queueSize.SetArguments(stats.players_in_queue);
		// The wait time is taken only from the first message after enabling; later messages update
		// the queue size but leave the countdown running.
		if (!m_timeEstimate.gameObject.activeSelf) {
			m_waitTime = stats.average_wait_time;
		}
		m_timeEstimate.gameObject.SetActive(true);
		m_queueSize.gameObject.SetActive(true);
	}

	void Update () {
		if(m_timeEstimate.gameObject.activeSelf) {
			m_waitTime = m_waitTime - Time.deltaTime;
			// When the rounded seconds reach zero or less (0.4 rounds to 0, for example), the
			// localized "soon" text replaces the duration.
			int waitTimeSeconds = Mathf.RoundToInt(m_waitTime);
			m_timeEstimate.SetArguments(waitTimeSeconds > 0 ? ShopController.DurationToString(waitTimeSeconds) : Localization.Instance.Get("MI_MATCHMAKING_SOON"));
		}
	}
}
