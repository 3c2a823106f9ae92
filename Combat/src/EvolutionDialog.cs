/*
 * Shows an item next to the item it evolves into, with the material icons between them, and sends
 * an Evolution request once the price is paid. Prepare finds the evolution row whose source is
 * this item and picks distinct inventory items as materials. It enables the evolve button only
 * when every material was found. The dialog pops itself when an EvolutionResult arrives.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Ocean;
using Ocean.Data;
using Ocean.Proto;
using Vector3 = UnityEngine.Vector3;

public class EvolutionDialog : Dialog
{
	public ItemIcon m_icon;
	public TextLocalizer m_name;
	public TextLocalizer m_rarity;
	public TextLocalizer m_type;
	public TextLocalizer m_level;
	public TextLocalizer m_dps;

	public ItemIcon m_iconEvo;
	public TextLocalizer m_nameEvo;
	public TextLocalizer m_rarityEvo;
	public TextLocalizer m_typeEvo;
	public TextLocalizer m_levelEvo;
	public TextLocalizer m_dpsEvo;

	public Transform m_materials;
	public GameObject m_plusTemplate;
	public GameObject m_equalsTemplate;

	public CanvasGroup m_evolveButton;
	public PriceLabel m_evolvePrice;

	public GameObject m_dimming;

	EvolutionRow m_evolutionRow;
	InventoryItem m_item;
	List<uint> m_materialItems = new List<uint>();

	public static EvolutionDialog Create(ItemIcon icon)
	{
		EvolutionDialog dialog = Dialog.GetInstance<EvolutionDialog>(SingletonBehaviour<DialogAssets>.Instance.EvolutionDialog);
		dialog.Prepare(icon);
		return dialog;
	}

	void Prepare(ItemIcon icon)
	{
		try
		{
			m_item = icon.Item as InventoryItem;
			// If a lookup throws FindSingleException, the catch below disables the evolve button
			// and the remaining steps, including the price, are skipped.
			m_evolutionRow = StaticData.Evolution.Data.Single(r => r.SourceID == icon.ItemData.IDText);
			PrepareCurrentItem(m_item);
			PrepareEvolutionMaterials(m_item);
			PrepareNewItem();
			// The button is interactable only when one distinct inventory item was found for each
			// required material. For example, three materials with two found leaves it disabled.
			UIUtils.SetInteractable(m_evolveButton, m_materialItems.Count == m_evolutionRow.Materials.Length);
			m_evolvePrice.Prepare((int) m_evolutionRow.Price, m_evolutionRow.Currency);
		}
		catch (FindSingleException)
		{
			m_evolveButton.interactable = false;
		}
	}

	void PrepareCurrentItem(InventoryItem item)
	{
		ItemRow row = item.ItemData;
		// The placeholder icon is replaced by one built from the real item, at the placeholder's
		// world position.
		Vector3 iconPosition = m_icon.transform.position;
		Destroy(m_icon.gameObject);
		m_icon = ItemIcon.Create(item);
		m_icon.transform.SetParent(transform, false);
		m_icon.transform.position = iconPosition;
		m_icon.DisableDragging();

		m_name.TextID = row.Name;
		m_rarity.TextID = ItemInfoDialog.GetRarityName(row.Rarity);
		m_rarity.Text.color = ItemInfoDialog.GetRarityColor(row.Rarity);
		m_type.TextID = row.Category;

		m_level.SetArguments(item.Level, item.MaxLevel);

		// The damage stat is cut to an integer when the row asks for it. The shown DPS is that
		// damage divided by unit_amount, cast to int; for example, a truncated damage of 45 over 3
		// units shows 15.
		float dpsValue = ItemSystem.ComputeStatEx(PerksAttribute.Attribute.damage, item).Value.FinalValue;
		if (row.TruncateToInteger)
			dpsValue = (int) dpsValue;
		
		// DPS is shown only for starter-class characters.
		m_dps.gameObject.SetActive(row.Type == ItemType.Type.CHARACTER && row.SlotCategory == ItemSlotCategory.Ctg.STARTERCLASS);
		if (m_dps.gameObject.activeSelf)
			m_dps.SetArguments((int) (dpsValue / ItemSystem.ComputeStat(item, PerksAttribute.Attribute.unit_amount)));
	}

	void PrepareEvolutionMaterials(InventoryItem item)
	{
		m_materialItems.Clear();
		m_materials.DestroyChildren();
		GameObject plus = Instantiate(m_plusTemplate);
		plus.transform.SetParent(m_materials, false);
		plus.SetActive(true);
		for (int i = 0; i < m_evolutionRow.Materials.Length; ++i)
		{
			InventoryItemBase matItem = null;
			foreach (KeyValuePair<uint, InventoryItemBase> kv in SingletonBehaviour<InventoryController>.Instance.Items)
			{
				// Each material slot takes the first inventory item with a matching ID that is
				// neither the item being evolved nor already picked. Two slots with the same ID
				// therefore need two separate items.
				if (kv.Value.BaseData.IDText == m_evolutionRow.Materials[i] &&
					item.TemporaryID != kv.Key &&
					!m_materialItems.Contains(kv.Key))
				{
					matItem = kv.Value;
					m_materialItems.Add(kv.Key);
					break;
				}
			}

			if (matItem != null)
			{
				BaseItemIcon icon = matItem.CreateIcon();
				icon.DisableDragging();
				icon.transform.SetParent(m_materials, false);
				icon.OpenInfoFromClick(ItemInfoDialog.Mode.View, null);
			}
			else
			{
				BaseItemIcon icon = BaseItemIcon.Create(m_evolutionRow.Materials[i]);
				icon.DisableDragging();
				icon.transform.SetParent(m_materials, false);
				// A material that isn't in the inventory is still shown, at half opacity, and adds
				// no ID to m_materialItems.
				icon.gameObject.AddComponent<CanvasGroup>().alpha = 0.5f;
				icon.OpenInfoFromClick(ItemInfoDialog.Mode.View, null);
			}
		}
		GameObject equals = Instantiate(m_equalsTemplate);
		equals.transform.SetParent(m_materials, false);
		equals.SetActive(true);
	}

	void PrepareNewItem()
	{
		ItemRow evolvedRow = BaseItemRow.GetRow<ItemRow>(m_evolutionRow.TargetID);
		// The evolved item's max level is the length of its XP curve's value array, and it is
		// shown as starting at level 1.
		int maxLevel = StaticData.XPCurves.Data.Single(r => r.CurveID == evolvedRow.CurveID).Values.Length;
		Vector3 iconPosition = m_iconEvo.transform.position;
		Destroy(m_iconEvo.gameObject);
		m_iconEvo = ItemIcon.Create(evolvedRow);
		m_iconEvo.transform.SetParent(transform, false);
		m_iconEvo.transform.position = iconPosition;
		m_iconEvo.DisableDragging();
		m_iconEvo.OpenInfoFromClick(ItemInfoDialog.Mode.View);

		m_nameEvo.TextID = evolvedRow.Name;
		m_rarityEvo.TextID = ItemInfoDialog.GetRarityName(evolvedRow.Rarity);
		m_rarityEvo.Text.color = ItemInfoDialog.GetRarityColor(evolvedRow.Rarity);
		m_typeEvo.TextID = evolvedRow.Category;

		m_levelEvo.SetArguments(1, maxLevel);

		ItemSystem.Stat? maybeStats = ItemSystem.ComputeStatEx(PerksAttribute.Attribute.damage, null, evolvedRow.ID);
		ItemSystem.Stat stats = maybeStats.Value;
		float dps = stats.FinalValue;
		if (evolvedRow.TruncateToInteger)
			dps = (int) dps;
		
		m_dpsEvo.gameObject.SetActive(evolvedRow.Type == ItemType.Type.CHARACTER && evolvedRow.SlotCategory == ItemSlotCategory.Ctg.STARTERCLASS);
		if (m_dpsEvo.gameObject.activeSelf)
		{
			// The evolved item's unit count is computed from its row ID alone, with no inventory
			// item.
			maybeStats = ItemSystem.ComputeStatEx(PerksAttribute.Attribute.unit_amount, null, evolvedRow.ID, 0);
			stats = maybeStats.Value;
			float count = stats.FinalValue;
			m_dpsEvo.SetArguments((int) (dps / count));
		}
	}

	void OnEnable()
	{
		// The result listener and the dimming exist only while the dialog is enabled; OnDisable
		// removes every listener this object registered.
		RealtimeConnection.AddListener<EvolutionResult>(OnEvolutionResult);
		m_dimming.SetActive(true);
	}

	void OnDisable()
	{
		RealtimeConnection.RemoveListenersForTarget(this);
		m_dimming.SetActive(false);
	}

	public void EvolveClicked()
	{
		// The request is sent from the callback passed to OceanResources.Spend with
		// m_evolvePrice.Cost. It carries the item's temporary ID, the evolution ID and the chosen
		// material IDs.
		OceanResources.Spend(delegate
		{
			Evolution msg = new Evolution();
			msg.item_id = m_item.TemporaryID;
			msg.evolution_id = m_evolutionRow.EvolutionID;
			msg.feed.AddRange(m_materialItems);
			RealtimeConnection.Send(msg, Ocean.Proto.Channel.Semantic.RELIABLE);
		}, null, m_evolvePrice.Cost);
	}

	private void OnEvolutionResult(EvolutionResult msg)
	{
		// Any EvolutionResult pops the dialog, whatever its content.
		Pop();
	}
}
