/*
 * Mirrors the server's inventory from realtime messages. A full Inventory message replaces Items
 * and Size, while add, remove and update messages patch entries keyed by transient id, and each
 * change fires a matching event. Listeners are registered in Start and dropped in OnDestroy. Full
 * and add messages also start a coroutine that waits for achievement data and asks the server to
 * check the collector achievement. The purchase helpers compute a row-based expansion cost, show a
 * confirmation dialog, spend coins and send one slot-purchase request per row.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class InventoryController : SingletonBehaviour<InventoryController>
{
	public OceanEvent OnNewInventory = new OceanEvent();
	public OceanEvent<InventoryItemBase> OnAdd = new OceanEvent<InventoryItemBase>();
	public OceanEvent<InventoryItemBase> OnRemove = new OceanEvent<InventoryItemBase>();
	public OceanEvent<InventoryItemBase> OnItemUpdate = new OceanEvent<InventoryItemBase>();
	public OceanEvent<int> OnActiveShipChange = new OceanEvent<int>();
	public OceanEvent<int> OnSizeChange = new OceanEvent<int>();
	public Dictionary<uint, InventoryItemBase> Items = new Dictionary<uint, InventoryItemBase>();
	public enum Index { LOBBY = -2 } // item index of the ships in the shipyard

	/// <summary>
	/// Total slot count as last sent by the server; it is cast to int for events and for the
	/// overflow maths.
	/// </summary>
	public uint Size
	{
		get;
		set;
	}
	public int ActiveShip
	{
		get;
		set;
	}

	private void Start()
	{
		RealtimeConnection.AddListener<Ocean.Proto.Inventory>(OnInventory);
		RealtimeConnection.AddListener<Ocean.Proto.AddInventory>(OnAddInventory);
		RealtimeConnection.AddListener<Ocean.Proto.RemoveInventory>(OnRemoveInventory);
		RealtimeConnection.AddListener<Ocean.Proto.UpdateInventory>(OnUpdateInventory);
		RealtimeConnection.AddListener<Ocean.Proto.ActiveShip>(OnActiveShip);
		RealtimeConnection.AddListener<Ocean.Proto.BuyInventorySlotsResult>(OnBuyInventorySlotsResult);
		RealtimeConnection.AddListener<Ocean.Proto.InventorySizeChanged>(OnInventorySizeChanged);
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		RealtimeConnection.RemoveListenersForTarget(this);
	}

	/// <summary>
	/// Items is cleared first so entries missing from the message do not survive, and
	/// OnNewInventory fires once instead of OnAdd for each item.
	/// </summary>
	void OnInventory(Ocean.Proto.Inventory msg)
	{
		Size = msg.slots;
		Items.Clear();

		for(int i = 0; i < msg.items.Count; ++i)
		{
			Items[msg.items[i].transient_id] = InventoryItemBase.Create(msg.items[i]);
		}

		OnNewInventory.Invoke();

		StartCoroutine(CheckCollectorAchievement());
	}

	void OnAddInventory(Ocean.Proto.AddInventory msg)
	{
		// An id that is already present is overwritten rather than duplicated, and it still raises
		// OnAdd.
		for(int i = 0; i < msg.items.Count; ++i)
		{
			InventoryItemBase newItem = InventoryItemBase.Create(msg.items[i]);
			Items[msg.items[i].transient_id] = newItem;

			OnAdd.Invoke(newItem);
		}

		StartCoroutine(CheckCollectorAchievement());
	}

	void OnRemoveInventory(Ocean.Proto.RemoveInventory msg)
	{
		for(int i = 0; i < msg.items.Count; ++i)
		{
			// Each id must already be in Items, because the indexer throws KeyNotFoundException
			// otherwise. The item is read before removal so that listeners receive it.
			InventoryItemBase removeItem = Items[msg.items[i].transient_id];
			Items.Remove(msg.items[i].transient_id);

			OnRemove.Invoke(removeItem);
		}
	}

	void OnUpdateInventory(Ocean.Proto.UpdateInventory msg)
	{
		for (int i = 0; i < msg.items.Count; ++i)
		{
			// Refreshes the existing object in place, so references held by listeners stay
			// current; an unknown id throws.
			InventoryItemBase updateItem = Items[msg.items[i].transient_id];
			updateItem.Refresh(msg.items[i]);

			OnItemUpdate.Invoke(updateItem);
		}
	}

	void OnActiveShip(Ocean.Proto.ActiveShip msg)
	{
		ActiveShip = msg.index;
		OnActiveShipChange.Invoke(ActiveShip);
	}

	void OnBuyInventorySlotsResult(Ocean.Proto.BuyInventorySlotsResult msg)
	{
		Size = msg.slots;
		OnSizeChange.Invoke((int)Size);
	}

	void OnInventorySizeChanged(Ocean.Proto.InventorySizeChanged msg)
	{
		Size = msg.new_size;
		OnSizeChange.Invoke((int)Size);
	}

	/// <summary>
	/// Started on every full or add message, so several instances may wait at once. Each yields a
	/// frame at a time until achievements have arrived, then looks at the COLLECTOR tier just above
	/// the player's current one.
	/// </summary>
	IEnumerator CheckCollectorAchievement()
	{
		while (!AchievementsController.AchievementsReceived)
		{
			yield return null;
		}

		// First throws if no COLLECTOR row exists. SingleOrDefault throws if two rows share the
		// next tier, and it yields null once the last tier has been reached.
		IEnumerable<AchievementRow> achievements = StaticData.Achievements.Data.Where(r => r.IDText == "COLLECTOR");
		AchievementStatus status = AchievementsController.GetAchievementStatus(achievements.First().ID);

		AchievementRow achievement = achievements.SingleOrDefault(r => r.Tier == status.Tier + 1);

		if (achievement != null)
		{
			// Counts distinct types among items with Index zero or above, which leaves out
			// shipyard ships at LOBBY. For example, two items of type 7 and one of type 9 count as
			// 2.
			int count = Items.Where(i => i.Value.Index >= 0).Select(i => i.Value.TypeID).Distinct().Count();

			if ((ulong)count >= achievement.Requirement)
			{
				// This only asks the server to check; the ID sent is always that of the first
				// COLLECTOR row.
				RealtimeConnection.Send(new Ocean.Proto.CheckAchievement { achievement_id = achievements.First().ID });
			}
		}
	}

	public void UpdateAll()
	{
		foreach(var item in Items)
		{
			OnItemUpdate.Invoke(item.Value);
		}
	}

	/// <summary>
	/// A linear scan by TypeID rather than by the transient-id key; it matches items in any
	/// context.
	/// </summary>
	public bool ContainsItem(uint id)
	{
		foreach(var item in Items)
		{
			if (item.Value.TypeID == id)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Only items with Context -1 count as being in the inventory, both here and in
	/// ItemsInInventory.
	/// </summary>
	public bool ContainsItemInInventory(uint id)
	{
		foreach(var item in Items)
		{
			if (item.Value.TypeID == id && item.Value.Context == -1)
			{
				return true;
			}
		}

		return false;
	}

	public int ItemsInInventory()
	{
		int nb = 0;

		foreach (var item in Items)
		{
			if (item.Value.Context == -1)
			{
				++nb;
			}
		}

		return nb;
	}

	/// <summary>
	/// Offers exactly one row, because an increase of 1 rounds up to a single row in
	/// ComputeInventoryExpansionCost. The request is sent only after the coin spend succeeds.
	/// </summary>
	public void BuyInventory()
	{
		int cost;
		int slots;
		ComputeInventoryExpansionCost(1, out slots, out cost);

		ConfirmationDialog dialog = ConfirmationDialog.Create();
		dialog.SetText("MI_BUY_INVENTORY_SLOTS", slots);
		dialog.SetButtonText("MB_BUY");
		dialog.ShowPrice(true);
		dialog.m_price.Prepare(cost, Ocean.Data.ResourceType.Type.Coins, false, false, false, false);
		dialog.SetOk(delegate()
		{
			OceanResources.Spend(
				delegate()
				{
					RealtimeConnection.Send<Ocean.Proto.BuyInventorySlots>(null);

					DialogManager.Instance.PopDialog();
				},
			null, new Price(Ocean.Data.ResourceType.Type.Coins, cost));
		});
		dialog.Show();
	}

	// make sure that item can fit in inventory
	public void OutOfInventoryCheck(int increase, Dialog.EventHandler okHandler, Dialog.EventHandler closeHandler)
	{
		int itemscount = ItemsInInventory();

		// Slots still missing after increase items join those with Context -1; for example, 28
		// items, an increase of 3 and a Size of 30 give 1.
		int overflow = itemscount + increase - (int)Size;

		if (overflow > 0)
		{
			int cost;
			int slots;
			int rows = ComputeInventoryExpansionCost(overflow, out slots, out cost);

			ConfirmationDialog dialog = ConfirmationDialog.Create();
			dialog.SetText("MI_BUY_INVENTORY_SLOTS_FULL", slots);
			dialog.SetButtonText("MB_BUY");
			dialog.ShowPrice(true);
			dialog.m_price.Prepare(cost, Ocean.Data.ResourceType.Type.Coins, false, false, false, false);
			dialog.SetOk(delegate ()
				{
					OceanResources.Spend(
						delegate()
						{
					// Sends one request for each row counted by ComputeInventoryExpansionCost.
					// okHandler then runs at once, without waiting for the server's size update.
					for (int i = 0; i < rows; ++i)
					{
						RealtimeConnection.Send<Ocean.Proto.BuyInventorySlots>(null);
					}

							DialogManager.Instance.PopDialog();
							okHandler();
						},
					closeHandler, new Price(Ocean.Data.ResourceType.Type.Coins, cost));
				});
			// closeHandler covers both dismissing the dialog and a failed spend.
			dialog.SetClose(closeHandler);
			dialog.Show();
		}
		else
		{
			// There are enough free slots, so it proceeds at once with no dialog.
			okHandler();
		}
	}

	/// <summary>
	/// Rows are counted beyond the default slots. For example, with 20 default slots, a row size of
	/// 5, a Size of 30 and an increase of 7: rows held = 10/5 = 2; 7 is not a multiple of 5, so one
	/// extra row is added; rows wanted = 17/5 + 1 = 4. That gives slots = 10, cost = prices of rows
	/// 2 and 3, and a return value of 2.
	/// </summary>
	int ComputeInventoryExpansionCost(int increase, out int slots, out int cost)
	{
		int defaultInventorySlots = StaticData.GetConfigInt("DEFAULT_INVENTORY_SLOTS");
		int minimumInventoryRowSize = StaticData.GetConfigInt("INVENTORY_ROW_SIZE");

		slots = 0;
		cost = 0;

		// let's see HOW MANY ROWS we need to buy and the amount of slots that we win

		// how many rows we have and then, after the next compute, the number of rows we want to have
		int ROWS_HAVE = ((int)Size - defaultInventorySlots) / minimumInventoryRowSize;
		int ROWS_OVERFLOW = 0;

		if((increase % minimumInventoryRowSize) != 0)
			++ROWS_OVERFLOW;

		int ROWS_WANT = (((int)Size - defaultInventorySlots) + increase) / minimumInventoryRowSize + ROWS_OVERFLOW;

		slots = (ROWS_WANT - ROWS_HAVE) * minimumInventoryRowSize;

		for (int i = ROWS_HAVE; i < ROWS_WANT; ++i)
		{
			// Row i is priced from entry i of the table, and rows past its end reuse the last
			// price, so the table must not be empty.
			cost += (StaticData.InventoryUpgradePrices.Data.Count > i) ? StaticData.InventoryUpgradePrices.Data[i].Cost : StaticData.InventoryUpgradePrices.Data[StaticData.InventoryUpgradePrices.Data.Count - 1].Cost;
		}

		return (ROWS_WANT - ROWS_HAVE);
	}
}
