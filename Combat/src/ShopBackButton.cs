/// <summary>
/// Hides the shop view on back. During the shop tutorial step, if the tutorial item is not yet in
/// the inventory, it shows a message instead and keeps the view open.
/// </summary>
public class ShopBackButton : BackButton
{
	public UnityEngine.GameObject m_view;

	public void OnClick()
	{
		if (HubTutorialFlow.CurrentState == HubTutorialFlow.State.Shop)
		{
			if (!SingletonBehaviour<InventoryController>.Instance.ContainsItemInInventory(HubTutorialFlow.TUTORIAL_ITEM))
			{
				ConfirmationDialog dialog = ConfirmationDialog.Create();
				dialog.SetText("TUTORIAL_HUB_BUY_CANNON");
				dialog.SetButtonText("MB_OK");
				dialog.SetOk(() => { SingletonBehaviour<DialogManager>.Instance.CloseCurrent(); });
				dialog.Show();
				return;
			}
		}

		m_view.SetActive(false);
	}
}
