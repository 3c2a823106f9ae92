/*
 * Builds the inventory grid out of ItemSlots and adds slots whenever InventoryController reports a
 * new size. It keeps the buy button after the slots and turns on vertical scrolling, one frame
 * after layout, only if the grid has a positive height. A drop on the area goes to the first empty
 * slot, or destroys an icon that has no slot. The Enable and Disable methods remove or add alpha
 * on icons whose category differs from a given one; perks are matched by fitting group instead.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Ocean.Data;

public class InventoryArea : SingletonBehaviour<InventoryArea>, IDropHandler
{
	public GameObject m_slotPrefab;
	public ScrollRect m_scrollArea;
	public RectTransform m_grid;
    public GameObject m_buyInventoryButton;

    /// <summary>
    /// Slots in creation order; they are only ever added, never removed here.
    /// </summary>
    private List<ItemSlot> m_slots = new List<ItemSlot>();

	private void Start()
	{
		m_scrollArea.vertical = false;

		OnSizeChange((int)SingletonBehaviour<InventoryController>.Instance.Size);
		SingletonBehaviour<InventoryController>.Instance.OnSizeChange.AddListener(OnSizeChange);
	}

	private void OnSizeChange(int size)
	{
		// Counts from childCount - 1, one child fewer than the grid holds. If the grid holds only
		// the buy button and the size is 3, the loop makes slots 0, 1 and 2 and leaves four
		// children. A later size of 5 then starts at 3 and adds slots 3 and 4, while a smaller
		// size adds nothing.
		for (int i = m_grid.childCount - 1; i < size; ++i)
		{
			GameObject go = UnityEngine.Object.Instantiate(m_slotPrefab);
			var slot = go.GetComponent<ItemSlot>();
			go.transform.SetParent(m_grid, false);
            slot.Prepare(-1, i);
			m_slots.Add(slot);
		}
        // Puts the button back after the newly added slots.
        m_buyInventoryButton.transform.SetAsLastSibling();

		// A coroutine cannot start on an inactive object; OnEnable runs the check when the area
		// becomes active again.
		if(isActiveAndEnabled)
			StartCoroutine(ScrollableCheck());
	}

	private void OnEnable()
	{
		StartCoroutine(ScrollableCheck());
	}

	private IEnumerator ScrollableCheck()
	{
		// Waits one frame so the layout has updated the grid's sizeDelta before it is read.
		yield return null;
		m_scrollArea.vertical = m_grid.sizeDelta.y > 0;
	}

	public override void OnDestroy()
	{
		base.OnDestroy();

		// The controller may already be gone during teardown, so the listener is removed only when
		// it still exists.
		if (SingletonBehaviour<InventoryController>.Instance != null)
		{
			SingletonBehaviour<InventoryController>.Instance.OnSizeChange.RemoveListener(OnSizeChange);
		}
	}

    /// <summary>
    /// The drop goes to the first slot whose Item is null; if every slot is full, nothing happens.
    /// </summary>
    public void DropToFirstEmptySlot(PointerEventData data)
    {
        for (int i = 0; i < m_slots.Count; ++i)
        {
            if (m_slots[i].Item == null)
            {
                m_slots[i].OnDrop(data);
                break;
            }
        }
	}

	public void OnDrop(PointerEventData data)
	{
		var icon = Draggable.GetDragged<BaseItemIcon>(data);

		if (icon != null)
		{
			// An icon whose Context is not -1 goes to the first empty slot. One with Context -1
			// and no slot resumes its drag ancestor and is destroyed, and one with Context -1 that
			// has a slot is left untouched.
			if (icon.Item.Context != -1)
            {
                DropToFirstEmptySlot(data);
            }
			else if (icon.Slot == null)
			{
				icon.GetComponent<Draggable>().ResumeAncestor();
				Destroy(icon.gameObject);
			}
		}
	}

    /// <summary>
    /// Reverses DisableUncompatibleItems; it needs the same category to undo the same icons.
    /// </summary>
    public void EnableUncompatibleItems(BaseItemRow.ItemCategory category)
    {
        for(int i = 0; i < m_slots.Count; ++i)
        {
            if(m_slots[i].Item != null && BaseItemRow.GetType(m_slots[i].Item.TypeID) != category)
            {
                m_slots[i].Item.GetComponent<Draggable>().RemoveAlpha();
            }
        }
    }

    public void DisableUncompatibleItems(BaseItemRow.ItemCategory category)
    {
        for (int i = 0; i < m_slots.Count; ++i)
        {
            if (m_slots[i].Item != null && BaseItemRow.GetType(m_slots[i].Item.TypeID) != category)
            {
                m_slots[i].Item.GetComponent<Draggable>().AddAlpha();
            }
        }
    }

    public void DisableUncompatibleItemsAndPerks(BaseItemRow.ItemCategory category, string[] groups)
    {
        for (int i = 0; i < m_slots.Count; ++i)
        {
            if (m_slots[i].Item != null)
            {
                // Non-perks are dimmed when their category differs, and perks when their
                // FittingGroup is not in groups. For example, with category Item and groups {"A"}:
                // a ship is dimmed, an item is not, a perk in group "B" is dimmed and a perk in
                // "A" is not.
                if (BaseItemRow.GetType(m_slots[i].Item.TypeID) != BaseItemRow.ItemCategory.Perk)
                {
                    if (BaseItemRow.GetType(m_slots[i].Item.TypeID) != category)
                    {
                        m_slots[i].Item.GetComponent<Draggable>().AddAlpha();
                    }
                }
                else if (!groups.Contains((m_slots[i].Item.Item.BaseData as PerkItemRow).FittingGroup))
                {
                    m_slots[i].Item.GetComponent<Draggable>().AddAlpha();
                }
            }
        }
    }

    /// <summary>
    /// Mirror of DisableUncompatibleItemsAndPerks; it removes alpha from the same icons when given
    /// the same arguments.
    /// </summary>
    public void EnableUncompatibleItemsAndPerks(BaseItemRow.ItemCategory category, string[] groups)
    {
        for (int i = 0; i < m_slots.Count; ++i)
        {
            if (m_slots[i].Item != null)
            {
                if (BaseItemRow.GetType(m_slots[i].Item.TypeID) != BaseItemRow.ItemCategory.Perk)
                {
                    if (BaseItemRow.GetType(m_slots[i].Item.TypeID) != category)
                    {
                        m_slots[i].Item.GetComponent<Draggable>().RemoveAlpha();
                    }
                }
                else if (!groups.Contains((m_slots[i].Item.Item.BaseData as PerkItemRow).FittingGroup))
                {
                    m_slots[i].Item.GetComponent<Draggable>().RemoveAlpha();
                }
            }
        }
    }
}
