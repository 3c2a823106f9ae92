using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fuses items from the inventory into one item to give it XP. Items dropped on the fuse area are
/// previewed: each gives its output XP, raised by the crew's fusing talents for its fusing group, and
/// costs the target's fuse price. Fusing sends FuseItems and the dialog closes on FuseResult.
/// </summary>
public class FuseDialog : Dialog
{
    public ItemIcon m_icon;
    public TextLocalizer m_name;
    public TextLocalizer m_level;
    public Attributebar m_levelBar;
    public FuseArea m_fuseArea;
    public PriceLabel m_price;
    public CanvasGroup m_fuseButton;
    public GameObject m_dimming;

    InventoryItem m_item;
    List<uint> m_feed = new List<uint>();

    public static FuseDialog Create(ItemIcon icon)
    {
        FuseDialog dialog = GetInstance<FuseDialog>(SingletonBehaviour<DialogAssets>.Instance.FuseDialog);
        dialog.Prepare(icon);
        return dialog;
    }

    void Prepare(ItemIcon icon)
    {
        m_item = icon.Item as InventoryItem;

        // The placeholder icon is replaced by one of the item at the same position.
        Vector3 position = m_icon.transform.position;
        Destroy(m_icon.gameObject);
        m_icon = ItemIcon.Create(m_item);
        m_icon.transform.SetParent(transform, false);
        m_icon.transform.position = position;
        m_icon.DisableDragging();

        m_name.TextID = m_item.ItemData.Name;
        m_fuseArea.Prepare();
        RefreshItems(new ItemIcon[0]);
    }

    /// <summary>
    /// Only unfitted inventory items other than the target, each once.
    /// </summary>
    public bool CanFuse(ItemIcon icon)
    {
        if (icon == null || m_item == null)
            return false;

        InventoryItem item = icon.Item as InventoryItem;
        return item != null && item.TemporaryID != m_item.TemporaryID && item.Context == -1 && !m_feed.Contains(item.TemporaryID);
    }

    public void RefreshItems(ItemIcon[] items)
    {
        m_feed.Clear();
        int xp = 0;
        foreach (ItemIcon icon in items)
        {
            InventoryItem item = (InventoryItem)icon.Item;
            m_feed.Add(item.TemporaryID);
            xp += FuseXP(item);
        }

        int level = m_item.CalcLevel(m_item.TotalXP + xp);
        m_level.SetArguments(level, m_item.MaxLevel);
        if (m_item.IsMaxLevel)
            m_levelBar.SetValues(1, 1, 1, Singleton<Localization>.Instance.Get("MI_ITEMINFO_XP_MAXED"));
        else
            m_levelBar.SetValues(m_item.LevelXP, Mathf.Min(m_item.LevelXP + xp, m_item.LevelXPMax), m_item.LevelXPMax, Singleton<Localization>.Instance.Get("MI_ITEMINFO_XP_BAR"));

        m_price.Prepare(m_item.ItemData.FusePrice * m_feed.Count, m_item.ItemData.FuseCurrency);
        UIUtils.SetInteractable(m_fuseButton, m_feed.Count > 0);
    }

    public static int FuseXP(InventoryItem item)
    {
        return FuseXP(item.OutputXP, item.ItemData.FusingGroup, CrewController.Talents);
    }

    /// <summary>
    /// The output XP of an item, plus each fusing talent's bonus for the item's fusing group: with a
    /// +25% talent, 100 XP gives 125. The server stand-in fuses by the same rule.
    /// </summary>
    public static int FuseXP(int outputXP, string fusingGroup, IEnumerable<TalentRow> talents)
    {
        float bonus = 0.0f;
        if (talents != null)
        {
            foreach (TalentRow talent in talents)
            {
                if (talent.FusingGroupBonus.HasValue && talent.FusingGroups != null && System.Array.IndexOf(talent.FusingGroups, fusingGroup) >= 0)
                    bonus += talent.FusingGroupBonus.Value;
            }
        }
        return (int)(outputXP * (1.0f + bonus));
    }

    void OnEnable()
    {
        RealtimeConnection.AddListener<Ocean.Proto.FuseResult>(OnFuseResult);
        m_dimming.SetActive(true);
    }

    void OnDisable()
    {
        RealtimeConnection.RemoveListenersForTarget(this);
        m_dimming.SetActive(false);
    }

    public void FuseClicked()
    {
        if (m_feed.Count == 0)
            return;

        OceanResources.Spend(delegate
        {
            Ocean.Proto.FuseItems msg = new Ocean.Proto.FuseItems();
            msg.item_id = m_item.TemporaryID;
            msg.feed.AddRange(m_feed);
            RealtimeConnection.Send(msg, Ocean.Proto.Channel.Semantic.RELIABLE);
        }, null, m_price.Cost);
    }

    void OnFuseResult(Ocean.Proto.FuseResult msg)
    {
        Pop();
    }

    /// <summary>
    /// Items dropped for fusing go back to their places when the dialog closes.
    /// </summary>
    public override void Popped()
    {
        foreach (Draggable draggable in m_fuseArea.m_items.GetComponentsInChildren<Draggable>())
        {
            draggable.ResumeAncestor();
        }
        m_fuseArea.Prepare();
    }
}
