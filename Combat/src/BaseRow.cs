/*
 * Row types for the data tables: each class holds the columns of one table, and the item-like rows
 * share static lookup maps declared in BaseItemRow. The PostProcess methods of ItemRow,
 * PerkItemRow and ShipRow walk a loaded table and register each row by numeric ID and by text ID,
 * together with its category. GetRow and GetType can then find any item, perk or ship in one
 * place, and Clear empties the maps. Perk and ship IDs are shifted before registration, so numeric
 * lookups must use the shifted value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Empty common base that every row type derives from.
/// </summary>
public class BaseRow
{
}

public class MapRow : BaseRow
{
    public UInt32 ID;
    public string FileName;
    public string Name;
    public string LoadingScreen;
    public Ocean.Data.MapType.Type Type;
    /// <summary>
    /// Nullable, so null stands for "no value", which is distinct from false.
    /// </summary>
    public bool? InArenaRotation;
}

public class ConfigRow : BaseRow
{
    public string Key;
    /// <summary>
    /// Read by the StaticData.GetConfig accessors: U32Val serves both the integer and bool getters,
    /// FloatVal the float getter and StringVal the string getters.
    /// </summary>
    public float? FloatVal;
    public UInt32? U32Val;
    public string StringVal;
}

public class BaseItemRow : BaseRow
{
    // Exports
    public UInt32 ID;
    public string IDText;
    public string Name;
    public UInt32 BuyPrice;
    public UInt32 SellPrice;
    public Ocean.Data.ResourceType.Type BuyCurrency;
    public int Rarity;

    public enum ItemCategory
    {
        Item,
        Perk,
        Ship,
        Box
    }

    /// <summary>
    /// Static, so a single pair of category maps is shared by every subclass; the PostProcess
    /// methods fill them.
    /// </summary>
    protected static Dictionary<UInt32, ItemCategory> TypeMap = new Dictionary<UInt32, ItemCategory>();
    protected static Dictionary<string, ItemCategory> TypeMapStr = new Dictionary<string, ItemCategory>();

    /// <summary>
    /// Rows are stored as BaseItemRow; GetRow casts back with "as", so asking for the wrong
    /// subclass yields null instead of throwing.
    /// </summary>
    protected static Dictionary<UInt32, BaseItemRow> RowMap = new Dictionary<UInt32, BaseItemRow>();
    protected static Dictionary<string, BaseItemRow> RowMapStr = new Dictionary<string, BaseItemRow>();

    /// <summary>
    /// An unregistered ID throws KeyNotFoundException from the dictionary indexer.
    /// </summary>
    public static T GetRow<T>(UInt32 id) where T : BaseItemRow
    {
        return RowMap[id] as T;
    }

    public static T GetRow<T>(string id) where T : BaseItemRow
    {
        return RowMapStr[id] as T;
    }

    public static ItemCategory GetType(UInt32 id)
    {
        return TypeMap[id];
    }

    public static ItemCategory GetType(string id)
    {
        return TypeMapStr[id];
    }

    /// <summary>
    /// Empties all four shared maps; StaticData.Load calls this before it rebuilds the tables.
    /// </summary>
    public static void Clear()
    {
        TypeMap.Clear();
        TypeMapStr.Clear();

        RowMap.Clear();
        RowMapStr.Clear();
    }
}

public class ItemRow : BaseItemRow
{
    // Exports
    public string Category;
    public string Description;
    public string Icon;
    public string Prefab;
    public string CrewIcon;
    public Ocean.Data.ItemSlotCategory.Ctg SlotCategory;
    public int SlotCost;
    public string[] TalentRequirements;
    public int Tier;
    public int PerkSlots;
    public string CurveID;
    public Ocean.Data.ItemType.Type Type;
    public string TypeID;
    public Ocean.Data.ResourceType.Type FuseCurrency;
    public int FusePrice;
    public float ValueBase;
    public float ValueMax;
    public float ValueGroupMax;
    public string ValueName;
    public string ValueIcon;
    public bool TruncateToInteger;
    public int Evolution;
    public string FusingGroup;

    /// <summary>
    /// Items keep their exported ID unchanged; a later row with the same ID or IDText overwrites
    /// the earlier entry in the maps.
    /// </summary>
    public static void PostProcess(DataTable<ItemRow> table)
    {
        for (int row = 0; row < table.Data.Count; ++row)
        {
            TypeMap[table.Data[row].ID] = ItemCategory.Item;
            TypeMapStr[table.Data[row].IDText] = ItemCategory.Item;

            RowMap[table.Data[row].ID] = table.Data[row];
            RowMapStr[table.Data[row].IDText] = table.Data[row];
        }
    }
}

public class PerkItemRow : BaseItemRow
{
    // Exports
    public string Description;
    public string Icon;
    public int SalvagePrice;
    public Ocean.Data.ResourceType.Type SalvageCurrency;
    public string FittingGroup;

    public static void PostProcess(DataTable<PerkItemRow> table)
    {
        for(int row = 0; row < table.Data.Count; ++row)
        {
            // Shifts the ID inside the row itself before registering it, so perk 12 is stored and
            // looked up as 400012.
            table.Data[row].ID += 400000;
            TypeMap[table.Data[row].ID] = ItemCategory.Perk;
            TypeMapStr[table.Data[row].IDText] = ItemCategory.Perk;
            RowMap[table.Data[row].ID] = table.Data[row];
            RowMapStr[table.Data[row].IDText] = table.Data[row];
        }
    }
}

public class ShipRow : BaseItemRow
{
    // Exports
    public bool InShipyard;
    public string Prefab;
    public string DeadPrefab;
    public string DeathEffect;
    public string[] Slots;
    public int AttackPoints;
    public int ControlPoints;
    public int DefencePoints;
    public int PassivePoints;
    public string[] Group;
    public string Class;
    public float Speed;
    public float Agility;
    public float HP;
    public float TurretAngularVelocity;
    public float AccelerationForce;
    public float DecelerationForce;
    public float WaveFactor;
    public float SlideFactor;
    public float UphillEffect;
    public float DownhillEffect;
    public string UpgradeTo;
    public int CaptainRequirement;

    public int Defence;
    public float MaxSpeed;
    public float MaxAgility;
    public float MaxTurretAngularVelocity;
    public float MaxDefence;

    /// <summary>
    /// Both links are set only by PostProcess, from matches between UpgradeTo and another ship's
    /// IDText.
    /// </summary>
    public ShipRow UpgradeToResolved;
    public ShipRow UpgradeFromResolved;

    public Color Color;

    public static void PostProcess(DataTable<ShipRow> table)
    {
        for (int row = 0; row < table.Data.Count; ++row)
        {
            // Same shifting as for perks: a ship exported with ID 7 becomes 100007.
            table.Data[row].ID += 100000;
            TypeMap[table.Data[row].ID] = ItemCategory.Ship;
            TypeMapStr[table.Data[row].IDText] = ItemCategory.Ship;
            RowMap[table.Data[row].ID] = table.Data[row];
            RowMapStr[table.Data[row].IDText] = table.Data[row];
        }

        // Second pass, run after every ship is registered: it compares each ship's UpgradeTo with
        // every ship's IDText and links the pair both ways on a match. If several ships upgrade to
        // the same target, the target's UpgradeFromResolved ends up as the last of them in table
        // order.
        for (int row0 = 0; row0 < table.Data.Count; ++row0)
        {
            var row = table.Data[row0];
            for (int rowToResolve = 0; rowToResolve < table.Data.Count; rowToResolve++)
            {
                if (row.UpgradeTo == table.Data[rowToResolve].IDText)
                {
                    table.Data[rowToResolve].UpgradeFromResolved = row;
                    row.UpgradeToResolved = table.Data[rowToResolve];
                }
            }
        }
    }
}
