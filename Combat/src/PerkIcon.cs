/*
 * Builds perk icons from the PerkIcon prefab. The background sprite comes from the perk's rarity
 * and the icon sprite from the perk row. Every Create overload ends in the row-based one, and the
 * inventory overload also attaches the owned item. The click actions open a PerkInfoDialog, either
 * in a given mode or in Sell mode bound to a host item and a slot index.
 */
using UnityEngine;
using UnityEngine.UI;

public class PerkIcon : BaseItemIcon
{
	public PerkItemRow PerkData
	{
		get;
		protected set;
	}

	public Image m_background;

	public Image m_icon;

	public static PerkIcon Create(InventoryPerk item)
	{
		// Item is only set here, so icons built from a row or an ID have a null Item, and
		// PerkInfoDialog treats those as unowned.
		PerkIcon perkIcon = Create(item.PerkData);
		perkIcon.Item = item;
		return perkIcon;
	}

	public static PerkIcon Create(uint id)
	{
		return Create(BaseItemRow.GetRow<PerkItemRow>(id));
	}

	public static PerkIcon Create(PerkItemRow data)
	{
		GameObject prefab = Resources.Load<GameObject>("prefabs/PerkIcon");
		GameObject iconObject = Object.Instantiate(prefab);
		PerkIcon icon = iconObject.GetComponent<PerkIcon>();
		icon.PerkData = data;
		icon.m_background.sprite = LoadBackground(data);
		icon.m_icon.sprite = LoadIcon(data);
		icon.TypeID = data.ID;
		return icon;
	}

	public override void OpenInfoFromClick(ItemInfoDialog.Mode mode, ShopItemIcon shopicon)
	{
		SetClickAction(delegate
		{
			PerkInfoDialog perkInfoDialog = PerkInfoDialog.Create(this, mode, shopicon);
			perkInfoDialog.Show();
		});
	}

	public void OpenInfoFromClick(InventoryItem attachedTo, uint index)
	{
		SetClickAction(delegate
		{
			PerkInfoDialog perkInfoDialog = PerkInfoDialog.Create(this, ItemInfoDialog.Mode.Sell);
			perkInfoDialog.AttachedTo = attachedTo;
			perkInfoDialog.SlotIndex = index;
			perkInfoDialog.Show();
		});
	}

	private static Sprite LoadIcon(PerkItemRow entry)
	{
		return SceneAssets.GetOrDefault<Sprite>(entry.Icon);
	}

	private static Sprite LoadBackground(PerkItemRow entry)
	{
		// The asset key is a fixed prefix followed by the rarity. Get is used here, unlike the
		// GetOrDefault call for the icon.
		return SceneAssets.Get<Sprite>("items/perk_border_" + entry.Rarity);
	}
}
