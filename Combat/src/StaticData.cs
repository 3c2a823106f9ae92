/*
 * Holds each loaded data table as a static field and builds them from named data assets. It also
 * offers typed config lookups by key. Load rebuilds every table after clearing the shared item
 * maps, while LoadMaps refreshes only the maps table. The plain config getters throw when a key is
 * absent, repeated or unset; the OrDefault versions fall back to the given default.
 */
using UnityEngine;
using System;


public static class StaticData {

    #region Tables
    public static DataTable<MapRow> Maps;
    public static DataTable<ConfigRow> Config;
    public static DataTable<ItemRow> Items;
    public static DataTable<ShipRow> Ships;
    public static DataTable<SlotRow> Slots;
    public static DataTable<EffectRow> Effects;
    public static DataTable<ProjectileRow> Projectiles;
    public static DataTable<SkillRow> Skills;
    public static DataTable<PerkItemRow> PerkItems;
    public static DataTable<ItemBoxRow> ItemBoxes;
    public static DataTable<AchievementRow> Achievements;
    public static DataTable<BundleRow> Bundles;
    public static DataTable<XPCurveRow> XPCurves;
    public static DataTable<EvolutionRow> Evolution;
    public static DataTable<ResourcesRow> Resources;

    public static DataTable<CrewRow> Crew;
    public static DataTable<CrewPerksRow> CrewPerks;
    public static DataTable<ItemPerksRow> ItemPerks;
    public static DataTable<EffectPerksRow> EffectPerks;
    public static DataTable<CrewLevelRow> CrewLevels;
    public static DataTable<XPBonusRow> XPBonus;

    public static DataTable<TalentRow> Talents;
    public static DataTable<UnlearningRow> UnlearningCosts;
    public static DataTable<TimeToHCRow> TimeToHC;
    public static DataTable<CaptainRow> Captain;
    public static DataTable<StatsRow> Stats;
    public static DataTable<IAPRow> IAPs;


    public static DataTable<EmblemBasesRow> EmblemBases;
    public static DataTable<EmblemIconsRow> EmblemIcons;
    public static DataTable<InventoryUpgradePriceRow> InventoryUpgradePrices;
    public static DataTable<InfamyLevel> InfamyLevels;

    #endregion

    public static void Load(Assets assets)
    {
        // Empties the shared item maps first, so rows from an earlier load do not stay mixed with
        // the new ones.
        BaseItemRow.Clear();
        Load(out Maps, "maps", assets);
        Load(out Config, "config", assets);
        Load(out Items, "items", assets);
        Load(out Ships, "ships", assets);
        Load(out Slots, "slots", assets);
        Load(out Effects, "effects", assets);
        Load(out Projectiles, "projectiles", assets);
        Load(out Skills, "skills", assets);
        Load(out PerkItems, "item_perks", assets);
        Load(out ItemBoxes, "boxes", assets);
        Load(out Achievements, "achievements", assets);
        Load(out Bundles, "bundles", assets);
        Load(out XPCurves, "xp_curve", assets);
        Load(out Evolution, "evolution", assets);
        Load(out Resources, "resources", assets);

        Load(out Crew, "crew", assets);
        Load(out CrewPerks, "crew_perks", assets);
        // Reads the same "item_perks" asset as PerkItems, but into a different row type.
        Load(out ItemPerks, "item_perks", assets);
        Load(out EffectPerks, "effect_perks", assets);
        Load(out CrewLevels, "crew_levels", assets);
        Load(out XPBonus, "xp_bonus", assets);
        Load(out Talents, "talents", assets);
        Load(out UnlearningCosts, "unlearning_cost", assets);
        Load(out TimeToHC, "time_to_HC", assets);
        Load(out Captain, "captain", assets);
        Load(out Stats, "stats", assets);
        Load(out IAPs, "iaps", assets);

        Load(out EmblemBases, "emblem_bases", assets);
        Load(out EmblemIcons, "emblem_icons", assets);
        Load(out InventoryUpgradePrices, "inventory_upgrade_prices", assets);

        Load(out InfamyLevels, "infamy_levels", assets);

    }

    //This should only be called from 0.Start scene, after the reload assets. Doesnt work as we call load with the assets
    //because the start scene will not have access to the newly reloaded ones.
    public static void LoadMaps(Assets assets)
    {
        Load(out Maps, "maps", assets);
    }


    private static void Load<T>(out T table, string path, Assets assets) where T:class
    {
        var data = assets.GetData(path, false);
        
        // Passes the raw data as the only constructor argument, so T needs a public constructor
        // that accepts it or this throws at runtime.
        table = Activator.CreateInstance(typeof(T), data) as T;
    }


    #region Access operators
    /// <summary>
    /// Single throws for a missing or repeated key, and .Value throws when U32Val is null.
    /// </summary>
    public static uint GetConfigUInt(string key) { return Config.Data.Single(r => r.Key == key).U32Val.Value; }
    /// <summary>
    /// The unchecked cast from uint turns values above int.MaxValue negative.
    /// </summary>
    public static int GetConfigInt(string key) { return (int)(Config.Data.Single(r => r.Key == key).U32Val.Value); }
    public static int GetConfigIntOrDefault(string key, int defaultValue = 0)
    {
        var row = Config.Data.SingleOrDefault(r => r.Key == key);
        // The default is cast to uint and back, so negative defaults return unchanged: -1 becomes
        // uint.MaxValue and then -1 again.
        return (int) ((row != null && row.U32Val.HasValue) ? row.U32Val.Value : (uint)defaultValue);
    }
    /// <summary>
    /// Any nonzero value counts as true.
    /// </summary>
    public static bool GetConfigBool(string key) { return (Config.Data.Single(r => r.Key == key).U32Val.Value != 0); }
    public static bool GetConfigBoolOrDefault(string key, bool defaultValue = false)
    {
        var row = Config.Data.SingleOrDefault(r => r.Key == key);
        return (row != null && row.U32Val.HasValue) ? (row.U32Val.Value != 0) : defaultValue;
    }
    public static float GetConfigFloat(string key) { return Config.Data.Single(r => r.Key == key).FloatVal.Value; }
    public static string GetConfigString(string key) { return Config.Data.Single(r => r.Key == key).StringVal; }
    public static string GetConfigStringOrDefault(string key, string defaultValue = null)
    {
        var row = Config.Data.SingleOrDefault(r => r.Key == key);
        // A row that exists but has a null StringVal returns null, not the default.
        return (row != null) ? row.StringVal : defaultValue;
    }
    #endregion

}
