/*
 * A detail dialog for one perk. Create reuses the dialog instance from DialogAssets and stores the
 * source icon, the mode and an optional shop icon. OnEnable then subscribes to inventory updates
 * and calls Prepare to fill every field. Prepare shows only the buy, sell or salvage group that
 * matches the mode. The button handlers buy through the shop icon, sell the source item, or spend
 * the salvage cost and send a salvage request, which needs AttachedTo and SlotIndex to be set
 * beforehand.
 */
using UnityEngine;
using UnityEngine.UI;

public class PerkInfoDialog : Dialog
{
	public TextLocalizer m_name;

	public TextLocalizer m_rarity;

	public TextLocalizer m_type;

	public Text m_value;

	public TextLocalizer m_valueText;

	public Image m_effectIcon;

	public TextLocalizer m_effectText;

	public Image m_skillGroupIcon;

	public TextLocalizer m_skillGroupText;

	public Image m_crewIcon;

	public PerkIcon m_icon;

	public TextLocalizer m_description;

	public GameObject m_sellGroup;

	public GameObject m_buyGroup;

	public GameObject m_salvageGroup;

	public PriceLabel m_buyPriceLabel;

	public PriceLabel m_sellPriceLabel;

	public PriceLabel m_salvagePriceLabel;

	/// <summary>
	/// This is set by PerkIcon's item-and-slot click action and read by SalvageClicked as the host
	/// item.
	/// </summary>
	public InventoryItem AttachedTo
	{
		get;
		set;
	}

	public uint SlotIndex
	{
		get;
		set;
	}

	private ItemInfoDialog.Mode m_mode;

	private ShopItemIcon m_shopIcon;

	private PerkIcon SourceItem
	{
		get;
		set;
	}

	public static PerkInfoDialog Create(PerkIcon icon, ItemInfoDialog.Mode mode, ShopItemIcon shopicon = null)
	{
		PerkInfoDialog instance = GetInstance<PerkInfoDialog>(SingletonBehaviour<DialogAssets>.Instance.PerkInfoDialog);
		instance.SourceItem = icon;
		instance.m_mode = mode;
		instance.m_shopIcon = shopicon;
		return instance;
	}

	private void OnEnable()
	{
		SingletonBehaviour<InventoryController>.Instance.OnItemUpdate.AddListener(OnItemUpdate);
		Prepare();
	}

	private void OnDisable()
	{
		// The controller instance can be null when this runs, so the unsubscribe step is skipped
		// in that case.
		if (SingletonBehaviour<InventoryController>.Instance != null)
		{
			SingletonBehaviour<InventoryController>.Instance.OnItemUpdate.RemoveListener(OnItemUpdate);
		}
	}

	private void OnItemUpdate(InventoryItemBase item)
	{
		// Only updates to the item behind this dialog's icon trigger a redraw.
		if (SourceItem != null && item == SourceItem.Item)
		{
			Prepare();
		}
	}

	private void Prepare()
	{
		// An icon with no item gets a temporary InventoryPerk built from its type ID, so the
		// fields below can be read the same way.
		InventoryPerk inventoryPerk = ((SourceItem.Item != null) ? (SourceItem.Item as InventoryPerk) : new InventoryPerk(new Ocean.Proto.Item
		{
			type = SourceItem.TypeID
		}));
		PerkItemRow perkData = inventoryPerk.PerkData;
		ItemPerksRow itemPerkData = inventoryPerk.ItemPerkData;
		m_name.TextID = itemPerkData.ItemName;
		m_rarity.TextID = ItemInfoDialog.GetRarityName(perkData.Rarity);
		m_rarity.Text.color = ItemInfoDialog.GetRarityColor(perkData.Rarity);
		m_type.TextID = "PERK_TYPE";
		// The old embedded icon is destroyed and replaced at the same world position by a fresh,
		// non-draggable icon for the current perk.
		Vector3 position = m_icon.transform.position;
		Object.Destroy(m_icon.gameObject);
		m_icon = PerkIcon.Create(inventoryPerk);
		m_icon.transform.SetParent(base.transform, worldPositionStays: false);
		m_icon.transform.position = position;
		m_icon.DisableDragging();
		// A value of 0.125 shown as a percentage becomes "+12.5%". Without percentage, -2 becomes
		// "-2" and 1.5 becomes "+1.5".
		m_value.text = itemPerkData.AttributeValue.Value.ToString(itemPerkData.ShowValueAsPercentage ? "+0.#%;-0.#%" : "+0.#;-0.#");
		m_valueText.TextID = itemPerkData.Description;
		m_effectText.TextID = itemPerkData.Name;
		m_effectIcon.sprite = SceneAssets.GetOrDefault<Sprite>(itemPerkData.Icon);
		m_skillGroupIcon.sprite = SceneAssets.GetOrDefault<Sprite>(itemPerkData.SkillGroupIcon);
		m_skillGroupText.TextID = itemPerkData.SkillGroupName;
		m_description.TextID = "PERK_GENERAL_INFO";
		m_buyGroup.SetActive(value: false);
		m_sellGroup.SetActive(value: false);
		m_salvageGroup.SetActive(value: false);
		switch (m_mode)
		{
		case ItemInfoDialog.Mode.Buy:
			m_buyGroup.SetActive(value: true);
			m_buyPriceLabel.Prepare(m_shopIcon.Price);
			break;
		case ItemInfoDialog.Mode.Sell:
			// A perk whose TemporaryID is zero shows the salvage price. Any other perk shows its
			// sell price, labelled as a gain.
			if (inventoryPerk.TemporaryID == 0)
			{
				m_salvageGroup.SetActive(value: true);
				m_salvagePriceLabel.Prepare(perkData.SalvagePrice, perkData.SalvageCurrency);
			}
			else
			{
				m_sellGroup.SetActive(value: true);
				// The sell price comes from the source icon's row, is truncated to int and is
				// labelled with the row's buy currency.
				m_sellPriceLabel.Prepare((int)SourceItem.PerkData.SellPrice, SourceItem.PerkData.BuyCurrency, gain: true);
			}
			break;
		}
	}

	public void BuyClicked()
	{
		ShopController.BuyItem(m_shopIcon);
	}

	public void SalvageClicked()
	{
		// Spend receives the cost held by the salvage label. Its callback closes all dialogs and
		// requests salvage of perk SlotIndex on AttachedTo.
		OceanResources.Spend(delegate
		{
			SingletonBehaviour<DialogManager>.Instance.PopAllDialogs();
			RealtimeConnection.Send(new Ocean.Proto.SalvagePerk
			{
				item_id = AttachedTo.TemporaryID,
				perk_index = SlotIndex
			});
		}, null, m_salvagePriceLabel.Cost);
	}

	public void SellClicked()
	{
		ShopController.SellItem(SourceItem.Item);
	}
}
