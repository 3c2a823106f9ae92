/*
 * On Start, the hub adds a debug toggle for the map selector, hides guild UI when guilds are
 * disabled, shows a one-time purchase warning to players who have battled, starts menu music, and
 * can poll for cross-promotion. OnEnable hides the map selector and adds a cheat-items debug
 * action, and OnDisable removes this object's debug entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HubController : MonoBehaviour
{
	public GameObject m_itemCheatPanel;
	public GameObject m_mapSelector;
	public GameObject m_IAPPopup;
	public GameObject[] m_guildInterfaceElements;

	private IEnumerator Start()
	{
		DebugMenu.AddToggle(this, "Show levels button", true, (enable) =>
		{
			m_mapSelector.SetActive(enable);
		});

		if (!StaticData.GetConfigBool("ENABLE_GUILDS"))
		{
			if (m_guildInterfaceElements != null)
			{
				foreach (var elem in m_guildInterfaceElements)
				{
					if (elem != null) elem.SetActive(false);
				}
			}
		}

		if (AchievementsController.GetAchievementStatus(2).Progress > 0 || PlayerPrefs.HasKey("HasBattles"))
		{
			// The flag is saved only in the alert's callback, so the warning shows again on each
			// Start until that callback runs.
			if (PlayerPrefs.GetInt("IAPWarningShowed", 0) == 0)
			{
				AlertBox IAPAlert = Instantiate(m_IAPPopup).GetComponent<AlertBox>();
				IAPAlert.MessageID = "ALERT_IAP_WARNING_ANDROID";
				IAPAlert.ShowAlert(delegate () {
					PlayerPrefs.SetInt("IAPWarningShowed", 1);
					PlayerPrefs.Save();
				}
				);
			}
		}

		if (Fabric.EventManager.Instance != null && AudioSettings.Instance != null)
		{
			if (AudioSettings.Instance.m_playAfterVictoryMusicInHub)
			{
				Fabric.EventManager.Instance.PostEvent("music/menu_after_victory");
			}
			else
			{
				Fabric.EventManager.Instance.PostEvent("music/menu");
			}
		}

		bool popupEnabled = StaticData.GetConfigBoolOrDefault("ENABLE_MAIN_MENU_POPUP", false);
		// Nothing in the loop changes popupEnabled, so when true this coroutine checks once per
		// second for as long as it keeps running.
		while (popupEnabled)
		{
			if (Ads.Instance.HaveCrossPromo)
			{
				Ads.Instance.WatchCrossPromo();
			}

			yield return new WaitForSeconds(1.0f);
		}
	}

	private void OnEnable()
	{
		m_mapSelector.SetActive(false);
		// It is registered under this, which OnDisable's Remove(this) uses.
		DebugMenu.AddAction(this, "Cheat items", delegate () {
			DebugFeatures.ShowDebugConsole(false);
			m_itemCheatPanel.SetActive(true);
		});
	}

	private void OnDisable()
	{

		DebugMenu.Remove(this);
	}
}
