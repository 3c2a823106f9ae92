/*
 * Keeps the latest shop sent by the server and raises OnChanged when it arrives. It also wraps
 * shop actions: buying, selling, hurrying the shop with currency or an ad, and marking it seen.
 * Purchases pass through a tutorial guard, an inventory space check and a currency spend before
 * any request is sent. When a buy result names a single box, space for its contents is checked
 * before the opening dialog is shown.
 */
using UnityEngine;
using System;
using Ocean;
using Ocean.Proto;
using Ocean.Data;

public class ShopController : SingletonBehaviour<ShopController>
{
	public delegate void ChangedAction();

	public static event ChangedAction OnChanged;

	public static Shop Shop
	{
		get;
		private set;
	}

	void Start()
	{
		RealtimeConnection.AddListener<Shop>(OnShop);
		RealtimeConnection.AddListener<BuyResult>(OnBuyResult);
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		RealtimeConnection.RemoveListenersForTarget(this);
	}

	void OnShop(Shop msg)
	{
		Shop = msg;
		if (OnChanged != null)
		{
			OnChanged();
		}
	}
		
	/// <summary>
	/// Acts only when exactly one item id comes back. That id must already be in the inventory, and
	/// items that are not boxes are ignored.
	/// </summary>
	void OnBuyResult(BuyResult msg)
	{
		if(msg.transient_id.Count == 1)
		{
			InventoryBox box = InventoryController.Instance.Items[msg.transient_id[0]] as InventoryBox;
			if(box != null)
			{
				InventoryController.Instance.OutOfInventoryCheck(box.BoxData.InventoryNeed, delegate()
				{
					BoxOpeningDialog.Create(box).Show();
				},
				null);
			}
		}
	}

	public void SetSeen()
	{
		// Shop must have been received first; the flag is set locally as well as sent to the
		// server.
		Shop.seen = true;
		RealtimeConnection.Send<ShopSeen>(null);
	}

	public void Hurry(Price price, Dialog.EventHandler success, Dialog.EventHandler failure = null)
	{
		OceanResources.Spend(delegate()
		{
			RealtimeConnection.Send<HurryShop>(null);

			if (success != null)
			{
				success();
			}
		}, failure, price);
	}

	/// <summary>
	/// Mutes music and effects for the ad. OnAdHidden unmutes both, and OnFreeShopSkip sends the
	/// free skip request.
	/// </summary>
	public void FreeHurry()
	{
		// 	Watching ad now, mute
        if (SingletonPersistentBehaviour<AudioSettings>.Instance != null)
        {
            SingletonPersistentBehaviour<AudioSettings>.Instance.MuteMusic(true);
            SingletonPersistentBehaviour<AudioSettings>.Instance.MuteEffects(true);
        }

		Ads.Instance.WatchShopSkip(OnFreeShopSkip, OnAdHidden);
	}

	void OnAdHidden()
	{
		if(SingletonPersistentBehaviour<AudioSettings>.Instance != null)
        {
            SingletonPersistentBehaviour<AudioSettings>.Instance.MuteMusic(false);
            SingletonPersistentBehaviour<AudioSettings>.Instance.MuteEffects(false);
        }
	}

	void OnFreeShopSkip()
	{
		RealtimeConnection.Send<FreeShopSkip>(null);
	}

