/*
 * Shows the current shop's offers in sorted order, the time left until the shop expires, the hurry
 * price and the hurry buttons. OnEnable subscribes to ShopController.OnChanged, builds the view,
 * and starts a loop that refreshes the timer and the free hurry button every second. Prepare
 * rebuilds only when the shop id differs from the one last shown. For an unseen shop, icons
 * animate in one after another, and both hurry buttons stay disabled until the animations finish.
 * OnDisable marks the shop seen and hides the notification.
 */
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using Ocean;
using Ocean.Data;
using Ocean.Proto;
using UnityEngine;

public class ShopUI : MonoBehaviour {
	public GameObject m_notification;
	public Transform m_items;
	public TextLocalizer m_timeRemaining;
	public PriceLabel m_hurryPrice;
	public GameObject m_shopOfferTemplate;
	public CanvasGroup m_freeHurryButton;
	public CanvasGroup m_hurryButton;

	/// <summary>
	/// MaxValue is the starting value, so the first Prepare always builds unless a shop really has
	/// this id.
	/// </summary>
	UInt32 m_currentShopID = UInt32.MaxValue;
	float m_hurryCostMultiplier;

	void Awake() {
		m_hurryPrice.Prepare(new Price(ResourceType.Type.HEALTH_CRYSTALS, 0));

		m_hurryCostMultiplier = StaticData.GetConfigFloat("SHOP_HURRY_MULTIPLIER");
	}

	void OnEnable() {
		ShopController.OnChanged += Prepare;

		Prepare();

		StartCoroutine(CoUpdateTimeRemaining());
	}

	void OnDisable() {
		ShopController.OnChanged -= Prepare;

		if (SingletonBehaviour<ShopController>.Instance != null) {
			SingletonBehaviour<ShopController>.Instance.SetSeen();
		}

		if (m_notification != null) {
			m_notification.SetActive(false);
		}
	}

	void Prepare() {
		Shop shop = ShopController.Shop;

		if (shop.id == m_currentShopID) {
			return;
		}

		UIUtils.SetInteractable(m_hurryButton, false);
		UIUtils.SetInteractable(m_freeHurryButton, false);

		m_currentShopID = shop.id;

		m_items.DestroyChildren();
		// Offers are sorted by price converted to a health-crystal float, then by slot category,
		// then by type id.
		IEnumerable<ShopItem> sortedItems = shop.items.OrderBy(r => OceanResources.ConvertToHCFloat(new Price(r.price[0].type, r.price[0].amount))).ThenBy(r => ShopItemIcon.GetItemSlotCategory(r.type)).ThenBy(r => r.type);

		float time = 0.0f;

		// Each animation starts after the total duration of those before it; for rarities 1 then
		// 3, the second starts at 0.1 s and the hurry buttons enable at 1.1 s.
		for (int i = 0; i < sortedItems.Count(); i++) {
			ShopItem itemmsg = sortedItems.ElementAt(i);

			// The index passed is the offer's position in the unsorted shop.items, not its place
			// on screen.
			ShopItemIcon icon = CreateShopOfferIcon(itemmsg, shop.id, (uint)shop.items.IndexOf(itemmsg));
			icon.transform.SetParent(m_items, false);

			if (!shop.seen) {
				icon.AnimateIn(time);
				time += icon.AnimationDuration();
			}
		}

		// For a seen shop, time stays 0 and the buttons re-enable without waiting out any
		// animation.
		SingletonBehaviour<ShopController>.Instance.StartCoroutine(EnableHurryButton(time));

		UpdateTimeRemaining();
		UpdateFreeHurryButton();
	}

	ShopItemIcon CreateShopOfferIcon(ShopItem itemmsg, UInt32 shopId, UInt32 itemIndex) {
		GameObject go = Instantiate(m_shopOfferTemplate);
		ShopItemIcon icon = go.GetComponent<ShopItemIcon>();
		icon.Prepare(itemmsg, shopId, itemIndex);
		go.SetActive(true);
		return icon;
	}

	IEnumerator CoUpdateTimeRemaining() {
		while (true) {
			UpdateTimeRemaining();
			UpdateFreeHurryButton();
			yield return new WaitForSeconds(1.0f);
		}
	}

	void UpdateTimeRemaining() {
		// Seconds left are rounded up and clamped at 0, and the hurry cost is recomputed from them
		// every second using the configured multiplier.
		int time = Mathf.Max(0, Mathf.CeilToInt(SingletonPersistentBehaviour<RealtimeConnection>.Instance.MakeFrame(ShopController.Shop.expiration_time).Time - SingletonPersistentBehaviour<RealtimeConnection>.Instance.Frame.Time));

		m_timeRemaining.SetArguments(ShopController.DurationToString(time));

		// Only the value changes; the resource type set in Awake is kept.
		Price cost = m_hurryPrice.Cost;
		cost.Value = OceanResources.TimeToHC(time, m_hurryCostMultiplier);
		m_hurryPrice.Prepare(cost);
	}

	void UpdateFreeHurryButton() {
		m_freeHurryButton.gameObject.SetActive(SingletonPersistentBehaviour<Ads>.Instance.HaveShopHurry && ShopController.Shop.free_shop_available);
	}

	/// <summary>
	/// The first callback disables both hurry buttons; the second does nothing.
	/// </summary>
	public void HurryClicked() {
		SingletonBehaviour<ShopController>.Instance.Hurry(m_hurryPrice.Cost, delegate {
			UIUtils.SetInteractable(m_hurryButton, false);
			UIUtils.SetInteractable(m_freeHurryButton, false);
		}, delegate { });
	}

	IEnumerator EnableHurryButton(float delay) {
		yield return new WaitForSeconds(delay);

		UIUtils.SetInteractable(m_hurryButton, true);
		UIUtils.SetInteractable(m_freeHurryButton, true);
	}

	public void FreeHurryClicked() {
		SingletonBehaviour<ShopController>.Instance.FreeHurry();
	}
}
