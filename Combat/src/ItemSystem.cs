using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Ocean.Data;

/// <summary>
/// Stats of items and ships from the static data. The base value comes from the row: an item's main
/// value scaled by its level and its skill's numbers, a ship's own numbers. Bonuses whose skill group
/// matches come from the crew's perk talents and, as item bonuses, from the perks fitted into the item
/// or, for an owned ship, from the items fitted to it (their stat perks and fitted perks). Additive
/// bonuses are summed first, multiplicative ones then scale the sum:
/// final = (base + crew add + item add) * (1 + crew mult + item mult).
/// </summary>
public static class ItemSystem
{
    public struct Stat
    {
        public float BaseValue;
        public float CrewBonusAdditive;
        public float CrewBonusMultiplicative;
        public float ItemBonusAdditive;
        public float ItemBonusMultiplicative;

        public float FinalValue
        {
            get { return (BaseValue + CrewBonusAdditive + ItemBonusAdditive) * (1.0f + CrewBonusMultiplicative + ItemBonusMultiplicative); }
        }
    }

    public enum EvolveStatus
    {
        NO_EVOLUTION,
        MISSING_TALENT,
        CAN_EVOLVE
    }

    // Crew perks with this skill group apply to ships.
    const string SHIP_GROUP = "SHIP";

    public static EvolveStatus CanEvolve(ItemRow data)
    {
        EvolutionRow row = StaticData.Evolution.Data.FirstOrDefault(r => r.SourceID == data.IDText);
        if (row == null)
            return EvolveStatus.NO_EVOLUTION;
        if (!string.IsNullOrEmpty(row.TalentRequirement) && (CrewController.UniqueTalents == null || !CrewController.UniqueTalents.Contains(row.TalentRequirement)))
            return EvolveStatus.MISSING_TALENT;
        return EvolveStatus.CAN_EVOLVE;
    }

    /// <summary>
    /// The final value, 0 when the attribute has no base value for the item.
    /// </summary>
    public static float ComputeStat(InventoryItemBase item, PerksAttribute.Attribute attr)
    {
        Stat? stat = ComputeStatEx(attr, item);
        return stat.HasValue ? stat.Value.FinalValue : 0.0f;
    }

    public static float? ComputeStat(PerksAttribute.Attribute attr, InventoryItemBase item, uint? id = null, int? level = null)
    {
        Stat? stat = ComputeStatEx(attr, item, id, level);
        return stat.HasValue ? stat.Value.FinalValue : (float?)null;
    }

    /// <summary>
    /// For an attribute known to exist: a missing one gives an all-zero stat.
    /// </summary>
    public static Stat ComputeStatEx(PerksAttribute.Attribute attr, InventoryItemBase item, uint? id)
    {
        return ComputeStatEx(attr, item, id, null) ?? new Stat();
    }

    /// <summary>
    /// The item, or else the type id, names an item or a ship. level picks the item level: null is the
    /// item's own (1 without an item) and it is clamped to the item's levels, so int.MaxValue gives the
    /// highest. Null when the row has no base value for the attribute.
    /// </summary>
    public static Stat? ComputeStatEx(PerksAttribute.Attribute attr, InventoryItemBase item, uint? id = null, int? level = null)
    {
        BaseItemRow row = (item != null) ? item.BaseData : BaseItemRow.GetRow<BaseItemRow>(id.Value);
        InventoryItem inventoryItem = item as InventoryItem;
        float? baseValue = null;
        string[] groups = null;

        ShipRow ship = row as ShipRow;
        ItemRow itemRow = row as ItemRow;
        if (ship != null)
        {
            baseValue = ShipValue(ship, attr);
            groups = ship.Group.Concat(new string[] { SHIP_GROUP }).ToArray();
        }
        else if (itemRow != null)
        {
            int levelToUse = level ?? ((inventoryItem != null) ? inventoryItem.Level : 1);
            baseValue = ItemValue(itemRow, attr, levelToUse);
            groups = ItemGroups(itemRow);
        }

        if (!baseValue.HasValue)
            return null;

        Stat stat = new Stat { BaseValue = baseValue.Value };

        if (CrewController.Talents != null)
        {
            foreach (TalentRow talent in CrewController.Talents)
            {
                CrewPerksRow perk = (talent.Type == TalentType.Type.PERK) ? CrewPerksRow.GetOrDefault(talent.PerkID) : null;
                if (perk != null && perk.Attribute == attr && groups.Contains(perk.SkillGroup))
                    AddBonus(ref stat, true, perk.AttributeOperation, perk.AttributeValue.GetValueOrDefault());
            }
        }

        if (inventoryItem != null)
        {
            foreach (uint perkId in inventoryItem.Perks)
            {
                ItemPerksRow perk = ItemPerksRow.Get(perkId);
                if (perk.Attribute == attr && groups.Contains(perk.SkillGroup))
                    AddBonus(ref stat, false, perk.AttributeOperation, perk.AttributeValue.GetValueOrDefault());
            }
        }

        InventoryShip inventoryShip = item as InventoryShip;
        if (inventoryShip != null && SingletonBehaviour<InventoryController>.Instance != null)
        {
            foreach (InventoryItem fitted in FittedItems(inventoryShip))
            {
                if (fitted.ItemData.Type == ItemType.Type.STATS)
                {
                    // A stat perk without a value of its own carries the item's levelled value.
                    foreach (string perkId in StatsRow.Get(fitted.ItemData.TypeID).Perks)
                    {
                        EffectPerksRow perk = EffectPerksRow.Get(perkId);
                        if (perk.Attribute == attr)
                            AddBonus(ref stat, false, perk.AttributeOperation, perk.AttributeValue ?? fitted.Value);
                    }
                }

                foreach (uint perkId in fitted.Perks)
                {
                    ItemPerksRow perk = ItemPerksRow.Get(perkId);
                    if (perk.Attribute == attr)
                        AddBonus(ref stat, false, perk.AttributeOperation, perk.AttributeValue.GetValueOrDefault());
                }
            }
        }

        return stat;
    }

