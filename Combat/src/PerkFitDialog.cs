/*
 * Shows an item's details and its perk slots so perks can be placed and fitted. Create builds the
 * dialog from an icon: it rebuilds the icon, fills in stats, adds one slot per perk slot and
 * disables inventory perks that don't match the item's group. Each frame, the fit button is
 * enabled only when a new perk has been placed. SlotPerks sends one SlotPerk request per new perk.
 * Popped resumes the draggables and re-enables the inventory.
 */
using UnityEngine;
using Ocean;
using Ocean.Data;
using Ocean.Proto;

public class PerkFitDialog : Dialog
{
	public ItemIcon m_icon;
	public TextLocalizer m_name;
	public TextLocalizer m_rarity;
	public TextLocalizer m_type;
	public TextLocalizer m_level;
	public Attributebar m_levelBar;
	public Attributebar m_attributeBar;
	public TextLocalizer m_dps;
	public UnityEngine.UI.Image m_attributeBarImage;

	public GameObject m_perkSlotPrefab;
	public Transform m_perks;
	public CanvasGroup m_fitPerksButton;
	public GameObject m_dimming;

	InventoryItem m_item;

	public static PerkFitDialog Create(ItemIcon icon)
	{
		PerkFitDialog instance = GetInstance<PerkFitDialog>(SingletonBehaviour<DialogAssets>.Instance.PerkFitDialog);
		instance.Prepare(icon);
		return instance;
	}

	private void Prepare(ItemIcon icon)
	{
		m_item = icon.Item as InventoryItem;

		m_perks.DestroyChildren();
		// The replacement icon takes the old icon's position so the layout is unchanged.
		var position = m_icon.transform.position;
		Destroy(m_icon.gameObject);

		m_icon = ItemIcon.Create(m_item);
		m_icon.transform.SetParent(transform, false);
		m_icon.transform.position = position;
		m_icon.DisableDragging();
		
		var row = m_item.ItemData;
		m_name.TextID = row.Name;
		m_rarity.TextID = ItemInfoDialog.GetRarityName(row.Rarity);
		m_rarity.Text.color = ItemInfoDialog.GetRarityColor(row.Rarity);
		m_type.TextID = row.Category;
		var level = m_item.Level;
		m_level.SetArguments(level, m_item.MaxLevel);
		if (!m_item.IsMaxLevel)
		{
			m_levelBar.SetValues(m_item.LevelXP, 0, m_item.LevelXPMax, Localization.Instance.Get("MI_ITEMINFO_XP_BAR"));
		}
		else
		{
			// At max level, the bar is shown full (1 of 1) with the maxed label.
			m_levelBar.SetValues(1, 0, 1, Localization.Instance.Get("MI_ITEMINFO_XP_MAXED"));
		}
		
		var defense = ItemSystem.ComputeStat(PerksAttribute.Attribute.MainFunction, m_item).Value;
		var defenseMax = ItemSystem.ComputeStat(PerksAttribute.Attribute.MainFunction, m_item, null, int.MaxValue).Value;
		// Truncation drops fractions, so 12.7 shows as 12.
		if(row.TruncateToInteger) {
			defense = (int)defense;
			defenseMax = (int)defenseMax;
		}
		m_attributeBar.SetValues(defense, defenseMax, row.ValueGroupMax, Localization.Instance.Get(row.ValueName));
		m_attributeBarImage.sprite = SceneAssets.GetOrDefault<Sprite>(row.ValueIcon);
		
		m_dps.gameObject.SetActive(row.Type == ItemType.Type.SKILL && row.SlotCategory == ItemSlotCategory.Ctg.MAIN);
		// Group stays null for items that are neither skill nor stats.
		string[] group = null;
		if (row.Type == ItemType.Type.SKILL)
		{
			var skill = SkillRow.Get(row.TypeID);
			// DPS is the main value divided by the cooldown; 120 over a 4-second cooldown shows
			// 30.
			m_dps.SetArguments((int)(defense / skill.Cooldown));
			group = skill.Group;
		}
		if (row.Type == ItemType.Type.STATS)
		{
			var stats = StatsRow.Get(row.TypeID);
			group = stats.Group;
		}
		
		// Each slot receives the item and its index, and the Update and SlotPerks loops compare
		// that index against Perks.Count.
		for (int i = 0; i < m_item.ItemData.PerkSlots; i++)
		{
			var go = Instantiate(m_perkSlotPrefab);
			var slot = go.GetComponent<PerkSlot>();
			slot.m_item = m_item;
			slot.Index = i;
			go.transform.SetParent(m_perks, false);
		}

		InventoryArea.Instance.DisableUncompatibleItemsAndPerks(BaseItemRow.ItemCategory.Perk, group);
	}
	
	void OnEnable() {
		m_dimming.SetActive(true);
	}
	
	void OnDisable() {
		m_dimming.SetActive(false);
	}

	void Update() {
		bool hasNewPerk = false;
		for(int i = 0; i < m_perks.childCount; ++i) {
			var icon = m_perks.GetChild(i).GetComponentInChildren<PerkIcon>();
			// Slots before Perks.Count count as already fitted, so only an icon at or past that
			// index is new. With one fitted perk, an icon in slot 1 enables the button.
			if (icon != null && i >= m_item.Perks.Count) {
				hasNewPerk = true;
				break;
			}
		}

		UIUtils.SetInteractable(m_fitPerksButton, hasNewPerk);
	}

	public void SlotPerks()
	{
		for (int i = 0; i < m_perks.childCount; ++i)
		{
			var icon = m_perks.GetChild(i).GetComponentInChildren<PerkIcon>();
			if (icon != null && i >= m_item.Perks.Count)
			{
				// One request is sent per new perk, naming the item as target and the perk as
				// source by their temporary ids.
				RealtimeConnection.Send(new SlotPerk() { target_id = m_item.TemporaryID, source_id = icon.Item.TemporaryID });
			}
		}
		Pop();
	}

	public override void Popped()
	{
		for (int i = 0; i < m_perks.childCount; ++i)
		{
			var draggable = m_perks.GetChild(i).GetComponentInChildren<Draggable>();
			if (draggable != null)
			{
				draggable.ResumeAncestor();
			}
		}

		var row = m_item.ItemData;
		// Uses the same group lookup as Prepare, so this enable call reverses the earlier disable.
		string[] group = null;
		if (row.Type == ItemType.Type.SKILL)
		{
			var skill = SkillRow.Get(row.TypeID);
			group = skill.Group;
		}
		if (row.Type == ItemType.Type.STATS)
		{
			var stats = StatsRow.Get(row.TypeID);
			group = stats.Group;
		}
		InventoryArea.Instance.EnableUncompatibleItemsAndPerks(BaseItemRow.ItemCategory.Perk, group);
	}
}
