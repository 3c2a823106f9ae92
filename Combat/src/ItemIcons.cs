/*
 * Item icons, built around a shared base that holds the type id, the inventory item and the slot.
 * The base's factories pick ItemIcon, ShipButton, PerkIcon or BoxIcon from the BaseItemRow
 * category and return null for any other category. It also has helpers for clicks, dragging and
 * rarity effects. ItemIcon loads its prefab, and Prepare fills the sprites from the ItemRow and
 * the locked marker from crew talents. PrepareOwned adds the level and perk icons placed near the
 * corners, and Refresh runs both again for owned icons or only Prepare otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Ocean.Data;

public abstract class BaseItemIcon : MonoBehaviour
{
	public InventoryItemBase Item { get; protected set; }
	public uint TypeID { get; protected set; }
	public ItemSlot Slot { get; set; }

	/// <summary>
	/// The Button is enabled only when there is an action, and old listeners are always cleared, so
	/// repeated calls do not stack.
	/// </summary>
	public void SetClickAction(UnityEngine.Events.UnityAction onClick)
	{
		GetComponent<Button>().enabled = (onClick != null);
		GetComponent<Button>().onClick.RemoveAllListeners();

		if (onClick != null)
		{
			GetComponent<Button>().onClick.AddListener(onClick);
		}
	}

	public void DisableDragging()
	{
		var draggable = GetComponent<Draggable>();

		if (draggable != null)
        {
			draggable.enabled = false;
        }
	}

    /// <summary>
    /// Unlike DisableDragging, this logs a warning when the Draggable component is missing.
    /// </summary>
    public void EnableDragging(bool isDraggable, float alphaOriginal, float alphaDragged)
    {
        var draggable = GetComponent<Draggable>();

        if (draggable != null)
        {
            draggable.enabled = isDraggable;
            draggable.AlphaOriginal = alphaOriginal;
            draggable.AlphaDragged = alphaDragged;
        }
        else
        {
            Debug.LogWarning("Trying to set " + name +" draggable but it does not have Draggable component");
        }
    }

	/// <summary>
	/// An unknown category returns null, so callers must check the result.
	/// </summary>
	public static BaseItemIcon Create(uint id)
	{
		switch(BaseItemRow.GetType(id))
		{
		case BaseItemRow.ItemCategory.Item:
			return ItemIcon.Create(id);
		case BaseItemRow.ItemCategory.Ship:
			return ShipButton.Create(id);
		case BaseItemRow.ItemCategory.Perk:
			return PerkIcon.Create(id);
		case BaseItemRow.ItemCategory.Box:
			return BoxIcon.Create(id);
		default:
			return null;
		}
	}

	public static BaseItemIcon Create(string id)
	{
		switch(BaseItemRow.GetType(id))
		{
		case BaseItemRow.ItemCategory.Item:
			return ItemIcon.Create(BaseItemRow.GetRow<ItemRow>(id));
		case BaseItemRow.ItemCategory.Ship:
			// The ship is created with no inventory ship and no ships area.
			return ShipButton.Create(BaseItemRow.GetRow<ShipRow>(id), (InventoryShip)null, (ShipsArea)null);
		case BaseItemRow.ItemCategory.Perk:
			return PerkIcon.Create(BaseItemRow.GetRow<PerkItemRow>(id));
		case BaseItemRow.ItemCategory.Box:
			return BoxIcon.Create(BaseItemRow.GetRow<ItemBoxRow>(id));
		default:
			return null;
		}
	}

    public virtual void OpenInfoFromClick(ItemInfoDialog.Mode mode, ShopItemIcon shopicon = null) { }

	public virtual void Refresh(){}

    /// <summary>
    /// The resource path comes from the row's rarity and the size; rarity 3 with size 2 loads
    /// "effects/items/Glow_3_2".
    /// </summary>
    public GameObject LoadGlowEffect(int size)
    {
        int rarity = BaseItemRow.GetRow<BaseItemRow>(TypeID).Rarity;
        return Instantiate(Resources.Load<GameObject>("effects/items/Glow_" + rarity + "_" + size));
    }

    public GameObject LoadOpenEffect()
    {
        int rarity = BaseItemRow.GetRow<BaseItemRow>(TypeID).Rarity;
        return Instantiate(Resources.Load<GameObject>("effects/items/BoxOpen_" + rarity));
    }
}

public class ItemIcon : BaseItemIcon
{
	public Image m_background;
	public Image m_icon;
	public Image m_border;
	public Image m_tier;
    public Image m_levelBG;
	public Text m_level;
	public GameObject m_locked;

	private PerkIcon[] m_perks; //Only valid after prepared as owned!

	public ItemRow ItemData { get; protected set; }

	/// <summary>
	/// Builds the icon from the row's data, then applies the owned state.
	/// </summary>
	public static ItemIcon Create(InventoryItem item)
	{
		var itemIcon = Create(item.ItemData);
		itemIcon.PrepareOwned(item);
		return itemIcon;
	}

	public static ItemIcon Create(uint id)
	{
		return Create(BaseItemRow.GetRow<ItemRow>(id));
	}

	public static ItemIcon Create(ItemRow data)
	{
		var prefab = Resources.Load<GameObject>("prefabs/ItemIcon");
		var go = Instantiate(prefab);

		var icon = go.GetComponent<ItemIcon>();
		icon.Prepare(data);

		return icon;
	}

	private void Prepare(ItemRow data)
	{
		TypeID = data.ID;
		ItemData = data;
		m_background.sprite = LoadBackground(data);
		m_icon.sprite = LoadIcon(data);
		m_border.sprite = LoadBorder(data);

		// The tier badge is shown only when Evolution is above 1.
		if (data.Evolution > 1)
		{
			m_tier.gameObject.SetActive(true);
			m_tier.sprite = LoadEvolution(data);
		}
		else
		{
			m_tier.gameObject.SetActive(false);
		}

        // The level background is hidden for unowned icons; PrepareOwned shows it again.
        m_levelBG.gameObject.SetActive(false);
		// The locked marker is shown when any talent requirement is missing, and
		// IsTalentRequirementsMet reads this marker later.
		m_locked.SetActive(!CalculateIsTalentRequirementsMet());
	}

	private void PrepareOwned(InventoryItem item)
	{
		Item = item;
        m_levelBG.gameObject.SetActive(true);
        m_levelBG.sprite = LoadLevelBG(item.ItemData);
		m_level.text = item.Level + "";

		// Skipped when there are no old perks and no new ones; otherwise the old perk icons are
		// destroyed and rebuilt, so repeated calls do not pile up icons.
		if (m_perks != null || item.Perks.Count > 0)
		{
			// Clean old perks
			if (m_perks != null)
			{
				for (int i = 0; i < m_perks.Length; ++i)
					GameObject.Destroy(m_perks[i].gameObject);
			}

			// Stays null when the item has no perks, so a later call with no perks skips the
			// block.
			m_perks = item.Perks.Count > 0 ? new PerkIcon[item.Perks.Count] : null;

			// Create new perks
			for (int i = 0; i < item.Perks.Count; ++i)
			{
				m_perks[i] = PerkIcon.Create(item.Perks[i]);
				m_perks[i].DisableDragging();
				var child = m_perks[i].transform as RectTransform;
				var parent = transform as RectTransform;
				child.SetParent(parent, false);

				var perkSlotCenterDistance = 0.3515625f;
				var perkIconSpace = 0.17578125f;
				// The offset 0.5 ± 0.3515625 gives 0.1484375 or 0.8515625. Perk 0 lands at
				// bottom-left, 1 at top-left, 2 at top-right and 3 at bottom-right. With
				// ±0.17578125, perk 0 spans anchors from -0.02734375 to 0.32421875, and the zero
				// offsets make its rect fill those anchors.
				var ownPosition = new Vector2(i < 2 ? 0.5f - perkSlotCenterDistance : 0.5f + perkSlotCenterDistance, i == 0 || i == 3 ? 0.5f - perkSlotCenterDistance : 0.5f + perkSlotCenterDistance);
				child.anchorMin = new Vector2(ownPosition.x - perkIconSpace, ownPosition.y - perkIconSpace);
				child.anchorMax = new Vector2(ownPosition.x + perkIconSpace, ownPosition.y + perkIconSpace);
				child.offsetMax = child.offsetMin = new Vector2(0.0f, 0.0f);
			}

			// The locked overlay is moved last so it draws above the perk icons.
			m_locked.transform.SetAsLastSibling();
		}
	}

	public override void Refresh()
	{
		if (Item != null)
		{
			// Prepare runs again first, resetting the sprites and hiding the level background, and
			// PrepareOwned then restores the owned state.
			var inventoryItem = Item as InventoryItem;
			Prepare(inventoryItem.ItemData);
			PrepareOwned(Item as InventoryItem);
		}
		else
		{
			Prepare(ItemData);
		}
	}

    /// <summary>
    /// Nothing opens right away; a later click creates and shows the info dialog.
    /// </summary>
    public override void OpenInfoFromClick(ItemInfoDialog.Mode mode, ShopItemIcon shopicon = null)
    {
        SetClickAction(() => ItemInfoDialog.Create(this, mode, shopicon).Show());
    }

	public static Sprite LoadIcon(ItemRow entry)
	{
		return SceneAssets.GetOrDefault<Sprite>(entry.Icon);
	}

	/// <summary>
	/// The background sprite follows the slot category, and any other category gives a null sprite.
	/// </summary>
	public static Sprite LoadBackground(ItemRow entry)
	{
		switch (entry.SlotCategory)
		{
		case ItemSlotCategory.Ctg.Attack:
			return SceneAssets.Get<Sprite>("items/item_bg_attack");
		case ItemSlotCategory.Ctg.Control:
			return SceneAssets.Get<Sprite>("items/item_bg_control");
		case ItemSlotCategory.Ctg.Defence:
			return SceneAssets.Get<Sprite>("items/item_bg_defence");
		case ItemSlotCategory.Ctg.Passive:
			return SceneAssets.Get<Sprite>("items/item_bg_passive");
		default:
			return null;
		}
	}

	public static Sprite LoadBorder(ItemRow entry)
	{
		return SceneAssets.Get<Sprite>("items/item_border_" + entry.Rarity);
	}

	public static Sprite LoadEvolution(ItemRow entry)
	{
		return SceneAssets.Get<Sprite>("items/item_tier_" + entry.Evolution);
	}

	public static Sprite LoadLevelBG(ItemRow entry)
	{
       return SceneAssets.Get<Sprite>("items/item_level_bg_" + entry.Rarity);
	}

    /// <summary>
    /// Reports the marker as set by the last Prepare; it does not check the talents again.
    /// </summary>
    public bool IsTalentRequirementsMet()
    {
        return !m_locked.activeSelf;
    }

    /// <summary>
    /// Every id in TalentRequirements must be in UniqueTalents; an empty list counts as met.
    /// </summary>
    private bool CalculateIsTalentRequirementsMet()
    {
        foreach (var id in ItemData.TalentRequirements)
        {
            if (!CrewController.UniqueTalents.Contains(id))
            {
                return false;
            }
        }

        return true;
    }
}