    static float? ShipValue(ShipRow ship, PerksAttribute.Attribute attr)
    {
        switch (attr)
        {
            case PerksAttribute.Attribute.Speed: return ship.Speed;
            case PerksAttribute.Attribute.Health: return ship.HP;
            case PerksAttribute.Attribute.Agility: return ship.Agility;
            case PerksAttribute.Attribute.TurretAgility: return ship.TurretAngularVelocity;
            case PerksAttribute.Attribute.Defence: return ship.Defence;
            default: return null;
        }
    }

    /// <summary>
    /// The main value runs from ValueBase at level 1 to ValueMax at the last level of the item's XP curve;
    /// skill items also have their skill's cooldown, range, projectile speed and count.
    /// </summary>
    static float? ItemValue(ItemRow row, PerksAttribute.Attribute attr, int level)
    {
        if (attr == PerksAttribute.Attribute.MainFunction)
        {
            int maxLevel = StaticData.XPCurves.Data.Single(r => r.CurveID == row.CurveID).Values.Length;
            level = Mathf.Clamp(level, 1, maxLevel);
            return (maxLevel == 1) ? row.ValueMax : Mathf.Lerp(row.ValueBase, row.ValueMax, (float)(level - 1) / (float)(maxLevel - 1));
        }

        if (row.Type != ItemType.Type.SKILL)
            return null;

        SkillRow skill = SkillRow.Get(row.TypeID);
        switch (attr)
        {
            case PerksAttribute.Attribute.Cooldown: return skill.Cooldown;
            case PerksAttribute.Attribute.ProjectileRange: return skill.MaxRange;
            case PerksAttribute.Attribute.ProjectileSpeed: return skill.ProjectileSpeed;
            case PerksAttribute.Attribute.ProjectileCount: return skill.ProjectileCount;
            default: return null;
        }
    }

    static string[] ItemGroups(ItemRow row)
    {
        return (row.Type == ItemType.Type.SKILL) ? SkillRow.Get(row.TypeID).Group : StatsRow.Get(row.TypeID).Group;
    }

    /// <summary>
    /// Items fitted to a ship share its context; the ship itself sits at the lobby index.
    /// </summary>
    static IEnumerable<InventoryItem> FittedItems(InventoryShip ship)
    {
        return SingletonBehaviour<InventoryController>.Instance.Items.Values
            .Where(i => i.Context == ship.Context && i.Index != (int)InventoryController.Index.LOBBY)
            .OfType<InventoryItem>();
    }

    public static void AddBonus(ref Stat stat, bool crew, PerksAttributeOperation.Operation? operation, float value)
    {
        bool multiply = operation == PerksAttributeOperation.Operation.Multiply;
        if (crew && multiply)
            stat.CrewBonusMultiplicative += value;
        else if (crew)
            stat.CrewBonusAdditive += value;
        else if (multiply)
            stat.ItemBonusMultiplicative += value;
        else
            stat.ItemBonusAdditive += value;
    }
}
