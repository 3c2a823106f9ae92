/*
 * Models an item with experience. Every Refresh copies XP, output XP and perks from the server
 * message, looks up the XP curve named by its data row and recomputes the level. The curve holds
 * ascending thresholds, where entry i is the total XP needed to reach level i+1. Value scales the
 * item's base-to-max value by level.
 */
using System.Collections.Generic;
using UnityEngine;
using Ocean.Data;

public class InventoryItem : InventoryItemBase
{
    public ItemRow ItemData
    {
        get { return (ItemRow)BaseData; }
    }
    public int TotalXP { get; private set; }
    public int OutputXP { get; private set; }
    public List<uint> Perks { get; private set; }

    // For consistency let's treat starting level as 1.
    public int Level { get; private set; }
    public int MaxLevel { get { return m_xpCurve.Length; } }
    public bool IsMaxLevel { get { return CalcIsMaxLevel(Level); } }
    public int LevelXP { get { return CalcLevelXP(TotalXP, Level); } }
    public int LevelXPMax { get { return CalcLevelXPMax(Level); } }

    public InventoryItem(Ocean.Proto.Item item) : base(item) {}

    /// <summary>
    /// The base constructor has already run Refresh with only the type set. This body then sets XP,
    /// an empty perk list, the curve and the level.
    /// </summary>
    public InventoryItem(uint item_type_id, uint xp) : base(item_type_id)
    {
        TotalXP = (int)xp;
        Perks = new List<uint>();
        m_xpCurve = StaticData.XPCurves.Data.Single(r => r.CurveID == ItemData.CurveID).Values;
        Level = CalcLevel(TotalXP);
    }

    public override void Refresh(Ocean.Proto.Item item)
    {
        base.Refresh(item);

        if (item.typeSpecified)
        {
            BaseData = BaseItemRow.GetRow<BaseItemRow>(item.type);
        }

        if (item.xpSpecified)
        {
            TotalXP = (int)item.xp;
        }

        if (item.output_xpSpecified)
        {
            OutputXP = (int)item.output_xp;
        }

        // Perks are replaced on every refresh, unlike the fields above, which change only when
        // flagged as present.
        Perks = new List<uint>(item.perks);
        m_xpCurve = StaticData.XPCurves.Data.Single(r => r.CurveID == ItemData.CurveID).Values;
        Level = CalcLevel(TotalXP);
    }

    public bool CalcIsMaxLevel(int level)
    {
        return level >= m_xpCurve.Length;
    }

    public int CalcLevelXP(int xp, int level)
    {
        // Needs a level of at least 1. With curve 0, 100, 250 and 120 XP at level 2, this gives
        // 20.
        return (xp - m_xpCurve[level-1]);
    }

    public int CalcLevelXPMax(int level)
    {
        // Reads m_xpCurve[level], so it needs a level below MaxLevel; for level 2 on that curve it
        // gives 150.
        return m_xpCurve[level] - m_xpCurve[level-1];
    }

    public int CalcLevel(int xp)
    {
        // Returns the first index whose threshold exceeds xp, or the curve length once every
        // threshold is met. On curve 0, 100, 250: 50 XP gives 1, 120 gives 2, 300 gives 3.
        for (int i = 1; i < m_xpCurve.Length; ++i)
        {
            if (m_xpCurve[i] > xp)
            {
                return i;
            }
        }

        return m_xpCurve.Length;
    }

    public override bool CanBeFittedTo(ItemSlotCategory.Ctg slot)
    {
        return ((ItemData.SlotCategory & slot) != 0);
    }

    public override BaseItemIcon CreateIcon()
    {
        return ItemIcon.Create(this);
    }

    public SkillRow Skill
    {
        get { return SkillRow.Get(ItemData.TypeID); }
    }

    public StatsRow Stats
    {
        get { return StatsRow.Get(ItemData.TypeID); }
    }

    public float Value
    {
        // Single-level items take ValueMax, avoiding division by zero. Otherwise, level 2 of 3
        // lands halfway between ValueBase and ValueMax.
        get { return  MaxLevel == 1 ? ItemData.ValueMax : Mathf.Lerp(ItemData.ValueBase, ItemData.ValueMax, (float)(Level-1) / (float)(MaxLevel - 1)); }
    }

    // The thresholds the item levels up at
    private int[] m_xpCurve;
}