	/// <summary>
	/// A reused buffer for days, hours, minutes and seconds, paired by position with the localized
	/// format keys below.
	/// </summary>
	static int[] sm_values = new int[] { 0, 0, 0, 0 };
	static string[] sm_formats = new string[] {"DURATION_DAY", "DURATION_HOUR", "DURATION_MIN", "DURATION_SEC"};
	/// <summary>
	/// Shows the largest non-zero unit, plus the next unit when that is also non-zero. For example,
	/// 3725 s gives 1 hour and 2 minutes with the seconds dropped, 3605 s gives hours only, and 0
	/// falls through to the seconds format with 0.
	/// </summary>
	static public string DurationToString(int seconds)
	{
		TimeSpan span = TimeSpan.FromSeconds(seconds);

		sm_values[0] = span.Days;
		sm_values[1] = span.Hours;
		sm_values[2] = span.Minutes;
		sm_values[3] = span.Seconds;

		for(int i = 0; i < sm_values.Length; ++i)
		{
			if(sm_values[i] != 0)
			{
				if(i < sm_values.Length-1 && sm_values[i+1] != 0)
				{
					return string.Format(Singleton<Localization>.Instance.Get(sm_formats[i]), sm_values[i]) + ' ' + string.Format(Singleton<Localization>.Instance.Get(sm_formats[i+1]), sm_values[i+1]);
				}
				else
				{
					return string.Format(Singleton<Localization>.Instance.Get(sm_formats[i]), sm_values[i]);
				}
			}
		}

		return string.Format(Singleton<Localization>.Instance.Get(sm_formats[(sm_formats.Length - 1)]), sm_values[(sm_values.Length - 1)]);
	}

	static public void BuyItem(ShopItemIcon item)
	{
		// During the tutorial, any item other than the tutorial item that costs more than zero is
		// refused with a message.
		if(HubTutorialFlow.CurrentState != HubTutorialFlow.State.INACTIVE && item.m_itemIcon.TypeID != HubTutorialFlow.TUTORIAL_ITEM &&
			item.Price.Value > 0)
		{
			ConfirmationDialog saveMoneyDialog = ConfirmationDialog.Create();
			saveMoneyDialog.SetText("TUTORIAL_HUB_SAVE_MONEY");
			saveMoneyDialog.SetButtonText("MB_OK");
			saveMoneyDialog.SetOk(delegate()
			{
				DialogManager.Instance.CloseCurrent();
			});
			saveMoneyDialog.Show();
		}
		else
		{
			// Needs one free slot. The item is marked bought and the request sent only after the
			// spend succeeds.
			InventoryController.Instance.OutOfInventoryCheck(1, delegate()
			{
				OceanResources.Spend(delegate()
				{
					item.SetBought();
					DialogManager.Instance.PopAllDialogs();

					Ocean.Proto.BuyItem buyItem = new Ocean.Proto.BuyItem();
					Ocean.Proto.BuyItem.Purchase purchase = new BuyItem.Purchase();
					purchase.shop_index = item.ShopIndex;
					purchase.item_index = item.ItemIndex;
					buyItem.items.Add(purchase);

					RealtimeConnection.Send(buyItem);
				}, null, item.Price);
			},
			null);
		}
	}

	static public void SellItem(InventoryItemBase item)
	{
		// The tutorial item cannot be sold while the tutorial is running.
		if(HubTutorialFlow.CurrentState != HubTutorialFlow.State.INACTIVE &&
			item.TypeID == HubTutorialFlow.TUTORIAL_ITEM)
		{
			ConfirmationDialog saveCannonDialog = ConfirmationDialog.Create();
			saveCannonDialog.SetText("TUTORIAL_HUB_SAVE_CANNON");
			saveCannonDialog.SetButtonText("MB_OK");
			saveCannonDialog.SetOk(delegate()
			{
				DialogManager.Instance.CloseCurrent();
			});
			saveCannonDialog.Show();
		}
		else
		{
			ConfirmationDialog dialog = ConfirmationDialog.Create();
			dialog.SetText("MI_SELL_CONFIRMATION", Singleton<Localization>.Instance.Get(item.BaseData.Name));
			dialog.SetButtonText("MB_SELL");
			dialog.ShowPrice(true);
			dialog.m_price.Prepare((int)item.BaseData.SellPrice, item.BaseData.BuyCurrency, true);
			dialog.SetOk(delegate()
			{
				DialogManager.Instance.PopAllDialogs();
				RealtimeConnection.Send(new Ocean.Proto.SellItem { transient_id = item.TemporaryID });
			});
			dialog.Show();
		}
	}

}
