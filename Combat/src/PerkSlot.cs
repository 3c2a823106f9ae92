/*
 * One perk slot of an inventory item. It shows the perk at Index and accepts items dropped onto
 * it. Prepare clears every child except the highlight and, when the item has a perk at Index, adds
 * a non-draggable PerkIcon that fills the slot. During drags the highlight lights up for
 * draggables that fit the slot category while the slot is empty. OnDrop places a draggable copy of
 * the dropped icon and sets AutoRefreshDisabled, so later Prepare calls leave that copy in place.
 * Drag and removal listeners are added on enable and removed on disable.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class PerkSlot : MonoBehaviour, IDropHandler
{
	public InventoryItem m_item;

	public int Index
	{
		get;
		set;
	}

	public GameObject m_highlight;

	/// <summary>
	/// This is a flags value that is passed to CanBeFittedTo when checking dragged items.
	/// </summary>
	[EnumFlags]
	public Ocean.Data.ItemSlotCategory.Ctg m_slotCategory = Ocean.Data.ItemSlotCategory.Ctg.perk;

	/// <summary>
	/// While this is true, Prepare returns at once. OnDrop sets it, and this class never clears it.
	/// </summary>
	public bool AutoRefreshDisabled
	{
		get;
		set;
	}

	/// <summary>
	/// These are the draggables that switched the highlight on; it stays lit until every one of
	/// them has ended.
	/// </summary>
	private List<Draggable> m_dragged = new List<Draggable>();

	private void OnEnable()
	{
		Draggable.OnDragBegin.AddListener(OnDragBegin);
		Draggable.OnDragEnd.AddListener(OnDragEnd);
		SingletonBehaviour<InventoryController>.Instance.OnRemove.AddListener(OnRemove);
		Prepare();
	}

	private void OnDisable()
	{
		Draggable.OnDragBegin.RemoveListener(OnDragBegin);
		Draggable.OnDragEnd.RemoveListener(OnDragEnd);
		if (SingletonBehaviour<InventoryController>.Instance != null)
		{
			SingletonBehaviour<InventoryController>.Instance.OnRemove.RemoveListener(OnRemove);
		}
	}

	private void OnRemove(InventoryItemBase item)
	{
		// When the slot's item is removed, the reference is dropped and the slot redraws as empty.
		if (item == m_item)
		{
			m_item = null;
			Prepare();
		}
	}

	public void Prepare()
	{
		if (AutoRefreshDisabled)
		{
			return;
		}
		for (int i = base.transform.childCount - 1; i >= 0; i--)
		{
			// The highlight is a child of the slot too, so it is kept while every other child is
			// destroyed.
			if (base.transform.GetChild(i).gameObject != m_highlight)
			{
				Object.Destroy(base.transform.GetChild(i).gameObject);
			}
		}
		if (m_item != null && m_item.Perks != null && Index < m_item.Perks.Count)
		{
			PerkIcon perkIcon = PerkIcon.Create(m_item.Perks[Index]);
			perkIcon.EnableDragging(isDraggable: false, 0f, 1f);
			RectTransform rect = perkIcon.GetComponent<RectTransform>();
			// Stretching the anchors and setting a zero size delta makes the icon fill the slot
			// exactly.
			rect.anchorMin = Vector2.zero;
			rect.anchorMax = Vector2.one;
			rect.sizeDelta = Vector2.zero;
			rect.anchoredPosition = Vector2.zero;
			// A click opens the perk dialog in Sell mode, bound to this item and slot, which is
			// what salvage needs.
			perkIcon.OpenInfoFromClick(m_item, (uint)Index);
			perkIcon.transform.SetParent(base.transform, worldPositionStays: false);
		}
	}

	private void OnDragBegin(Draggable draggable)
	{
		if (!(m_highlight != null) || !draggable.GetComponent<BaseItemIcon>().Item.CanBeFittedTo(m_slotCategory))
		{
			return;
		}
		// The slot counts as free if it has no children and no highlight, or if its only child is
		// the highlight. A highlight plus an icon makes 2 children, so the slot is occupied.
		bool slotIsFree = m_highlight == null && base.transform.childCount == 0;
		if (!slotIsFree)
		{
			bool hasHighlight = m_highlight != null;
			int childCount = base.transform.childCount;
			slotIsFree = hasHighlight && childCount == 1;
		}
		if (slotIsFree)
		{
			m_dragged.Add(draggable);
			// Only the first matching drag turns the highlight on; later drags just add to the
			// list.
			if (m_dragged.Count == 1)
			{
				m_highlight.SetActive(value: true);
			}
		}
	}

	private void OnDragEnd(Draggable draggable)
	{
		// Remove returns false for draggables that were never added, so those drags leave the
		// highlight alone.
		if (m_highlight != null && m_dragged.Remove(draggable) && m_dragged.Count == 0)
		{
			m_highlight.SetActive(value: false);
		}
	}

	public void OnDrop(PointerEventData data)
	{
		BaseItemIcon dragged = Draggable.GetDragged<BaseItemIcon>(data);
		if (!(dragged != null) || !dragged.Item.CanBeFittedTo(m_slotCategory))
		{
			return;
		}
		bool slotIsFree = m_highlight == null && base.transform.childCount == 0;
		if (!slotIsFree)
		{
			bool hasHighlight = m_highlight != null;
			int childCount = base.transform.childCount;
			slotIsFree = hasHighlight && childCount == 1;
		}
		if (slotIsFree)
		{
			// The original keeps its alpha after the drag. The new copy placed here records the
			// original as its Ancestor.
			Draggable.GetDragged<Draggable>(data).KeepAlphaAfterDrag = true;
			BaseItemIcon slotCopy = dragged.Item.CreateIcon();
			slotCopy.EnableDragging(isDraggable: true, 0f, 1f);
			slotCopy.GetComponent<Draggable>().Ancestor = dragged.gameObject;
			RectTransform rect = slotCopy.GetComponent<RectTransform>();
			rect.anchorMin = Vector2.zero;
			rect.anchorMax = Vector2.one;
			rect.sizeDelta = Vector2.zero;
			rect.anchoredPosition = Vector2.zero;
			slotCopy.transform.SetParent(base.transform, worldPositionStays: false);
			AutoRefreshDisabled = true;
			// The sound only plays if the Fabric event manager, the audio settings and a non-empty
			// event name all exist.
			if (Fabric.EventManager.Instance != null && SingletonPersistentBehaviour<AudioSettings>.Instance != null && !string.IsNullOrEmpty(SingletonPersistentBehaviour<AudioSettings>.Instance.AddPerkEvent))
			{
				Fabric.EventManager.Instance.PostEvent(SingletonPersistentBehaviour<AudioSettings>.Instance.AddPerkEvent);
			}
		}
	}

	public void SetClickable(bool clickable)
	{
		// The Button component is optional; without one, this method does nothing.
		UnityEngine.UI.Button button = GetComponent<UnityEngine.UI.Button>();
		if (button != null)
		{
			button.enabled = clickable;
		}
	}
}
