/*
 * Shows a shipyard marker when, outside the hub tutorial, a starting shipyard ship has no owned
 * ship on its path and the captain's level meets its requirement. It recomputes on captain level
 * changes and on inventory add or new-inventory events.
 */
using Ocean;
using System.Linq;
using UnityEngine;

public class ShipyardButtonNotification : MonoBehaviour
{
	public GameObject m_notification;

	private void Start()
	{
		CrewController.OnCaptainLevelChanged += Refresh;
		SingletonBehaviour<InventoryController>.Instance.OnAdd += Refresh;
		SingletonBehaviour<InventoryController>.Instance.OnNewInventory += Refresh;
	}

	private void OnDestroy()
	{
		CrewController.OnCaptainLevelChanged -= Refresh;

		// The inventory singleton can be null during teardown, so its handlers are removed only
		// when it still exists.
		if (SingletonBehaviour<InventoryController>.Instance != null)
		{
			SingletonBehaviour<InventoryController>.Instance.OnAdd -= Refresh;
			SingletonBehaviour<InventoryController>.Instance.OnNewInventory -= Refresh;
		}
	}

	private void Refresh(InventoryItemBase item)
	{
		if (item.Index == (int)InventoryController.Index.LOBBY)
			Refresh();
	}

	private void Refresh()
	{
		if (HubTutorialFlow.CurrentState == HubTutorialFlow.State.None)
		{
            var ships = SingletonBehaviour<InventoryController>.Instance.Items
                .Where(i => i.Value.Index == (int)InventoryController.Index.LOBBY)
                .OrderBy(i => i.Value.Context)
                .Select(i => i.Value);

			for (int i = 0; i < StaticData.Ships.Data.Count; i++)
			{
				// Ships that upgrade from another and ships not offered in the shipyard are
				// skipped, so only path roots are checked.
				if (StaticData.Ships.Data[i].UpgradeFromResolved != null || !StaticData.Ships.Data[i].InShipyard)
					continue;

				var item = ShipsArea.GetOwnedOnThisPath(StaticData.Ships.Data[i], ships);

				if (item != null)
					continue;

				if (Captain.Level < StaticData.Ships.Data[i].CaptainRequirement)
					continue;

				m_notification.SetActive(true);
				return;
			}
		}

		m_notification.SetActive(false);
	}
}
