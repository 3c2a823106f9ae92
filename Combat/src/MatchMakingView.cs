/*
 * Runs the matchmaking screen. Enabling it joins the queue, keeps the screen awake and hides the
 * hub buttons; disabling it restores the sleep setting and removes listeners. GoToMatchmaking
 * checks for fitted main items and server lockdown before showing the view. When the app reports a
 * map to load, loading is held until SetAnimationDone is called. A cancel reply restores the hub
 * buttons and hides the view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Ocean;
using Ocean.Proto;
using Ocean.Data;

public class MatchMakingView : MonoBehaviour {
	
	bool m_isAnimationDone;
	/// <summary>
	/// Holds the screen sleep timeout saved in OnEnable so OnDisable can put it back.
	/// </summary>
	int m_sleepTimeout;

	public GameObject m_loadingTipPrefab;
	public GameObject m_hubButtons;

	public Transform m_levels;
	public GameObject[] m_uiToDisableWhenMatchFound;

	GameObject m_loadingTip;
	
	void OnEnable() {
		m_hubButtons.SetActive(false);
		// OnDisable removes this handler only if the AppController singleton still exists.
		SingletonPersistentBehaviour<AppController>.Instance.OnLoadMapReceived += OnLoadMap;
		RealtimeConnection.AddListener<MatchmakingCanceled>(OnMatchmakingCanceled);
		RealtimeConnection.Send<JoinMatchmaking>(new JoinMatchmaking());
		DebugMenu.AddAction(this, "Start match", () => {
			DebugFeatures.ShowDebugConsole(false);
			ForceMatchStart();
		});
		m_sleepTimeout = Screen.sleepTimeout;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		m_loadingTip = Instantiate(m_loadingTipPrefab);

		DisableAllPOIs();
	}
	
	void OnDisable() {
		if (SingletonPersistentBehaviour<AppController>.Instance != null) {
			SingletonPersistentBehaviour<AppController>.Instance.OnLoadMapReceived -= OnLoadMap;
		}
		RealtimeConnection.RemoveListenersForTarget(this);
		DebugMenu.Remove(this);
		Screen.sleepTimeout = m_sleepTimeout;
	}
	
	public void GoToMatchmaking(GameObject shipyard) {
		// Counts MAIN-slot items fitted to the active ship, excluding index LOBBY; with none, the
		// player is sent to the shipyard instead of the queue.
		int n = SingletonBehaviour<InventoryController>.Instance.Items
			.Where(r => r.Value.Context == SingletonBehaviour<InventoryController>.Instance.ActiveShip && r.Value.Index != (int)InventoryController.Index.LOBBY)
			.Where(e => ((ItemRow)e.Value.BaseData).SlotCategory == ItemSlotCategory.Ctg.MAIN)
			.Count();
		
		// With no main items, the dialog offers the shipyard; its OK pops the dialog and activates
		// the passed shipyard object.
		if (n <= 0) {
			ConfirmationDialog dialog = ConfirmationDialog.Create();
			dialog.SetButtonText("MI_SHIPYARD");
			dialog.SetText("MI_NO_ATTACK_ITEMS");
			dialog.SetOk(() => {
				SingletonBehaviour<DialogManager>.Instance.PopDialog();
				shipyard.SetActive(true);
			});
			dialog.Show();
		} else if (ServerMaintenance.IsLockdown()) {
			ConfirmationDialog dialog = ConfirmationDialog.Create();
			dialog.SetButtonText("MB_BACK");
			dialog.SetText("MI_LOCKDOWN_MATCHMAKING");
			dialog.SetOk(() => {
				SingletonBehaviour<DialogManager>.Instance.PopDialog();
			});
			dialog.Show();
		} else {
			// Activating this object runs OnEnable, which sends JoinMatchmaking.
			gameObject.SetActive(true);
			// HasBattles is written only once, the first time the player reaches the queue.
			if (!PlayerPrefs.HasKey("HasBattles")) {
				PlayerPrefs.SetInt("HasBattles", 1);
				PlayerPrefs.Save();
			}
		}
	}

	public void OnBackButton() {
		// The view hides only when the server answers with MatchmakingCanceled.
		RealtimeConnection.Send<CancelMatchmaking>(null);
	}
	
	void ForceMatchStart() {
		RealtimeConnection.Send<ForceStartMatches>(new ForceStartMatches());
	}
	
	void OnMatchmakingCanceled(MatchmakingCanceled msg) {
		m_hubButtons.SetActive(true);
		gameObject.SetActive(false);
		Destroy(m_loadingTip);
	}
	
	void OnLoadMap(LoadMap msg) {
		// Loading is blocked before the coroutine starts. The coroutine runs on the AppController
		// so it keeps going if this object is deactivated.
		SingletonPersistentBehaviour<AppController>.Instance.AllowLoading = false;
		SingletonPersistentBehaviour<AppController>.Instance.StartCoroutine(CoGoToMap(msg));

		for(int i = 0; i < m_uiToDisableWhenMatchFound.Length; ++i) {
			m_uiToDisableWhenMatchFound[i].SetActive(false);
		}
	}
	
	IEnumerator CoGoToMap(LoadMap msg) {
		m_isAnimationDone = false;
		SingletonPersistentBehaviour<AppController>.Instance.AllowLoading = false;
		// Single throws unless exactly one map row has the id. The map's file name is used to find
		// the label of the same name under m_levels.
		string map = StaticData.Maps.Data.Single(r => r.ID == msg.map_id).FileName;
		Transform label = m_levels.FindRecursive(map);
		label.gameObject.SetActive(true);
		while (!m_isAnimationDone) yield return null;
		SingletonPersistentBehaviour<AppController>.Instance.AllowLoading = true;
	}
	
	public void SetAnimationDone() {
		m_isAnimationDone = true;
	}

	/// <summary>
	/// Runs on enable so every map label starts hidden and only the matched one is shown later.
	/// </summary>
	public void DisableAllPOIs() {
		for (int i = 0; i < m_levels.childCount; i++) {
			m_levels.GetChild(i).gameObject.SetActive(false);
		}
	}
}
