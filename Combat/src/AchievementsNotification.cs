/*
 * Toggles a notification badge while enabled, re-evaluating on every
 * AchievementsController.OnChanged. It shows only when the hub tutorial is in state NONE and there
 * are unclaimed achievements. Group NONE checks all groups; any other group checks just that
 * group.
 */
using UnityEngine;
using UnityEngine.UI;

using static Ocean.Data.Achievement;

public class AchievementsNotification : MonoBehaviour
{
	public GameObject m_notification;
	
	public Ocean.Data.Achievement.Group	m_group;
	
	void OnEnable ()
	{
		AchievementsController.OnChanged += Refresh;
		Refresh();
	}

	void OnDisable ()
	{
		AchievementsController.OnChanged -= Refresh;
	}
	
	public void Refresh()
	{
		if (m_group == Ocean.Data.Achievement.Group.NONE)
		{
			m_notification.SetActive(HubTutorialFlow.CurrentState == HubTutorialFlow.State.NONE  && AchievementsController.HasUnclaimedAchievements());
		}
		else
		{
			m_notification.SetActive(HubTutorialFlow.CurrentState == HubTutorialFlow.State.NONE  && AchievementsController.HasUnclaimedAchievements(m_group));
		}
	}
}
