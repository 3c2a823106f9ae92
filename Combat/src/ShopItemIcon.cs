/*
 * Represents one shop offer. It keeps the offer message and its indices, builds the item icon and
 * price label, and shows the offer's state. Changes to talents refresh the item icon. AnimateIn
 * hides the offer and restores its state after a delay plus a duration that depends on rarity.
 * SetBought marks the offer bought and also takes it out of the cart.
 */
using Ocean;
using Ocean.Data;
using Ocean.Proto;
using System.Collections;
using UnityEngine;

public class ShopItemIcon : MonoBehaviour {
	public BaseItemIcon m_itemIcon;
	public PriceLabel m_price;

	public ShopItem Msg {
		get;
		private set;
	}

	public uint ShopIndex {
		get;
		set;
	}

	public uint ItemIndex {
		get;
		set;
	}

	public Price Price {
		get {
			return m_price.Cost;
		}
	}

	public ResourceType.Type Resource {
		get;
		private set;
	}

	void Awake() {
		CrewController.OnTalentsChanged += OnTalentsChanged;
	}

	void OnDestroy() {
		CrewController.OnTalentsChanged -= OnTalentsChanged;
	}

	/// <summary>
	/// Any earlier item icon is destroyed first, so calling Prepare again replaces the icon rather
	/// than stacking a second one.
	/// </summary>
	public void Prepare(ShopItem msg, uint shopIndex, uint itemIndex) {
		Msg = msg;
		ShopIndex = shopIndex;
		ItemIndex = itemIndex;

		if (m_itemIcon != null) {
			Destroy(m_itemIcon.gameObject);
		}
		GetComponent<Draggable>().AlphaDragged = 1.0f;
		GetComponent<Draggable>().AlphaOriginal = 0.0f;

		m_itemIcon = BaseItemIcon.Create(msg.type);
		m_itemIcon.EnableDragging(false, 0.5f, 0.5f);
		m_itemIcon.transform.SetParent(transform, false);
		m_itemIcon.transform.SetAsFirstSibling();

		m_itemIcon.OpenInfoFromClick(ItemInfoDialog.Mode.Buy, this);

		// Only the first price entry is shown, and its amount is cast to int.
		m_price.Prepare((int)msg.price[0].amount, msg.price[0].type);

		SetState();
	}

	void OnTalentsChanged() {
		if (m_itemIcon != null) {
			m_itemIcon.Refresh();
		}
	}

	/// <summary>
	/// ENABLED removes any CanvasGroup, so the default look and input return; a bought offer is
	/// fully hidden and not clickable with no price shown; an unaffordable one is half transparent
	/// and not clickable. Other states leave things unchanged.
	/// </summary>
	void SetState() {
		if (Msg.state == ShopItem.State.ENABLED) {
			CanvasGroup cg = GetComponent<CanvasGroup>();
			if (cg != null) {
				Destroy(cg);
			}
			m_price.gameObject.SetActive(true);
		} else if (Msg.state == ShopItem.State.DISABLED_BOUGHT) {
			CanvasGroup cg = gameObject.GetOrAddComponent<CanvasGroup>();
			cg.alpha = 0;
			cg.blocksRaycasts = false;

			m_price.gameObject.SetActive(false);
		} else if (Msg.state == ShopItem.State.DISABLED_AFFORD) {
			CanvasGroup cg = gameObject.GetOrAddComponent<CanvasGroup>();
			cg.alpha = 0.5f;
			cg.blocksRaycasts = false;

			m_price.gameObject.SetActive(true);
		}
	}

	public void SetBought() {
		Msg.state = ShopItem.State.DISABLED_BOUGHT;
		SetState();

		if (SingletonBehaviour<ShoppingCartArea>.Instance.IsInShoppingCart(gameObject)) {
			SingletonBehaviour<ShoppingCartArea>.Instance.RemoveItem(this);
		}
	}

	/// <summary>
	/// The copy is prepared again, so it builds its own item icon in place of the one copied by
	/// Instantiate.
	/// </summary>
	public ShopItemIcon Clone() {
		GameObject go = Instantiate(gameObject);
		ShopItemIcon icon = go.GetComponent<ShopItemIcon>();
		icon.Prepare(Msg, ShopIndex, ItemIndex);

		return icon;
	}

	public void AnimateIn(float time) {
		CanvasGroup canvasGroup = gameObject.GetOrAddComponent<CanvasGroup>();
		canvasGroup.alpha = 0.0f;
		canvasGroup.blocksRaycasts = false;
		// The coroutine runs on the ShopController, so deactivating this object does not stop it.
		SingletonBehaviour<ShopController>.Instance.StartCoroutine(CoAnimate(time));
	}

	/// <summary>
	/// For example, rarity 3 gives 1 second, and categories other than item, perk and box give 0.
	/// </summary>
	public float AnimationDuration() {
		return RarityToDuration(GetItemRarity(m_itemIcon.TypeID));
	}

	IEnumerator CoAnimate(float offset) {
		yield return new WaitForSeconds(offset + AnimationDuration());
		SetState();
	}

	static int GetItemRarity(uint id) {
		switch (BaseItemRow.GetType(id)) {
			case BaseItemRow.ItemCategory.Item:
			return BaseItemRow.GetRow<ItemRow>(id).Rarity;
			case BaseItemRow.ItemCategory.Perk:
			return BaseItemRow.GetRow<PerkItemRow>(id).Rarity;
			case BaseItemRow.ItemCategory.Box:
			return BaseItemRow.GetRow<ItemBoxRow>(id).Rarity;
			default:
			return 0;
		}
	}

	/// <summary>
	/// Perks and all other non-item types get the fixed values 16 and 32; ShopUI uses this as its
	/// second sort key.
	/// </summary>
	public static int GetItemSlotCategory(uint id) {
		switch (BaseItemRow.GetType(id)) {
			case BaseItemRow.ItemCategory.Item:
			return (int)BaseItemRow.GetRow<ItemRow>(id).SlotCategory;
			case BaseItemRow.ItemCategory.Perk:
			return 16;
			
			default:
			return 32;
		}
	}

	/// <summary>
	/// Any rarity outside 1–5 gets no animation time.
	/// </summary>
	static float RarityToDuration(int rarity) {
		switch (rarity) {
			case 1:
				return 0.1f;
			case 2:
				return 0.25f;
			case 3:
				return 1.0f;
			case 4:
				return 2.0f;
			case 5:
				return 3.0f;
			default:
				return 0.0f;
		}
	}
}
