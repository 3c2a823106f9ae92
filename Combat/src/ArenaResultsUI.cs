/*
 * Drives the post-match results screen. One coroutine builds a stats row per player and sets the
 * title, then reveals stars, infamy change and resource rewards in turn, with counting animations
 * and sounds. Waits and counters scale with WaitForSecondsResultsScreen.timeScale, which Start
 * resets to 1 and SkipToEnd raises to 100 to rush what remains. When the sequence ends the ad
 * button appears, and WatchAd, its callbacks and AdWatched swap which reward panel is emphasised.
 * Leave updates a stored count of wins the local player survived, may show a rate-app popup, then
 * exits the match.
 */
using UnityEngine;
using System.Collections;
using Ocean.Proto;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using Ocean.Data;

public class ArenaResultsUI : MonoBehaviour
{
	public TextLocalizer m_title;
	public GameObject m_infamyIcon;
	public Text m_infamy;
	public GameObject m_more;
	public GameObject m_less;
	public Text m_gold;
	public Text m_sugar;
	public Text m_pearls;
	public Text m_goldWithAd;
	public Text m_sugarWithAd;
	public Text m_pearlsWithAd;
	public CanvasGroup m_rewards;
	public GameObject m_rewardsWithAds;
	public CanvasGroup m_rewardsWithAdsCG;
	public Button m_adButton;
	public Transform m_friendlyPlayers;
	public Transform m_unfriendlyPlayers;
	/// <summary>
	/// One star object per victory token earned; tokens beyond the array length add no further
	/// star.
	/// </summary>
	public GameObject[] m_stars = new GameObject[3];
	public GameObject m_resultPlayerStatsPrefab;
	public RawImage m_background;
	public GameObject m_appRaterPopupPrefab;
	/// <summary>
	/// Leave shows the rate popup only when the incremented survived-win count equals this value
	/// exactly.
	/// </summary>
	public int m_numberOfWinsToRateApp = 2;
	/// <summary>
	/// Set in Start from the local player's health being above zero; Leave counts a win toward the
	/// rate prompt only when this is true.
	/// </summary>
	private bool m_alive = false;

	// Prevent counting sound to be played when coming back from "popup" (e.g. ID)
	public bool NoCountingSfx { get; set; }

	/// <summary>
	/// PlayerPrefs key that keeps the survived-win count between sessions.
	/// </summary>
	private const string NumberOfSurvivedWins = "NumberOfSurvivedWins";

	void OnEnable()
	{
		// Gives the background image to the camera's blur component and enables it, so the panel
		// sits over a blurred view; the camera object needs a GaussianBlur.
		if(SimpleCamera.Instance != null)
		{
			GaussianBlur gb = SimpleCamera.Instance.Camera.gameObject.GetComponent<GaussianBlur>();

			gb.m_blurredImage = m_background;
			gb.enabled = true;
		}
	}

