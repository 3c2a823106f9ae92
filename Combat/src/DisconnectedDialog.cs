/*
 * Disconnection screen. On enable it shows the splash background, removes the loading screen, may
 * show a UDP-failure alert, and picks its message from the session-end reason. Reconnect reboots
 * the app.
 */
using Ocean;
using Ocean.Proto;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DisconnectedDialog : SingletonBehaviour<DisconnectedDialog>
{
	const int UdpFailureThreshold = 2;

	public RawImage m_background;
	public TextLocalizer m_text;
	public GameObject m_reconnect;
	public GameObject m_udpFailurePrefab;
	public GameObject m_forumLink;

	public void OnEnable()
	{
		m_background.texture = LoadingScreen.LoadTextureFromStreamingAssets("loading/Splash");
		LoadingScreen.Remove();

		// The threshold comes from the UDP_FAILURE_POPUP_THRESHOLD config value and defaults to 2.
		// With the default, the alert appears once AppController.UdpFailure reaches 2.
		if (AppController.UdpFailure >= StaticData.GetConfigIntOrDefault("UDP_FAILURE_POPUP_THRESHOLD", DisconnectedDialog.UdpFailureThreshold))
		{
			AlertBox alert = Instantiate(m_udpFailurePrefab).GetComponent<AlertBox>();
			alert.ShowAlert(() => {});
		}

		if (SingletonPersistentBehaviour<AppController>.Instance.SessionEnded != null)
		{
			Debug.Log("SessionEnded.reason: " + SingletonPersistentBehaviour<AppController>.Instance.SessionEnded.reason);
			// Reasons other than SHUTDOWN and KICKED leave the text unchanged. Only SHUTDOWN hides
			// the reconnect button.
			switch (SingletonPersistentBehaviour<AppController>.Instance.SessionEnded.reason)
			{
				// end of server session
				case SessionEnded.Reason.SHUTDOWN:
					m_text.TextID = "SESSION_ENDED_SHUTDOWN";
					m_reconnect.SetActive(false);
					break;

				// kicked
				case SessionEnded.Reason.KICKED:
					m_text.TextID = "SESSION_ENDED_KICK";
					break;
			}
		}
		else
		{
			// Without a SessionEnded record, the timeout message is shown.
			m_text.TextID = "SESSION_ENDED_TIMEOUT";
		}

		m_forumLink.SetActive(Bootstrap.IsForumLinkEnabled);
	}

	public void OpenForumLink()
	{
		SingletonPersistentBehaviour<Bootstrap>.Instance.OpenForumLink();
	}

	public void Reconnect()
	{
		SingletonPersistentBehaviour<AppController>.Instance.Reboot();
	}
}
