/*
 * Row types for data tables loaded through Ocean.Data, with each public field holding one column
 * of a table. Several row types have a static PostProcess that takes the whole DataTable after
 * loading, adjusts values in place and fills static lookup dictionaries. The static Get methods
 * read those dictionaries, so they only find rows after PostProcess has run for that table. Rows
 * without PostProcess carry data only and offer no lookup here.
 */
using Ocean.Data;
using System.Collections.Generic;

public class ItemBoxRow : BaseItemRow
{
    public string Category;
    public string Description;
    public string Icon;
    public int InventoryNeed;

    /// <summary>
    /// Runs over every loaded box row and adds 500000 to its ID, so a source ID of 12 becomes
    /// 500012. It then registers the row in the four shared BaseItemRow maps, by the shifted
    /// numeric ID and by IDText, and marks it as a Box. The offset is applied in place, so calling
    /// this twice on the same table shifts the IDs again. The maps use indexer assignment, so a
    /// repeated ID or IDText keeps the last row.
    /// </summary>
    public static void PostProcess(DataTable<ItemBoxRow> table)
    {
        for (int i = 0; i < table.Data.Count; ++i)
        {
            // This must come before the map writes below, because they key on the shifted ID.
            table.Data[i].ID += 500000;
            BaseItemRow.TypeMap[table.Data[i].ID] = BaseItemRow.ItemCategory.Box;
            BaseItemRow.TypeMapStr[table.Data[i].IDText] = BaseItemRow.ItemCategory.Box;
            BaseItemRow.RowMap[table.Data[i].ID] = table.Data[i];
            BaseItemRow.RowMapStr[table.Data[i].IDText] = table.Data[i];
        }
    }
}
public class SlotRow : BaseRow 
{
    public uint ID;
    public string IDText;
    public ItemSlotCategory.Ctg SlotCategory;
    public string[] ItemRestriction;

    
}
public class EffectRow : BaseRow 
{
    public string EffectID;
    public EffectsReason.Reason Reason;
    public EffectsCondition.Condition Condition1;
    public EffectsCondition.Condition Condition2;
    public string ConditionValue1;
    public string ConditionValue2;
    public EffectsProcAction.Action ProcAction;
    public string Visual;
    public float? Duration;
    public string BuffPerk;
    
}
public class ProjectileRow : BaseRow 
{
    public string ProjectileID;
    public string Visual;
    public ProjectileType.Type Type;
    public float? Radius;
    
}

public class SkillRow : BaseRow
{
    public string ID;
    public string[] Group;
    public uint AutoAim;
    public SkillAiming.Type Aiming;
    public string AimingVisualization;
    public float? AimingData;
    public float? AimingSpread;
    public float? MinRange;
    public float? MaxRange;
    public float? AimingRange;
    public float? ArcHeight;
    public float? FlightTime;
    public float Cooldown;
    public float? ProjectileSpeed;
    public uint? ProjectileCount;
    public string ProjectileSpread;
    public float? ArmingDistance;

    /// <summary>
    /// Keyed by the string ID column and filled only by PostProcess. Get throws
    /// KeyNotFoundException for any ID that is not registered, including every lookup made before
    /// PostProcess.
    /// </summary>
    protected static Dictionary<string, SkillRow> RowMap = new Dictionary<string, SkillRow>();
    public static SkillRow Get(string ID) { return RowMap[ID]; }

    public static void PostProcess(DataTable<SkillRow> table)
    {
        for (int i = 0; i < table.Data.Count; ++i)
        {
            RowMap[table.Data[i].ID] = table.Data[i];
        }
    }
}

public class AchievementRow : BaseRow 
{
    public enum AchievementStatus
    {
        ENABLED, 
        DISABLED
    }

    public uint ID;
    public string IDText;
    public string Name;
    public string Description;
    public string Icon;
    public Achievement.Group Group;
    public uint Tier;
    public ulong Requirement;
    public string Reward;
    public AchievementStatus Status;
}
public class BundleRow : BaseRow 
{
    public string BundleID;
    public string[] Items;
    public int? HC;
    public int? SC_ITEM;
    public int? SC_CREW;
    public int? VICTORY_TOKEN;
    public int? InventorySlots;
}
public class XPCurveRow : BaseRow 
{
    public string CurveID;
    public int[] Values;
    

