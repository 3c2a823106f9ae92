/*
 * Drives shipyard actions against the hub server: buying, activating and upgrading ships, buying
 * missing resources with pearls, fusing, and evolving. Most steps send the message a dialog would
 * send, often through OceanResources.Spend, and then wait until the client inventory or the server
 * account shows the result. Setup edits the server account directly in HubScene.Server callbacks,
 * sends the matching reply, and waits for the client to catch up.
 */
using System.Linq;
using Ocean.Data;
using Ocean.Proto;
using Xunit;

public class ShipyardTests
{
    /// <summary>
    /// Looks the row up again on each read, from the data loaded by the current harness.
    /// </summary>
    static ShipRow Frigate { get { return BaseItemRow.GetRow<ShipRow>("FRIGATE_1"); } }

    /// <summary>
    /// Sets the level in the server account, tells the client with a CaptainLevel reply, and waits
    /// until the client shows it.
    /// </summary>
    static void Captain(GameHarness game, uint level)
    {
        HubScene.Server(game, s => { s.Account.CaptainLevel = level; s.Reply(new CaptainLevel { level = level }); return 0; });
        // global:: is needed because this method's name hides the Captain type.
        HubScene.Until(game, () => global::Captain.Level == level, "captain level");
    }

    [Fact]
    public void BuyingAShipChangesResourcesAndTheInventory()
    {
        using (var game = new GameHarness())
        {
            HubScene.Enter(game);
            Captain(game, 3);
            HubScene.SetResource(game, ResourceType.Type.RES_GOLD, 10000);
            // as BuyShipDialog.Buy does
            OceanResources.Spend(() => RealtimeConnection.Send(new BuyShip { item_id = Frigate.ID }), null, new Price(Frigate.BuyCurrency, Frigate.BuyPrice));
            HubScene.Until(game, () => InventoryController.Instance.ContainsItem(Frigate.ID), "ship bought");
            var ship = HubScene.Item("FRIGATE_1");
            Assert.Equal(1, ship.Context);
            Assert.Equal((int)InventoryController.Index.LOBBY, ship.Index);
            // The price comes off the client's gold and the server account's gold alike.
            Assert.Equal(10000 - (int)Frigate.BuyPrice, OceanResources.Get(ResourceType.Type.RES_GOLD));
            Assert.Equal(10000 - (int)Frigate.BuyPrice, HubScene.Server(game, s => s.Account.Get(ResourceType.Type.RES_GOLD)));

            // the new ship made active, and the sloop upgraded to the next of its line
            RealtimeConnection.Send(new ActiveShip { index = 1 });
            // Reads the server account in each check until the active ship index becomes 1.
            HubScene.Until(game, () => HubScene.Server(game, s => s.Account.ActiveShip) == 1, "active ship");
            var sloop = HubScene.Item("SLOOP_1");
            RealtimeConnection.Send(new UpgradeShip { transient_id = sloop.TemporaryID });
            // The upgrade changes the item's base data in place, so the same object shows the new
            // id.
            HubScene.Until(game, () => sloop.BaseData.IDText == "SLOOP_2", "upgraded");
        }
    }

    [Fact]
    public void MissingResourcesAreBoughtWithPearlsOnlyWhenThePearlsSuffice()
    {
        using (var game = new GameHarness())
        {
            HubScene.Enter(game);
            Captain(game, 3);
            var manager = SocialTests.Make<DialogManager>();
            manager.gameObject.SetActive(true);
            var assets = SocialTests.Make<DialogAssets>();
            var missing = SocialTests.Make<BuyMissingResourcesDialog>();
            missing.m_priceLabelPrefab = SocialTests.Make<PriceLabel>().gameObject;
            assets.BuyMissingResourcesDialog = missing.gameObject;
            assets.OutOfPearlsDialog = SocialTests.Make<OutOfPearlsDialog>().gameObject;
            assets.gameObject.SetActive(true);
            // With only 5000 gold, the ship costs more than the player has, so Spend turns to the
            // missing-resources dialog.
            HubScene.SetResource(game, ResourceType.Type.RES_GOLD, 5000);
            HubScene.SetResource(game, ResourceType.Type.RES_PEARL, 0);

            // as BuyShipDialog.Buy does: the missing silver is priced in pearls, which the player doesn't have
            OceanResources.Spend(() => RealtimeConnection.Send(new BuyShip { item_id = Frigate.ID }), null, new Price(Frigate.BuyCurrency, Frigate.BuyPrice));
            // The shortfall is BuyPrice − 5000 gold, converted with ConvertToHC into the pearl
            // cost the dialog should show.
            int pearls = OceanResources.ConvertToHC(new Price(ResourceType.Type.RES_GOLD, (int)Frigate.BuyPrice - 5000));
            Assert.True(missing.gameObject.activeSelf);
            Assert.Equal(pearls, missing.m_cost.Cost.Value);
            missing.OkClicked();
            Assert.True(assets.OutOfPearlsDialog.activeSelf);
            // Thirty frames pass with no ship in the inventory, so nothing was bought without
            // pearls.
            game.Frames(30);
            Assert.False(InventoryController.Instance.ContainsItem(Frigate.ID));

            // with the pearls, its OK buys the ship
            HubScene.SetResource(game, ResourceType.Type.RES_PEARL, 50);
            missing.OkClicked();
            HubScene.Until(game, () => InventoryController.Instance.ContainsItem(Frigate.ID), "ship bought with pearls");
            HubScene.Until(game, () => OceanResources.Get(ResourceType.Type.RES_PEARL) == 50 - pearls, "pearls paid");
            // All 5000 gold is used up, and the rest of the price is paid in pearls.
            Assert.Equal(0, OceanResources.Get(ResourceType.Type.RES_GOLD));
        }
    }

