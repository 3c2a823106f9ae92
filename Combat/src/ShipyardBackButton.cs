/*
 * Handles the shipyard back press by hiding the view and popping every dialog, unless the hub
 * tutorial is at a shipyard step and the check below fails.
 */
using System.Linq;

public class ShipyardBackButton : BackButton
{
	public UnityEngine.GameObject m_view;

	public void OnClick()
	{
		if (HubTutorialFlow.CurrentState == HubTutorialFlow.State.Shipyard || HubTutorialFlow.CurrentState == HubTutorialFlow.State.ShipyardDone)
		{
            // With fewer than two inventory items whose Context is 0, leaving is blocked: the
            // message is shown and the method returns without hiding anything.
            if (SingletonBehaviour<InventoryController>.Instance.Items.Where(r => r.Value.Context == 0).Count() < 2)
            {
				ConfirmationDialog dialog = ConfirmationDialog.Create();
				dialog.SetText("TUTORIAL_HUB_EQUIP_CANNON");
				dialog.SetButtonText("MB_OK");
				dialog.SetOk(() => { SingletonBehaviour<DialogManager>.Instance.CloseCurrent(); });
				dialog.Show();
				return;
			}
        }

        m_view.SetActive(false);
        SingletonBehaviour<DialogManager>.Instance.PopAllDialogs();
	}
}
