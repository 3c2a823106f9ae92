/*
 * Checks ItemSystem's stat and evolution rules against the shipped tables. The constructor runs
 * before each test: it resets the engine, loads the tables and creates the crew and inventory
 * controllers on one object. Own puts items straight into InventoryController, as the server's
 * Inventory message would, so ComputeStat can tell fitted items from ones in the bag.
 */
using System.Linq;
using Ocean.Data;
using UnityEngine;
using Xunit;
using Attr = Ocean.Data.PerksAttribute.Attribute;

// Stats from the shipped tables, with the crew and the inventory as their controllers hold them (no talents picked).
public class ItemSystemTests
{
    public ItemSystemTests()
    {
        EngineHost.Reset();
        Assert.Equal("", StaticDataTests.LoadShipped());
        var scene = new GameObject("Bootstrap");
        scene.AddComponent<RealtimeConnection>();
        scene.AddComponent<CrewController>();
        scene.AddComponent<InventoryController>();
    }

    static uint Id(string idText)
    {
        return BaseItemRow.GetRow<BaseItemRow>(idText).ID;
    }

    static uint Perk(string idText)
    {
        return StaticData.ItemPerks.Data.Single(p => p.ItemName == idText).ID;
    }

    // An item as the server's Inventory message gives it to the InventoryController.
    static InventoryItemBase Own(uint transientId, string idText, int context, int index, params uint[] perks)
    {
        // The context and index place the item: -1 is the bag, and the ship-stat test puts the
        // sloop and its fittings in context 0.
        var msg = new Ocean.Proto.Item { transient_id = transientId, type = Id(idText), context = context, index = index, xp = 0 };
        msg.perks.AddRange(perks);
        var item = InventoryItemBase.Create(msg);
        InventoryController.Instance.Items[transientId] = item;
        return item;
    }

    [Fact]
    public void ItemValueRunsFromBaseToMaxOverItsLevelsAndSkillItemsCarryTheirSkill()
    {
        uint cannon = Id("CANNON_LIGHT");
        // With no owned item, the level picks the value: the default gives 40, level 3 gives 60,
        // and int.MaxValue is held at the top value of 80. Cooldown is null for armor and for a
        // ship.
        Assert.Equal(40f, ItemSystem.ComputeStat(Attr.MainFunction, null, cannon));
        Assert.Equal(60f, ItemSystem.ComputeStat(Attr.MainFunction, null, cannon, 3));
        Assert.Equal(80f, ItemSystem.ComputeStat(Attr.MainFunction, null, cannon, int.MaxValue));
        Assert.Equal(2.5f, ItemSystem.ComputeStat(Attr.Cooldown, null, cannon));
        Assert.Null(ItemSystem.ComputeStat(Attr.Cooldown, null, Id("ARMOR_PLATING")));
        Assert.Null(ItemSystem.ComputeStat(Attr.Cooldown, null, Id("SLOOP_1")));
    }

    [Fact]
    public void ItemBonusesOfItsPerksAndOfTheCrewOfItsSkillGroupScaleIt()
    {
        CrewController.Talents.Add(TalentRow.Get("TALENT_CANNON_DAMAGE"));
        var cannon = Own(1, "CANNON_LIGHT", -1, 0, Perk("PERK_CANNON_DAMAGE"));
        var torpedo = Own(2, "TORPEDO", -1, 1);
        // The perk and talent bonuses add up before scaling: 40 × (1 + 0.10 + 0.05) = 46. The
        // torpedo has no perk and is outside the talent's group, so it keeps ValueBase.
        Assert.Equal(40f * (1f + 0.1f + 0.05f), ItemSystem.ComputeStat(cannon, Attr.MainFunction), 4);
        Assert.Equal(BaseItemRow.GetRow<ItemRow>("TORPEDO").ValueBase, ItemSystem.ComputeStat(torpedo, Attr.MainFunction));
    }

    [Fact]
    public void ShipStatsAddTheCrewAndTheItemsFittedToItThenScale()
    {
        CrewController.Talents.Add(TalentRow.Get("TALENT_SHIP_HEALTH"));
        CrewController.Talents.Add(TalentRow.Get("TALENT_SHIP_SPEED"));
        var sloop = Own(1, "SLOOP_1", 0, (int)InventoryController.Index.LOBBY);
        Own(2, "ARMOR_PLATING", 0, 0, Perk("PERK_ARMOR_HEALTH"));
        Own(3, "RIGGING", 0, 1);
        // in the bag, not fitted
        Own(4, "ARMOR_PLATING", -1, 0, Perk("PERK_ARMOR_HEALTH"));
        // The expected health is 800 + 100 + 150 = 1050, from the talent and the plating fitted in
        // context 0 with its perk; the plating in the bag adds nothing. Speed works out to (12 +
        // 0.5) × 1.05 = 13.125.
        Assert.Equal(800f + 100f + 150f, ItemSystem.ComputeStat(sloop, Attr.Health));
        // rigging's stat perk carries the rigging's value at its level
        Assert.Equal((12f + 0.5f) * 1.05f, ItemSystem.ComputeStat(sloop, Attr.Speed), 4);
    }

    [Fact]
    public void EvolutionNeedsARowAndItsTalent()
    {
        var cannon = BaseItemRow.GetRow<ItemRow>("CANNON_LIGHT");
        // Armor plating has no evolution row. The cannon has one but needs TALENT_CANNONEER_UNIQUE
        // in UniqueTalents first.
        Assert.Equal(ItemSystem.EvolveStatus.NO_EVOLUTION, ItemSystem.CanEvolve(BaseItemRow.GetRow<ItemRow>("ARMOR_PLATING")));
        Assert.Equal(ItemSystem.EvolveStatus.MISSING_TALENT, ItemSystem.CanEvolve(cannon));
        CrewController.UniqueTalents.Add("TALENT_CANNONEER_UNIQUE");
        Assert.Equal(ItemSystem.EvolveStatus.CAN_EVOLVE, ItemSystem.CanEvolve(cannon));
    }
}
