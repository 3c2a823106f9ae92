/*
 * Shows the crew button's notification only when the hub tutorial is inactive and
 * CrewController.CanHire is true, refreshing on each level-change event while enabled.
 */
using UnityEngine;

public class CrewButtonNotification : MonoBehaviour
{
	public GameObject m_notification;

	void OnEnable()
	{
		CrewController.OnCrewLevelChanged += Refresh;
		CrewController.OnCaptainLevelChanged += Refresh;
		Refresh();
	}

	void OnDisable()
	{
		CrewController.OnCrewLevelChanged -= Refresh;
		CrewController.OnCaptainLevelChanged -= Refresh;
	}

	void Refresh()
	{
		m_notification.SetActive(HubTutorialFlow.CurrentState == HubTutorialFlow.State.Inactive && CrewController.CanHire());
	}
}