    /// <summary>
    /// Turns each row's per-level values into running totals from index 1 on and forces index 0 to
    /// zero, so Values {5, 10, 20, 30} becomes {0, 10, 30, 60}. Index 0 is never added to the sum.
    /// An empty array throws on the arr[0] write. The change is made in place, so a second call
    /// would accumulate the totals again.
    /// </summary>
    public static void PostProcess(DataTable<XPCurveRow> table)
    {
        for (int i = 0; i < table.Data.Count; ++i)
        {
            int sum = 0;
            var arr = table.Data[i].Values;
            for(int x=1;x<arr.Length;++x)
            {
                sum = sum + arr[x];
                arr[x] = sum;
            }
            arr[0] = 0;
        }
    }
}
public class EvolutionRow : BaseRow
{
    public uint EvolutionID;
    public string SourceID;
    public string[] Materials;
    public uint Price;
    public ResourceType.Type Currency;
    public string TargetID;
    public string TalentRequirement;
}
public class ResourcesRow : BaseRow
{
    public ResourceType.Type ResourceID;
    public string Icon;
    public float ConversionRatio;
}
public class CrewRow : BaseRow {
    public uint ID;
    public string IDText;
    public string Name;
    public string Icon;
    public UnityEngine.Color Color;
    public string Description;
}

public class BasePerkRow : BaseRow
{
	public uint ID;
	public string SkillGroup;
	public string SkillGroupName;
    public string EffectGroup;
    /// <summary>
    /// Attribute, AttributeOperation and AttributeValue are nullable, so a perk row can leave them
    /// unset.
    /// </summary>
    public PerksAttribute.Attribute?Attribute;
	public PerksAttributeOperation.Operation?AttributeOperation;
	public float? AttributeValue;
	public PerksType.Type Type;
    public PerksScope.Scope Scope;
}


public class ItemPerksRow : BasePerkRow {
	/// <summary>
	/// Keyed by ID after the 400000 offset, so Get expects the shifted value: a table row with ID 3
	/// is found with Get(400003).
	/// </summary>
	protected static Dictionary<uint, ItemPerksRow> RowMap = new Dictionary<uint, ItemPerksRow>();
	public static ItemPerksRow Get(uint ID) { return RowMap[ID]; }

	public string ItemName;
	public string Name;
	public string Description;
	public string Icon;
	public string SkillGroupIcon;
    public bool ShowValueAsPercentage;

	public static void PostProcess(DataTable<ItemPerksRow> table)
	{
		for (int i = 0; i < table.Data.Count; ++i)
		{
			table.Data[i].ID += 400000;
			RowMap[table.Data[i].ID] = table.Data[i];
		}
	}
}

public class CrewPerksRow : BasePerkRow {
	protected static Dictionary<string, CrewPerksRow> RowMap = new Dictionary<string, CrewPerksRow>();
	public static CrewPerksRow Get(string ID) { return RowMap[ID]; }
    /// <summary>
    /// Unlike Get, this returns null instead of throwing, both for a null ID (Dictionary rejects
    /// null keys) and for an ID with no registered row.
    /// </summary>
    public static CrewPerksRow GetOrDefault(string ID)
    { 
        if (ID == null)
            return null;

        CrewPerksRow ret;
        RowMap.TryGetValue(ID, out ret);
        return ret;
    }

	public string IDText;
    public bool? ShowValueAsPercentage;

	/// <summary>
	/// Adds 200000 to each numeric ID, but the map is keyed by IDText, so lookups through Get are
	/// unaffected by the offset; only code reading the ID field sees it.
	/// </summary>
	public static void PostProcess(DataTable<CrewPerksRow> table)
	{
		for (int i = 0; i < table.Data.Count; ++i)
		{
		    table.Data[i].ID += 200000;
			RowMap[table.Data[i].IDText] = table.Data[i];
		}
	}
}