	private IEnumerator Start()
	{
		// Reset so a speed-up left by SkipToEnd does not carry into this showing.
		WaitForSecondsResultsScreen.timeScale = 1;
		// The ad-bonus column is shown only when a rewarded video is available; later steps check
		// its activeSelf to skip the ad counters.
		m_rewardsWithAds.SetActive(Ads.Instance != null && Ads.Instance.HaveVideoReward);

		ArenaResult results;

		// Without an arena controller, fixed sample results are built so the screen can run on its
		// own.
		if (ArenaController.Instance != null)
		{
			results = ArenaController.Instance.ArenaResult;
		}
		else
		{
			// Debug stubs
			results = new ArenaResult();
			InstanceController.PlayerID = 0;
			results.result = ArenaResult.Result.RESULT_VICTORY;
			results.resources.Add(new ArenaResult.Resource { id = (uint)ResourceType.Type.RES_GOLD, diff = 100000 });
			results.resources.Add(new ArenaResult.Resource { id = (uint)ResourceType.Type.RES_SUGAR, diff = 50000 });
			results.resources.Add(new ArenaResult.Resource { id = (uint)ResourceType.Type.RES_PEARL, diff = 2 });
			results.resources.Add(new ArenaResult.Resource { id = (uint)ResourceType.Type.RES_VICTORY_TOKEN, diff = 3 });
			results.bonus_resources.Add(new ArenaResult.Resource { id = (uint)ResourceType.Type.RES_GOLD, diff = 50000 });
			results.bonus_resources.Add(new ArenaResult.Resource { id = (uint)ResourceType.Type.RES_SUGAR, diff = 25000 });
			results.bonus_resources.Add(new ArenaResult.Resource { id = (uint)ResourceType.Type.RES_PEARL, diff = 1 });
			results.teams.Add(new ArenaResult.Team());

			results.teams[0].players.Add(new ArenaResult.Player { user_id = InstanceController.PlayerID, old_infamy = 100, new_infamy = 120 });
		}

		int teamIdx = 0;
		while (teamIdx < results.teams.Count)
		{
			bool isPlayerTeam = teamIdx == (int)SingletonBehaviour<InstanceController>.Instance.PlayerTeam;
			// Sorts by damage_done descending, so the top damage dealer's row is created and
			// parented first.
			results.teams[teamIdx].players.Sort((ArenaResult.Player l, ArenaResult.Player r) => r.damage_done.CompareTo(l.damage_done));

			int p = 0;
			while (p < results.teams[teamIdx].players.Count)
			{
				GameObject go = Instantiate(m_resultPlayerStatsPrefab);
				go.GetComponent<ResultPlayerStats>().Init(results.teams[teamIdx].players[p], isPlayerTeam);
				go.transform.SetParent(isPlayerTeam ? m_friendlyPlayers : m_unfriendlyPlayers, false);
				p++;
			}

			teamIdx++;
		}

		// Title
		float duration = 0.75f;
		switch (results.result)
		{
			case ArenaResult.Result.RESULT_LOSS:
				m_title.TextID = "MT_COMBAT_RESULT_LOSS";
				break;
			case ArenaResult.Result.RESULT_TIE:
				m_title.TextID = "MT_COMBAT_RESULT_TIE";
				break;
			case ArenaResult.Result.RESULT_VICTORY:
				m_title.TextID = "MT_COMBAT_RESULT_VICTORY";
				// The victory music also respects NoCountingSfx, so coming back from a popup does
				// not replay it.
				if (!NoCountingSfx && Fabric.EventManager.Instance != null && !string.IsNullOrEmpty(SingletonPersistentBehaviour<AudioSettings>.Instance.MusicVictoryEvent))
				{
					Fabric.EventManager.Instance.PostEvent(SingletonPersistentBehaviour<AudioSettings>.Instance.MusicVictoryEvent);
				}
				break;
		}

		// Display both bonus and ad background initially
		m_rewards.alpha = 1f;
		m_rewardsWithAdsCG.alpha = 0.5f;

		// Stars
		string[] starsAudioEvents = SingletonPersistentBehaviour<AudioSettings>.Instance.ResultsStarsEvents;
		int victoryTokens = GetReward(results, ResourceType.Type.RES_VICTORY_TOKEN);
		int j = 0;
		while (j < victoryTokens && j < m_stars.Length)
		{
			// Each star waits its own 0.75 s first, so three tokens take about 2.25 s at normal
			// speed.
			yield return new WaitForSecondsResultsScreen(duration);

			m_stars[j].SetActive(true);

			// Star sound j comes from the settings array by the same index, so the array needs an
			// entry for each star shown.
			if (!NoCountingSfx && Fabric.EventManager.Instance != null && SingletonPersistentBehaviour<AudioSettings>.Instance != null &&  !string.IsNullOrEmpty(starsAudioEvents[j]))
			{
				Fabric.EventManager.Instance.PostEvent(starsAudioEvents[j]);
			}
			j++;
		}

		duration = 0.5f;

		yield return new WaitForSecondsResultsScreen(duration);

		string scoreCounterAudioEvent = (Fabric.EventManager.Instance != null && SingletonPersistentBehaviour<AudioSettings>.Instance != null ) ? SingletonPersistentBehaviour<AudioSettings>.Instance.ResultsScoreCounterEvent : null;

		float t = 0f;
		// Infamy

		ArenaResult.Player self = null;
		// Finds the local player by user_id across all teams; the inner break only leaves the
		// player loop, so the outer check ends the search.
		foreach (ArenaResult.Team team in results.teams)
		{
			foreach (ArenaResult.Player player in team.players)
			{
				if (player.user_id == InstanceController.PlayerID)
				{
					self = player;
					break;
				}
			}

			if (self != null)
			{
				break;
			}
		}

		// When the local player is absent from the results, the infamy display and m_alive stay as
		// they were.
		if (self != null)
		{
		int infamyChange = (int)(self.new_infamy - self.old_infamy);
		m_infamyIcon.SetActive(true);
		m_more.SetActive(infamyChange > 0);
		m_less.SetActive(infamyChange < 0);
		m_infamy.color = infamyChange == 0 ? Color.white : infamyChange > 0 ? Color.green : Color.white;

		m_infamy.gameObject.SetActive(true);
		// The counter shows the magnitude; the more/less objects show the direction.
		int infamy = Mathf.Abs(infamyChange);

		if (!NoCountingSfx && infamy > 0 && !string.IsNullOrEmpty(scoreCounterAudioEvent))
		{
			Fabric.EventManager.Instance.PostEvent(scoreCounterAudioEvent, Fabric.EventAction.PlaySound);
		}

		// t is increased before use and Mathf.Lerp clamps its parameter to 0..1, so the last pass,
		// where t passes duration, shows the full value.
		while (t <= duration)
		{
			t += Time.deltaTime * WaitForSecondsResultsScreen.timeScale;
			m_infamy.text = ((int)Mathf.Lerp(0f, infamy, t / duration)).ToString();
			yield return null;
		}

		m_alive = self.health > 0;

		if (!string.IsNullOrEmpty(scoreCounterAudioEvent))
		{
			Fabric.EventManager.Instance.PostEvent(scoreCounterAudioEvent, Fabric.EventAction.StopSound);
			}
		}

		yield return new WaitForSecondsResultsScreen(duration);

		// Gold
		int gold = GetReward(results, ResourceType.Type.RES_GOLD);
		int goldWithAds = GetRewardWithAds(results, ResourceType.Type.RES_GOLD);
		// Ad total over plain reward: the sample values give 150000 / 100000 = 1.5. Falls back to
		// 1 when gold is zero, so there is no division by zero.
		float ratio = gold > 0 ? (float)goldWithAds / (float)gold : 1f;

		if (!NoCountingSfx && gold > 0 && !string.IsNullOrEmpty(scoreCounterAudioEvent))
		{
			Fabric.EventManager.Instance.PostEvent(scoreCounterAudioEvent, Fabric.EventAction.PlaySound);
		}

		t = 0f;
		while (t <= duration)
		{
			t += Time.deltaTime * WaitForSecondsResultsScreen.timeScale;
			// Format "+#;-#;0" signs non-zero values: 40 prints "+40", -40 prints "-40" and 0
			// prints "0". Halfway through, a reward of 100 shows "+50".
			m_gold.text = Mathf.Lerp(0f, gold, t / duration).ToString("+#;-#;0");
			yield return null;
		}

		if (!string.IsNullOrEmpty(scoreCounterAudioEvent))
		{
			Fabric.EventManager.Instance.PostEvent(scoreCounterAudioEvent, Fabric.EventAction.StopSound);
		}

		yield return new WaitForSecondsResultsScreen(0.1f);

		if (m_rewardsWithAds.activeSelf)
		{
			if (!NoCountingSfx && goldWithAds > 0 && !string.IsNullOrEmpty(scoreCounterAudioEvent))
			{
				Fabric.EventManager.Instance.PostEvent(scoreCounterAudioEvent, Fabric.EventAction.PlaySound);
			}

			t = 0;
			while (t <= duration)
			{
				t += Time.deltaTime * WaitForSecondsResultsScreen.timeScale;
				// Counts from the plain reward up to the ad total; the parameter is multiplied by
				// ratio, so at 1.5 it reaches the end value after two-thirds of duration and then
				// stays clamped.
				m_goldWithAd.text = Mathf.Lerp(gold, goldWithAds, t / duration * ratio).ToString("+#;-#;0");
				yield return null;
			}
		}

		// Stop is posted whether or not the counter sound was started, so no counting sound runs
		// into the next step.
		if (!string.IsNullOrEmpty(scoreCounterAudioEvent))
		{
			Fabric.EventManager.Instance.PostEvent(scoreCounterAudioEvent, Fabric.EventAction.StopSound);
		}

		yield return new WaitForSecondsResultsScreen(0.1f);

		// Sugar
		int sugar = GetReward(results, ResourceType.Type.RES_SUGAR);
		int sugarWithAds = GetRewardWithAds(results, ResourceType.Type.RES_SUGAR);
		ratio = sugar > 0 ? (float)sugarWithAds / (float)sugar : 1f;

		if (!NoCountingSfx && sugar > 0 && !string.IsNullOrEmpty(scoreCounterAudioEvent))
		{
			Fabric.EventManager.Instance.PostEvent(scoreCounterAudioEvent, Fabric.EventAction.PlaySound);
		}

		t = 0;
		while (t <= duration)
		{
			t += Time.deltaTime * WaitForSecondsResultsScreen.timeScale;
			m_sugar.text = Mathf.Lerp(0f, sugar, t / duration).ToString("+#;-#;0");
			yield return null;
		}

		if (!string.IsNullOrEmpty(scoreCounterAudioEvent))
		{
			Fabric.EventManager.Instance.PostEvent(scoreCounterAudioEvent, Fabric.EventAction.StopSound);
		}

		yield return new WaitForSecondsResultsScreen(0.1f);

		if (m_rewardsWithAds.activeSelf)
		{
			if (!NoCountingSfx && sugarWithAds > 0 && !string.IsNullOrEmpty(scoreCounterAudioEvent))
			{
				Fabric.EventManager.Instance.PostEvent(scoreCounterAudioEvent, Fabric.EventAction.PlaySound);
			}

			t = 0;
			while (t <= duration)
			{
				t += Time.deltaTime * WaitForSecondsResultsScreen.timeScale;
				m_sugarWithAd.text = Mathf.Lerp(sugar, sugarWithAds, t / duration * ratio).ToString("+#;-#;0");
				yield return null;
			}
		}

		if (!string.IsNullOrEmpty(scoreCounterAudioEvent))
		{
			Fabric.EventManager.Instance.PostEvent(scoreCounterAudioEvent, Fabric.EventAction.StopSound);
		}

		yield return new WaitForSecondsResultsScreen(0.1f);

		// Pearls
		m_pearls.text = GetReward(results, ResourceType.Type.RES_PEARL).ToString("+#;-#;0");

		string pearlsAudioEvent = (Fabric.EventManager.Instance != null && SingletonPersistentBehaviour<AudioSettings>.Instance != null ) ? SingletonPersistentBehaviour<AudioSettings>.Instance.ResultsPearlsEvent : null;

		if (!NoCountingSfx && GetReward(results, ResourceType.Type.RES_PEARL) > 0 && !string.IsNullOrEmpty(pearlsAudioEvent))
		{
			Fabric.EventManager.Instance.PostEvent(pearlsAudioEvent, Fabric.EventAction.PlaySound);
		}

		yield return new WaitForSecondsResultsScreen(duration);
		if (m_rewardsWithAds.activeSelf)
		{
			m_pearlsWithAd.text = GetRewardWithAds(results, ResourceType.Type.RES_PEARL).ToString("+#;-#;0");
			if (!NoCountingSfx && GetRewardWithAds(results, ResourceType.Type.RES_PEARL) > 0 && !string.IsNullOrEmpty(pearlsAudioEvent))
			{
				Fabric.EventManager.Instance.PostEvent(pearlsAudioEvent, Fabric.EventAction.PlaySound);
			}
			yield return new WaitForSecondsResultsScreen(duration);
		}

		// The ad button becomes available only after the whole reveal sequence.
		m_adButton.gameObject.SetActive(true);
	}