    [Fact]
    public void FusingGivesXPAndEvolutionMakesTheTarget()
    {
        using (var game = new GameHarness())
        {
            HubScene.Enter(game);
            HubScene.Give(game, "CANNON_LIGHT", "SPEED_BOOST");
            // The casts give access to TotalXP and ItemData, which the rest of the test reads.
            var cannon = (InventoryItem)HubScene.Item("CANNON_LIGHT");
            var feed = (InventoryItem)HubScene.Item("SPEED_BOOST");
            FuseResult fused = null;
            RealtimeConnection.AddListener<FuseResult>(msg => fused = msg);
            // as FuseDialog.FuseClicked does
            OceanResources.Spend(() =>
            {
                var msg = new FuseItems { item_id = cannon.TemporaryID };
                msg.feed.Add(feed.TemporaryID);
                RealtimeConnection.Send(msg);
            }, null, new Price(cannon.ItemData.FuseCurrency, cannon.ItemData.FusePrice));
            HubScene.Until(game, () => fused != null, "fused");
            // The cannon's total XP becomes exactly what FuseXP gives for the one fed item.
            Assert.Equal(FuseDialog.FuseXP(feed), cannon.TotalXP);
            // The fed item is consumed and leaves the inventory.
            Assert.False(InventoryController.Instance.Items.ContainsKey(feed.TemporaryID));

            // The evolution needs the cannoneer's unique talent (level 3): the client offers it once the crew has it.
            HubScene.Give(game, "CANNON_LIGHT", "CANNON_LIGHT");
            var row = StaticData.Evolution.Data.Single(r => r.SourceID == "CANNON_LIGHT");
            // Every other light cannon goes in as material; the cannon being evolved is left out.
            var materials = InventoryController.Instance.Items.Values.Where(i => i.BaseData.IDText == "CANNON_LIGHT" && i != cannon).Select(i => i.TemporaryID).ToList();
            // The talent is not learnt yet, so CanEvolve refuses with MISSING_TALENT before the
            // crew is changed.
            Assert.Equal(ItemSystem.EvolveStatus.MISSING_TALENT, ItemSystem.CanEvolve(cannon.ItemData));
            HubScene.Server(game, s =>
            {
                // Changes crew member 1 in the server account and sends the whole crew message
                // back, so the client sees the new level and talents.
                var c = s.Account.Crew[1];
                c.level = 3;
                c.talents.AddRange(new uint[] { 0, 0, 1 });
                c.respec_talents.AddRange(new uint[] { 0, 0, 1 });
                s.Reply(s.Account.CrewMessage());
                return 0;
            });
            HubScene.Until(game, () => ItemSystem.CanEvolve(cannon.ItemData) == ItemSystem.EvolveStatus.CAN_EVOLVE, "talent learnt");
            EvolutionResult evolved = null;
            RealtimeConnection.AddListener<EvolutionResult>(msg => evolved = msg);
            var evolve = new Evolution { item_id = cannon.TemporaryID, evolution_id = row.EvolutionID };
            evolve.feed.AddRange(materials);
            RealtimeConnection.Send(evolve);
            // Waits for the result message and for the item id to become the evolution's target.
            HubScene.Until(game, () => evolved != null && cannon.BaseData.IDText == row.TargetID, "evolved");
            Assert.All(materials, id => Assert.False(InventoryController.Instance.Items.ContainsKey(id)));
            // The evolved item starts again from 0 XP.
            Assert.Equal(0, cannon.TotalXP);
        }
    }
}