public class EffectPerksRow : BasePerkRow {
	protected static Dictionary<string, EffectPerksRow> RowMap = new Dictionary<string, EffectPerksRow>();
	public static EffectPerksRow Get(string ID) { return RowMap[ID]; }
	public string IDText;
	public PerksBuffType.BuffType BuffType;
	public string BuffIcon;
	public UnityEngine.Color? BuffColor;
	public UnityEngine.Color? BuffRingColor;
	public bool IsBuff;

	/// <summary>
	/// Same scheme as crew perks with an offset of 300000: the numeric ID is shifted in place and
	/// the row is registered under IDText, and a repeated IDText keeps the last row.
	/// </summary>
	public static void PostProcess(DataTable<EffectPerksRow> table)
	{
		for (int i = 0; i < table.Data.Count; ++i)
		{
			table.Data[i].ID += 300000;
			RowMap[table.Data[i].IDText] = table.Data[i];
		}
	}
}

public class CrewLevelRow : BaseRow 
{
    public string IDText;
    public int Level;
    public int CaptainRequirement;
    public int XP;
    public int TrainingTime;
    public int Price;
    public ResourceType.Type Currency;
    public string[] Talents;
}
public class XPBonusRow : BaseRow 
{
    public int Count;
    public float Multiplier;
    
}
public class TalentRow : BaseRow 
{
	/// <summary>
	/// Keyed by TalentID, not by the integer ID field.
	/// </summary>
	protected static Dictionary<string, TalentRow> RowMap = new Dictionary<string, TalentRow>();
	public static TalentRow Get(string ID) { return RowMap[ID]; }

    public int ID;
    public string TalentID;
    public TalentType.Type Type;
    public string PerkID;
    public string Image;
    public string Icon;
    public string IconDescription;
    public string Exclusion;
    public float? FusingGroupBonus;
    public string[] FusingGroups;
    public float? SCCrewBonus;
    public float? SCItemBonus;
    public UnityEngine.Color? Color;
    public string TalentDescription;

    public static void PostProcess(DataTable<TalentRow> table)
    {
        for (int i = 0; i < table.Data.Count; ++i)
        {
            RowMap[table.Data[i].TalentID] = table.Data[i];
        }
    }
}
public class UnlearningRow : BaseRow 
{
    public int Points;
    public int Time;
    
}
public class TimeToHCRow : BaseRow 
{
    public int Hours;
    public int HC;
}
public class CaptainRow : BaseRow 
{
    public int LevelID;
    public uint XPReq;
    public string RewardBundleID;
    public int SCItemLimit;
    public int SCCrewLimit;
    public int VictoryTokenLimit;
}
public class StatsRow : BaseRow 
{
    public string ID;
    public string[] Group;
    public string[] Perks;
    

	protected static Dictionary<string, StatsRow> RowMap = new Dictionary<string, StatsRow>();
	public static StatsRow Get(string ID) { return RowMap[ID]; }

    /// <summary>
    /// Registers each row under its string ID; a later row with the same ID replaces the earlier
    /// one.
    /// </summary>
    public static void PostProcess(DataTable<StatsRow> table)
    {
        for (int i = 0; i < table.Data.Count; ++i)
        {
            RowMap[table.Data[i].ID] = table.Data[i];
        }
    }
}
public class IAPRow : BaseRow 
{
    public uint ID;
    public string IAPID;
    public ResourceType.Type Currency;
    public uint Amount;
    public string Image;
    public string Text;
    public string Ribbon;
    public int? Placement;
}
public class EmblemBasesRow : BaseRow 
{
    public uint ID;
    public bool Flippable;
    public bool SecondHue;
    public string Filename;
}
public class EmblemIconsRow : BaseRow 
{
    public uint ID;
    public bool Selectable;
    public string Filename;
}
public class InventoryUpgradePriceRow : BaseRow 
{
    public Ocean.Data.ResourceType.Type Currency;
    public int Cost;
}

public class InfamyLevel : BaseRow
{
    public uint Infamy;
    public string TextID;
};
