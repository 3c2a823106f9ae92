/*
 * Lets the player search guilds by name. Each edit restarts a one-second delay before a
 * GuildSearch is sent, and every GuildSearchResults reply rebuilds the result list from the
 * prefab. The recommended section shows only while the search field is empty. The listener added
 * in Start is removed when the object is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Ocean;
using Ocean.Data;
using Ocean.Proto;

public class JoinGuildDialog : Dialog {

	public Transform m_root;
	public GameObject m_guildPrefab;
	public GameObject m_recommended;
	public InputField m_search;

	void Start() {
		RealtimeConnection.AddListener<GuildSearchResults>(OnSearchResults);
	}
	
	void OnEnable() {
		m_search.onValidateInput = null;
		if (string.IsNullOrEmpty(m_search.text)) {
			// With an empty field, a search runs without delay so the list fills as soon as the
			// dialog opens.
			StartCoroutine(SearchGuild(0f));
		}
	}

	void OnDestroy() {
		RealtimeConnection.RemoveListenersForTarget(this);
	}
	
	public void OnValueChange(string str) {
		// Stopping the running coroutines cancels the pending search, so only the last edit within
		// a second is sent.
		StopAllCoroutines();
		StartCoroutine(SearchGuild(1f));
	}

	IEnumerator SearchGuild(float delay) {
		yield return new WaitForSeconds(delay);
		RealtimeConnection.Send(new GuildSearch(){ partial_name = m_search.text });
	}

	void OnSearchResults(GuildSearchResults results) {
		m_recommended.SetActive(string.IsNullOrEmpty(m_search.text));
		m_root.DestroyChildren();
		for (int i = 0; i < results.guilds.Count; i++) {
			GameObject go = Instantiate(m_guildPrefab);
			go.transform.SetParent(m_root, false);
			go.GetComponent<GuildEntry>().Prepare(results.guilds[i], i);
		}
	}

	public override void Popped() {
		// Closing the dialog clears the field, so the next OnEnable runs a fresh empty search.
		m_search.text = string.Empty;
		m_recommended.SetActive(true);
	}

}
