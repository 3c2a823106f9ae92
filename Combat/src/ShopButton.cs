/*
 * Shows the shop button's marker only outside the hub tutorial, when a shop exists and is unseen,
 * refreshing on enable and on every shop change.
 */
using UnityEngine;

public class ShopButton : MonoBehaviour
{
	public GameObject m_notification;

	private void OnEnable()
	{
		ShopController.OnChanged += Refresh;

		Refresh();
	}

	private void OnDisable()
	{
		ShopController.OnChanged -= Refresh;
	}

	private void Refresh()
	{
		m_notification.SetActive(HubTutorialFlow.CurrentState == HubTutorialFlow.State.None && ShopController.Shop != null && !ShopController.Shop.seen);
	}
}