	/// <summary>
	/// Returns the diff of the one resource entry with this id, or 0 when there is none;
	/// SingleOrDefault throws if two entries share the id.
	/// </summary>
	int GetReward(ArenaResult results, ResourceType.Type type)
	{
		ArenaResult.Resource reward = results.resources.SingleOrDefault((ArenaResult.Resource r) => r.id == (uint)type);
		return reward != null ? reward.diff : 0;
	}

	/// <summary>
	/// Adds the plain and bonus entries for the id and returns 0 unless both exist; the sample gold
	/// gives 100000 + 50000 = 150000.
	/// </summary>
	int GetRewardWithAds(ArenaResult results, ResourceType.Type type)
	{
		ArenaResult.Resource reward = results.resources.SingleOrDefault((ArenaResult.Resource r) => r.id == (uint)type);
		ArenaResult.Resource bonus = results.bonus_resources.SingleOrDefault((ArenaResult.Resource r) => r.id == (uint)type);
		return reward != null && bonus != null ? reward.diff + bonus.diff : 0;
	}

	/// <summary>
	/// Mutes music and effects for the video and hides the button so the ad can't be started twice;
	/// OnAdWatched applies the visual reward and OnAdHidden restores the audio.
	/// </summary>
	public void WatchAd()
	{
		if (SingletonPersistentBehaviour<AudioSettings>.Instance != null)
		{
			SingletonPersistentBehaviour<AudioSettings>.Instance.MuteMusic(true);
			SingletonPersistentBehaviour<AudioSettings>.Instance.MuteEffects(true);
		}
		m_adButton.gameObject.SetActive(false);
		Ads.Instance.WatchVideoReward(OnAdWatched, OnAdHidden);
	}

