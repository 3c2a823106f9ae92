/*
 * Drop target for item icons, bound to a context and index position in the inventory. Prepare
 * stores that position, the slot category and an optional FittingShip, then places the icon of any
 * inventory item already at that position. Inventory add, remove and update events for the same
 * position rebuild, clear or refresh the icon, and drag events light the highlight while a movable
 * icon is dragged. OnDrop classifies each drop with IsDropAllowed and then moves, swaps or returns
 * the icon, or shows an error dialog; moves and swaps are sent over RealtimeConnection. PlaceItem
 * reparents icons and moves slot-point costs between ship categories, and OnChanged tells
 * listeners after each change.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using Ocean.Data;
using Ocean.Proto;
using Vector2 = UnityEngine.Vector2;
using Resources = UnityEngine.Resources;


public class ItemSlot : MonoBehaviour, IDropHandler
{
#region Variables
	[EnumFlags] public ItemSlotCategory.Ctg m_slotCategory;
	public bool m_disableSlotCountAndTalentRequirement = false;
	public GameObject m_highlight;
	public Text m_points;

	/// <summary>
	/// Position compared by every inventory event handler; it stays at this value until Prepare is
	/// called.
	/// </summary>
	private int m_context = -3;
	private int m_index;

	private BaseItemIcon m_item;
    private FittingShip m_ship;

	/// <summary>
	/// Valid drags in progress. The highlight stays on while this list is non-empty.
	/// </summary>
	private List<Draggable> m_dragged = new List<Draggable>();
#endregion

	public event System.Action<ItemSlot> OnChanged;
	public BaseItemIcon Item { get { return m_item; } }

#region Initialization
	/// <summary>
	/// Loads the prefab for a single category; any other value, such as a combination of flags,
	/// returns null.
	/// </summary>
	public static ItemSlot Create(ItemSlotCategory.Ctg category)
	{
		switch (category)
		{
		case ItemSlotCategory.Ctg.Attack: return Instantiate(Resources.Load<GameObject>("prefabs/AttackSlot")).GetComponent<ItemSlot>();
		case ItemSlotCategory.Ctg.Control: return Instantiate(Resources.Load<GameObject>("prefabs/ControlSlot")).GetComponent<ItemSlot>();
		case ItemSlotCategory.Ctg.Passive: return Instantiate(Resources.Load<GameObject>("prefabs/PassiveSlot")).GetComponent<ItemSlot>();
		case ItemSlotCategory.Ctg.Defense: return Instantiate(Resources.Load<GameObject>("prefabs/DefenseSlot")).GetComponent<ItemSlot>();
		case ItemSlotCategory.Ctg.Perk: return Instantiate(Resources.Load<GameObject>("prefabs/PerkSlot")).GetComponent<ItemSlot>();
		default: return null;
		}
	}
#endregion

#region Lifecycle
	/// <summary>
	/// Inventory events are subscribed for the whole lifetime and removed in OnDestroy, while drag
	/// events are subscribed only while enabled.
	/// </summary>
	private void Awake()
	{
		SingletonBehaviour<InventoryController>.Instance.OnAdd.AddListener(OnAdd);
		SingletonBehaviour<InventoryController>.Instance.OnRemove.AddListener(OnRemove);
		SingletonBehaviour<InventoryController>.Instance.OnItemUpdate.AddListener(OnItemUpdate);
	}

	private void OnEnable()
	{
		Draggable.OnDragBegin.AddListener(OnDragBegin);
		Draggable.OnDragEnd.AddListener(OnDragEnd);
	}

	private void OnDisable()
	{
		Draggable.OnDragBegin.RemoveListener(OnDragBegin);
		Draggable.OnDragEnd.RemoveListener(OnDragEnd);
	}

	private void OnDestroy()
	{
		if(SingletonBehaviour<InventoryController>.Instance != null)
		{
			SingletonBehaviour<InventoryController>.Instance.OnAdd.RemoveListener(OnAdd);
			SingletonBehaviour<InventoryController>.Instance.OnRemove.RemoveListener(OnRemove);
			SingletonBehaviour<InventoryController>.Instance.OnItemUpdate.RemoveListener(OnItemUpdate);
		}
	}

	private void OnAdd(InventoryItemBase item)
	{
		// A new item at this position rebuilds the slot with its current settings, which also
		// places the new icon.
		if (item.Context == m_context && item.Index == m_index)
			Prepare(m_context, m_index, m_slotCategory, m_ship);
	}

	private void OnRemove(InventoryItemBase item)
	{
        // The removed item's SlotCost is given back to the ship's category before its icon is
        // destroyed.
        if (item.Context == m_context && item.Index == m_index && m_item != null)
        {
            if(m_ship != null)
            {
                m_ship.ChangePoints(m_slotCategory, ((ItemRow)item.BaseData).SlotCost);
            }
            Destroy(m_item.gameObject);
            NotifyAll();
        }
	}

	private void OnItemUpdate(InventoryItemBase item)
	{
		if (item.Context == m_context && item.Index == m_index && m_item != null)
		{
			m_item.Refresh();
			NotifyAll();
		}
	}
#endregion

#region Item Management
	/// <summary>
	/// Keeps the current category but drops any ship, so no points are tracked afterwards.
	/// </summary>
	public void Prepare(int context, int index)
	{
		Prepare(context, index, m_slotCategory, null);
	}

	public void Prepare(int context, int index, ItemSlotCategory.Ctg category, FittingShip ship = null)
	{
		m_context = context;
		m_index = index;
		m_slotCategory = category;
        m_ship = ship;

		// Clean any existing item on the slot
		if(m_item != null)
            Destroy(m_item.gameObject);


		// Add icon if there's an item already
		foreach(var pair in SingletonBehaviour<InventoryController>.Instance.Items)
		{
			if (pair.Value.Context == m_context && pair.Value.Index == m_index)
            {
				// Only the first inventory item found at this position is placed.
				var icon = (pair.Value).CreateIcon();
				// Place the item already here but don't notify as we're in the middle of a Prepare()
                // Clear the oldSlot so when Preparing on a new Ship, the Destroyed slot doesn't mess with the initial fitted items.
                PlaceItem(icon, true);
                break;
            }
		}

		NotifyAll();
	}

    /// <summary>
    /// Shows the free points for this category. The slot becomes non-interactable when it has 0
    /// free points and no item. A CanvasGroup is added only when disabling; for example, 0 points
    /// and an empty slot gets a new, non-interactable group.
    /// </summary>
    public void UpdateSlotPoints()
    {
        if (m_ship == null)
            return;
        m_points.gameObject.SetActive(true);
        int points = m_ship.GetFreePoints(m_slotCategory);   
        m_points.text = points.ToString();


        CanvasGroup cg = GetComponent<CanvasGroup>();
        bool shouldBeActive = points != 0 || m_item != null;
        
        if(!shouldBeActive)
        {
            if(cg == null)
            {
                cg = gameObject.AddComponent<CanvasGroup>();
            }
            UIUtils.SetInteractable(cg,false);
        }else if(cg != null)
        {
            UIUtils.SetInteractable(cg,true);
        }

        
    }
#endregion

#region Dragging
	/// <summary>
	/// Only YesMove targets light up, so slots that would swap or reject the icon stay
	/// unhighlighted.
	/// </summary>
	private void OnDragBegin(Draggable draggable)
	{
		if (m_highlight == null)
			return;

		var item = draggable.GetComponent<BaseItemIcon>();
		if (IsDropAllowed(this, item) == AllowDropStatus.YesMove)
		{
			m_dragged.Add(draggable);

			// Optimization:
			// First valid dragged item should highlight our slot
			// We don't care for the rest
			if (m_dragged.Count == 1)
				m_highlight.SetActive(true);
		}
	}

	private void OnDragEnd(Draggable draggable)
	{
		if (m_highlight == null)
			return;

		// Remove returns false for drags this slot never tracked, so those drags cannot turn the
		// highlight off.
		if(m_dragged.Remove(draggable) && m_dragged.Count == 0)
			m_highlight.SetActive(false);
	}

    public void OnDrop(PointerEventData data)
	{
		var clearSource = false;
		var item = Draggable.GetDragged<BaseItemIcon>(data);
		var avail = IsDropAllowed(this, item);

		if (avail == AllowDropStatus.YesMove) //	Normal movement from empty slot to another empty slot
        {
			// Dropping onto the icon's own current position does nothing.
			var ctx = item.Item.Context;
			var idx = item.Item.Index;
			if (ctx != m_context || idx != m_index)
			{

				// Captured before PlaceItem, because PlaceItem sets item.Slot to this slot.
				var srcSlot = item.Slot;

                PlaceItem(item);

                if (srcSlot != null)
                    srcSlot.NotifyAll();
				NotifyAll();

				// Sent after PlaceItem, so the message carries the new context and index.
				RealtimeConnection.Send(new MoveItem
					{
						transient_id = item.Item.TemporaryID,
						context = item.Item.Context,
						index = item.Item.Index
					});

				if(srcSlot != null && srcSlot.m_slotCategory != item.Slot.m_slotCategory)
				{
					clearSource = true;
				}
			}
		}
        else if (avail == AllowDropStatus.YesSwap) //	Swap of items
        {
            // The occupant is held because m_item points to the dragged icon after the two
            // placements, and the swap message needs both ids.
            ItemSlot tempSlot = item.Slot;
            BaseItemIcon tempItem = m_item;

            tempSlot.PlaceItem(m_item);
            // The old slot is not cleared here: the source slot already holds the occupant placed
            // just above, and clearing it would wipe that.
            PlaceItem(item, false);
            tempSlot.NotifyAll();
            NotifyAll();

            RealtimeConnection.Send(new SwapItems 
                { 
                    transient_id_a = tempItem.Item.TemporaryID,
                    transient_id_b = m_item.Item.TemporaryID
                });

            // item.Slot is now this slot, so this tests whether the two slots differ in category.
            if(tempSlot.m_slotCategory != item.Slot.m_slotCategory)
            {
                clearSource = true;
            }
        }
        else if (avail == AllowDropStatus.YesReinstate) //	Item returns to it's original slot
        {
            PlaceItem(item);
        }
        else if(avail == AllowDropStatus.NoMissingTalent) //	Missing talent requirements to fit
        {
            TalentRequiredDialog.CreateFitting(item as ItemIcon).Show();
        } 
        else if(avail == AllowDropStatus.NoIncompatibleSlot) //	Item can't fit in the selected slot
        {
            var confirm = ConfirmationDialog.Create();
            confirm.SetButtonText("MB_OK");
            confirm.SetText("MI_ERROR_INCOMPATIBLE_SLOT");
            confirm.SetOk(() => { SingletonBehaviour<DialogManager>.Instance.CloseCurrent(); });
            confirm.Show();
        }
        else if(avail == AllowDropStatus.NoOutOfPoints) //	The slot doesn't have enough points to fit the item
        {
            int requiredPoints = ((ItemIcon)item).ItemData.SlotCost;
            // Free points come from this slot's ship when it has one, otherwise from the source
            // slot's ship.
            int availablePoints = m_ship != null ? m_ship.GetFreePoints(this.m_slotCategory) : item.Slot.m_ship.GetFreePoints(item.Slot.m_slotCategory);
            var confirm = ConfirmationDialog.Create();
            confirm.SetButtonText("MB_OK");
            confirm.SetText("MI_ERROR_OUT_OF_SLOT_POINTS", requiredPoints, availablePoints);
            confirm.SetOk(() => { SingletonBehaviour<DialogManager>.Instance.CloseCurrent(); });
            confirm.Show();
        }

		if(clearSource)
		{
			// item.Slot is the destination here, so a destination category of -1 plays the remove
			// event and any other plays the add event.
			var fitSound = (int)item.Slot.m_slotCategory == -1 ? SingletonPersistentBehaviour<AudioSettings>.Instance.RemoveItemFromShipEvent : SingletonPersistentBehaviour<AudioSettings>.Instance.AddItemToShipEvent;
			if(Fabric.EventManager.Instance != null && SingletonPersistentBehaviour<AudioSettings>.Instance != null && !string.IsNullOrEmpty(fitSound))
			{
				Fabric.EventManager.Instance.PostEvent(fitSound);
			}
		}

	}
#endregion

#region Placement Logic
    /// <summary>
    /// The icon is stretched to fill the slot and takes this slot's position. Its cost is refunded
    /// to the old slot's ship, then charged to this slot's ship. For example, moving a cost-3 item
    /// out of a ship slot into a slot with no ship gives 3 points back to the old category.
    /// </summary>
    private void PlaceItem(BaseItemIcon item, bool clearOldSlot = true)
    {
        var rect = item.GetComponent<RectTransform>();
        rect.anchorMin = Vector2.zero;
        rect.anchorMax = Vector2.one;
        rect.sizeDelta = Vector2.zero;
        rect.anchoredPosition = Vector2.zero;
        rect.SetParent(this.transform, false);
        rect.transform.SetAsLastSibling();
        item.OpenInfoFromClick(ItemInfoDialog.Mode.Sell);
		// Slots with context -1 pass 0.25 as the second EnableDragging argument; all others pass
		// 0.
		if (m_context == -1) {
			item.EnableDragging(true, 0.25f, 1f);
		} else {
			item.EnableDragging(true, 0f, 1f);
		}
        item.GetComponent<Draggable>().DestroyAncestor();
        item.Item.Context = m_context;
        item.Item.Index = m_index;
        if (item.Slot != null && item.Slot.m_ship != null)
        {
            item.Slot.m_ship.ChangePoints(item.Slot.m_slotCategory, ((ItemRow)item.Item.BaseData).SlotCost);
        }
        if (clearOldSlot && item.Slot != null)
        {
            item.Slot.m_item = null;
        }
        item.Slot = this;
        m_item = item;
        if(m_ship != null)
        {
            // item.Slot is already this slot, so the cost is charged to this slot's category.
            m_ship.ChangePoints(item.Slot.m_slotCategory, -((ItemRow)item.Item.BaseData).SlotCost);
        }


        
    }

	private void NotifyAll()
	{
		if(OnChanged != null)
			OnChanged(this);
	}
#endregion

#region Checking Logic
	private enum AllowDropStatus
	{
		YesMove = 0,
		YesSwap,
		YesReinstate,
		No,
        NoOutOfPoints,
		NoMissingTalent,
        NoIncompatibleSlot
	}

	/// <summary>
	/// Checks run in order: category fit, then talent and points (unless disabled for the slot),
	/// then occupancy. The points test adds back the occupant's cost, because a swap would free it;
	/// for example, 1 free plus an occupant costing 2 admits a cost-3 item. For an occupied slot,
	/// the swap test checks whether the occupant could go into the dragged icon's slot. With
	/// testOther false that inner call cannot recurse again, and its status, including any failure,
	/// becomes this drop's result.
	/// </summary>
	private static AllowDropStatus IsDropAllowed(ItemSlot slot, BaseItemIcon item, bool testOther = true)
	{
		if (item == null || slot == null)
			return AllowDropStatus.No;

        if (!item.Item.CanBeFittedTo(slot.m_slotCategory)) //	Item can't fit in the selected slot
			return AllowDropStatus.NoIncompatibleSlot;

        if (!slot.m_disableSlotCountAndTalentRequirement && BaseItemRow.GetType(item.TypeID) == BaseItemRow.ItemCategory.Item)
        {
            if(!((ItemIcon)item).IsTalentRequirementsMet()) //	Missing talent requirements to fit
                return AllowDropStatus.NoMissingTalent;

            int requiredPoints = ((ItemIcon)item).ItemData.SlotCost;
            int availablePoints = slot.m_item != null ? ((ItemIcon)slot.m_item).ItemData.SlotCost : 0;
            if(slot.m_ship != null && slot.m_ship.GetFreePoints(slot.m_slotCategory) + availablePoints < requiredPoints) //	The slot doesn't have enough points to fit the item
                return AllowDropStatus.NoOutOfPoints;
        }

		if (slot.m_item == null)
			return AllowDropStatus.YesMove;

		// Same item: dropping on its own slot is a no-op, while any other slot holding it means
		// returning it to where it belongs.
		if (slot.m_item.Item.TemporaryID == item.Item.TemporaryID)
			return slot == item.Slot ? AllowDropStatus.No : AllowDropStatus.YesReinstate;

		if (testOther)
			return IsDropAllowed(item.Slot, slot.m_item, false);

		return AllowDropStatus.YesSwap;
	}
#endregion
}

/// <summary>
/// Marker attribute with no data, applied to m_slotCategory.
/// </summary>
public class EnumFlagsAttribute : PropertyAttribute
{
	public EnumFlagsAttribute() { }
}
