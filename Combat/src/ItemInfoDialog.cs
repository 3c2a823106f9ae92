/*
 * Shows a detail panel for one inventory item or shop entry: name, rarity, category, icon, level
 * and XP, main attribute, DPS, stats, crew icon, perk slots and the slot it fits. Create fetches
 * the shared dialog instance and stores the source icon, the mode and an optional shop icon.
 * OnEnable runs Prepare, which reads those fields to rebuild every widget. While enabled, the
 * panel listens for inventory item updates and rebuilds itself when the updated item is the one
 * shown. The mode picks which action group appears, and the button handlers pass the source item
 * or shop icon on to shop calls or other dialogs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Ocean.Data;
using Ocean.Proto;
using Vector2 = UnityEngine.Vector2;

public class ItemInfoDialog : Dialog
{
	public TextLocalizer m_name;
	public TextLocalizer m_rarity;
	public TextLocalizer m_type;
	public Transform m_slots;
	public ItemSlot m_slot;
	public TextLocalizer m_level;
	public Attributebar m_levelBar;
	public Attributebar m_attributeBar;
	public TextLocalizer m_dps;
	public Image m_attributeBarImage;
	public ItemIcon m_icon;
	public TextLocalizer m_description;
	public GameObject m_sellGroup;
	public GameObject m_buyGroup;
	public Transform m_fuseButton;
	public GameObject m_evolveButton;
	public GameObject m_statsIcon;
	public Transform m_stats;
	public GameObject m_statPrefab;
    public Image m_crewIcon;
	public Transform m_perks;
	public GameObject m_perkSlotPrefab;
	public GameObject m_perksIcon;
    public PriceLabel m_buyPriceLabel;
    public PriceLabel m_sellPriceLabel;

	private Mode m_mode;
    private ShopItemIcon m_shopIcon;

	/// <summary>
	/// Icon being described. Its Item may be null, in which case Prepare works from a fresh
	/// InventoryItem built from TypeID.
	/// </summary>
	private ItemIcon SourceItem { get; set; }

    /// <summary>
    /// Buy shows the shop price, Sell shows the sell price with fuse and evolve buttons, and View
    /// shows neither action group.
    /// </summary>
    public enum Mode
    {
        Buy = 0,
        Sell,
        View
    }


    /// <summary>
    /// The shop icon is read only in Buy mode, by Prepare for the price and by BuyClicked.
    /// </summary>
    public static ItemInfoDialog Create(ItemIcon icon, Mode mode, ShopItemIcon shopicon = null)
	{
        ItemInfoDialog dlg = Dialog.GetInstance<ItemInfoDialog>(SingletonBehaviour<DialogAssets>.Instance.ItemInfoDialog);
		
		dlg.SourceItem = icon;
		dlg.m_mode = mode;
        dlg.m_shopIcon = shopicon;
		return dlg;
	}

	void OnEnable()
	{
		// The listener is added on every enable and removed in OnDisable, so repeated show and
		// hide cycles do not stack handlers.
		SingletonBehaviour<InventoryController>.Instance.OnItemUpdate.AddListener(OnItemUpdate);
		Prepare();
	}

	void OnDisable()
	{
		if (SingletonBehaviour<InventoryController>.Instance != null)
			SingletonBehaviour<InventoryController>.Instance.OnItemUpdate.RemoveListener(OnItemUpdate);
	}

	private void OnItemUpdate(InventoryItemBase item)
	{
		// Compares by reference against the shown item, so updates to other items are ignored.
		if (SourceItem != null && item == SourceItem.Item)
			Prepare();
	}

    /// <summary>
    /// Rarities 1 to 5 get distinct colours; any other value falls back to the same white as rarity
    /// 1.
    /// </summary>
    public static Color GetRarityColor(int rarity)
    {
        switch (rarity)
        {
            case 1: return new Color32(255, 255, 255, 255);
            case 2: return new Color32(0, 255, 0, 255);
            case 3: return new Color32(0, 200, 255, 255);
            case 4: return new Color32(255, 145, 255, 255);
            case 5: return new Color32(255, 223, 51, 255);
            default: return new Color32(255, 255, 255, 255);
        }
    }

    /// <summary>
    /// Returns a localization key rather than display text; values outside 1 to 5 give
    /// RARITY_UNKNOWN.
    /// </summary>
    public static string GetRarityName(int rarity)
	{
		switch (rarity) {
        case 1: return "RARITY_COMMON";
        case 2: return "RARITY_UNCOMMON";
        case 3: return "RARITY_RARE";
        case 4: return "RARITY_EPIC";
        case 5: return "RARITY_LEGENDARY";
		default: return "RARITY_UNKNOWN";
		}
	}

	private void Prepare()
	{
        // Without a real inventory item, a new one is built from the type id alone, so level, XP
        // and stats can still be computed for display.
        InventoryItem item = SourceItem.Item != null
                           ? SourceItem.Item as InventoryItem
                           : new InventoryItem(new Ocean.Proto.Item{ type = SourceItem.TypeID });

		ItemRow data = item.ItemData;

		// Info Group
		m_name.TextID = data.Name;

		m_rarity.TextID = GetRarityName(data.Rarity);
		m_rarity.Text.color = GetRarityColor(data.Rarity);

		m_type.TextID = data.Category;

		// Replace icon
		var pos = m_icon.transform.position;
		// The old icon is replaced rather than updated. The new one is parented to the dialog root
		// and moved to the old world position.
		Destroy(m_icon.gameObject);
        if (SourceItem.Item != null)
        {
            m_icon = ItemIcon.Create(SourceItem.Item as InventoryItem);
        }
        else
        {
            m_icon = ItemIcon.Create(data.ID);
        }

		m_icon.transform.SetParent(transform, false);
		m_icon.transform.position = pos;
		m_icon.DisableDragging();

		// Description
		m_description.TextID = data.Description;

		// Attribute Bars
		var level = item.Level;
		m_level.SetArguments(level, item.MaxLevel);

		// At max level, the XP bar is drawn full as 1 of 1 with the maxed label.
		if (!item.IsMaxLevel)
			m_levelBar.SetValues(item.LevelXP, 0, item.LevelXPMax, Singleton<Localization>.Instance.Get("MI_ITEMINFO_XP_BAR"));
		else
			m_levelBar.SetValues(1, 0, 1, Singleton<Localization>.Instance.Get("MI_ITEMINFO_XP_MAXED"));

		// Both calls compute the main attribute. The second differs only by passing Int32.MaxValue
		// as the last argument, and its result is used as the bar's upper value.
		var current = ItemSystem.ComputeStatEx(PerksAttribute.Attribute.MainFunction, item, null, null).Value.FinalValue;
		var max = ItemSystem.ComputeStatEx(PerksAttribute.Attribute.MainFunction, item, null, Int32.MaxValue).Value.FinalValue;

		// Correct the min-max of truncated values so they look natural
		if(data.TruncateToInteger)
		{
			// For example, 12.7 and 19.4 become 12 and 19, so the bar and its label agree with the
			// integer display.
			current = (int)current;
			max = (int)max;
		}

		m_attributeBarImage.sprite = SceneAssets.GetOrDefault<Sprite>(data.ValueIcon);
		m_attributeBar.SetValues(current, max, data.ValueGroupMax, Singleton<Localization>.Instance.Get(data.ValueName));

		m_stats.DestroyChildren();

		// Weapon DPS
		m_dps.gameObject.SetActive(data.Type == ItemType.Type.Module && data.SlotCategory == ItemSlotCategory.Ctg.Attack);
		if (m_dps.gameObject.activeSelf)
		{
			m_dps.SetArguments((int)(current / ItemSystem.ComputeStat(item, PerksAttribute.Attribute.Frequency)));
		}

		// Stats
		m_statsIcon.SetActive(false);
		if (data.Type == ItemType.Type.Module)
			AddStats(item);

		// Crew Icon
        var crewIconSprite = SceneAssets.Get<Sprite>(data.CrewIcon);
        if (crewIconSprite != null)
        {
            m_crewIcon.enabled = true;
            m_crewIcon.sprite = crewIconSprite;
            // The sprite pivot is in pixels and is normalized by the rect size. For example, a
            // pivot of (32, 16) on a 64x64 sprite gives (0.5, 0.25).
            m_crewIcon.rectTransform.pivot = new Vector2(crewIconSprite.pivot.x/crewIconSprite.rect.width,crewIconSprite.pivot.y / crewIconSprite.rect.height);
            m_crewIcon.SetNativeSize();
        }
        else
        {
            m_crewIcon.enabled = false;
            m_crewIcon.sprite = null;
        }


        // Perk slots are rebuilt from scratch each time, one per data.PerkSlots, and are clickable
        // only in Sell mode.
        m_perks.DestroyChildren();
        m_perksIcon.SetActive(data.PerkSlots > 0);
		for (var i = 0; i < data.PerkSlots; i++)
		{
			var slotObject = Instantiate(m_perkSlotPrefab);
			var slot = slotObject.GetComponent<PerkSlot>();
			slot.m_item = item;
			slot.Index = i;

			slotObject.transform.SetParent(m_perks, false);
			slotObject.gameObject.SetActive(true);

			slot.SetClickable(m_mode == Mode.Sell);
		}

		// Item Slots Panel
		if (m_slot != null)
            Destroy(m_slot.gameObject);
		// A fresh slot for the item's category is created on every Prepare. It shows SlotCost and
		// is sized 80x80 with a shadow.
		m_slot = ItemSlot.Create(data.SlotCategory);
		m_slot.m_points.text = data.SlotCost.ToString();
		m_slot.m_points.gameObject.SetActive(true);

		var le = m_slot.gameObject.AddComponent<LayoutElement>();
		le.preferredWidth = 80;
		le.preferredHeight = 80;
		var shadow = m_slot.gameObject.AddComponent<Shadow>();
		shadow.effectDistance = new Vector2(-2, -2);

        m_slot.transform.SetParent(m_slots, false);
        m_slot.transform.SetAsLastSibling();
        

		// Both groups are hidden, then at most one is re-enabled; View leaves both hidden.
		m_buyGroup.SetActive(false);
		m_sellGroup.SetActive(false);
		switch (m_mode)
		{
		case Mode.Buy:
			m_buyGroup.SetActive(true);
            m_buyPriceLabel.Prepare(m_shopIcon.Price, false, false, false, false);
			break;
		case Mode.Sell:
			m_sellGroup.SetActive(true);

			// Fuse appears only below max level. Evolve appears only at max level, and only when
			// CanEvolve reports that an evolution exists.
			m_fuseButton.gameObject.SetActive(!item.IsMaxLevel);

			// Check if button needs to be activated
			var status = ItemSystem.CanEvolve(data);
			m_evolveButton.SetActive(item.IsMaxLevel && status != ItemSystem.EvolveStatus.NO_EVOLUTION);

            m_sellPriceLabel.Prepare((int)SourceItem.ItemData.SellPrice,SourceItem.ItemData.BuyCurrency, true, false, false, false);
			break;
		case Mode.View:
			break;
		}
	}

	/// <summary>
	/// Every AddStat call runs because of the non-short-circuit |=; the stats icon appears if any
	/// one of them added a row.
	/// </summary>
	private void AddStats(InventoryItemBase item)
	{
		bool any = false;

		any |= AddStat(item, PerksAttribute.Attribute.Frequency);
		any |= AddStat(item, PerksAttribute.Attribute.BatteryToHullRatio);
		any |= AddStat(item, PerksAttribute.Attribute.ShieldDamageMitigation);
		any |= AddStat(item, PerksAttribute.Attribute.HullRatioUponKill);
		any |= AddStat(item, PerksAttribute.Attribute.DrainRatioWhenAttacking);
		any |= AddStat(item, PerksAttribute.Attribute.BatteryRatioUponKill);

		if(any)
			m_statsIcon.SetActive(true);
	}

	/// <summary>
	/// Returns false and adds nothing when no stat is computed, or when a filtered attribute has a
	/// value that is not shown, such as zero for HullRatioUponKill or BatteryToHullRatio.
	/// </summary>
	private bool AddStat(InventoryItemBase item, PerksAttribute.Attribute attr)
	{
		var stat = ItemSystem.ComputeStatEx(attr, item, null, null);
		if (stat == null)
			return false;

		if (attr == PerksAttribute.Attribute.HullRatioUponKill && stat.Value.FinalValue == 0) return false;
		if (attr == PerksAttribute.Attribute.Antispam && stat.Value.FinalValue > 1) return false;
		if (attr == PerksAttribute.Attribute.BatteryToHullRatio && stat.Value.FinalValue == 0) return false;

		var obj = Instantiate(m_statPrefab);
		obj.GetComponent<Stat>().Prepare(item, attr, stat.Value);
		obj.transform.SetParent(m_stats, false);
		return true;
	}

	public void BuyClicked()
	{
        ShopController.BuyItem(m_shopIcon);
	}

	public void SellClicked()
	{
		ShopController.SellItem(SourceItem.Item);
	}

	public void FuseClicked()
	{
		FuseDialog.Create(SourceItem).Show();
	}

	public void EvolveClicked()
	{
		// A missing talent opens the talent requirement dialog instead of the evolution dialog;
		// every other status goes to the evolution dialog.
		if (ItemSystem.CanEvolve(SourceItem.ItemData) == ItemSystem.EvolveStatus.MISSING_TALENT) {
			TalentRequiredDialog.CreateEvolution(SourceItem).Show();
		} else {
			EvolutionDialog.Create(SourceItem).Show();
		}
	}

	public void FitPerksClicked()
	{
		PerkFitDialog.Create(SourceItem).Show();
	}
}