	void OnAdWatched()
	{
		AdWatched();
	}

	void OnAdHidden()
	{
		if (SingletonPersistentBehaviour<AudioSettings>.Instance != null)
		{
			SingletonPersistentBehaviour<AudioSettings>.Instance.MuteMusic(false);
			SingletonPersistentBehaviour<AudioSettings>.Instance.MuteEffects(false);
		}
	}

	public void AdWatched()
	{
		// Notifies the server with an AdWatched message that has no payload.
		RealtimeConnection.Send<Ocean.Proto.AdWatched>(null);
		// Display alternative background both for bonus and ads
		m_rewards.alpha = 0.5f;
		m_rewardsWithAdsCG.alpha = 1f;
	}

	private const string AppRaterURL = "market://details?id=com.cytavik.battlebay";
	public void Leave()
	{
		int numberOfSurvivedWins = PlayerPrefs.GetInt(NumberOfSurvivedWins, 0);

		// Without an arena controller the match counts as not won, so the counter is saved
		// unchanged.
		bool playerVictory = ArenaController.Instance != null ? ArenaController.Instance.ArenaResult.result == ArenaResult.Result.RESULT_VICTORY : false;

		SingletonPersistentBehaviour<AudioSettings>.Instance.m_playAfterVictoryMusicInHub = playerVictory;

		// Only wins in which the local player was still alive raise the counter.
		if (playerVictory && m_alive)
		{
			numberOfSurvivedWins++;

			// Because this is an equality test the prompt fires on one win only: with a threshold
			// of 2, a stored 1 plus this win gives 2 and shows it, while later wins give 3, 4 and
			// skip it. A stored AppRated of 1 or -1 suppresses it.
			if (numberOfSurvivedWins == m_numberOfWinsToRateApp && PlayerPrefs.GetInt("AppRated", 0) == 0)
			{
				AlertBox popup = Instantiate(m_appRaterPopupPrefab).GetComponent<AlertBox>();
				// Every callback ends in LeaveMatch, so the exit waits for the player's choice.
				// The first marks the app rated and opens the store page, the second stores -1,
				// and the third resets the counter to 0 so the prompt can return after enough
				// further survived wins.
				popup.ShowAlert(() =>
				{
					PlayerPrefs.SetInt("AppRated", 1);
					Application.OpenURL(AppRaterURL);
					LeaveMatch(numberOfSurvivedWins);
				}, () =>
				{
					PlayerPrefs.SetInt("AppRated", -1);
					LeaveMatch(numberOfSurvivedWins);
				}, () =>
				{
					numberOfSurvivedWins = 0;
					LeaveMatch(numberOfSurvivedWins);
				});
			}
			else
			{
				LeaveMatch(numberOfSurvivedWins);
			}
		}
		else
		{
			LeaveMatch(numberOfSurvivedWins);
		}
	}

	/// <summary>
	/// Stores the counter and flushes PlayerPrefs before InstanceController.Exit leaves the match.
	/// </summary>
	private void LeaveMatch(int numberOfSurvivedWins)
	{
		PlayerPrefs.SetInt(NumberOfSurvivedWins, numberOfSurvivedWins);
		PlayerPrefs.Save();
		InstanceController.Exit();
	}

	public void SkipToEnd()
	{
		// Counters advance by deltaTime times this value, so at about 60 fps one frame adds
		// roughly 1.67 s against a 0.5 s counter and each counter finishes in a single frame.
		// Start sets it back to 1 the next time it runs.
		WaitForSecondsResultsScreen.timeScale = 100;

		// Stop running counting sound immediately
		string scoreCounterAudioEvent = (Fabric.EventManager.Instance != null && SingletonPersistentBehaviour<AudioSettings>.Instance != null ) ? SingletonPersistentBehaviour<AudioSettings>.Instance.ResultsScoreCounterEvent : null;
		if (!string.IsNullOrEmpty(scoreCounterAudioEvent))
		{
			Fabric.EventManager.Instance.PostEvent(scoreCounterAudioEvent, Fabric.EventAction.StopSound);
		}
	}
}
