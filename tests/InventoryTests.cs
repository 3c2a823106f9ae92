/*
 * Drives inventory actions end to end through GameHarness. Each test boots into the hub and sends
 * over RealtimeConnection the message the UI would send. It then waits with HubScene.Until for the
 * server's answer to change InventoryController or OceanResources. Prices go through
 * OceanResources.Spend, as the game's dialogs pay them. Context -1 is the bag; context 0 holds the
 * sloop's slots.
 */
using System.Linq;
using Ocean.Data;
using Ocean.Proto;
using Xunit;

public class InventoryTests
{
    [Fact]
    public void ItemsMoveFitToTheShipAndSell()
    {
        using (var game = new GameHarness())
        {
            HubScene.Enter(game);
            // Offer type 1 is the light cannon, which arrives in the bag, context -1; the sale
            // below waits for type 1 to be gone.
            HubScene.Buy(game, 1u);
            var cannon = (InventoryItem)HubScene.Item("CANNON_LIGHT");
            Assert.Equal(-1, cannon.Context);

            // within the bag, then onto the sloop's first attack slot (the tutorial's shipyard step)
            RealtimeConnection.Send(new MoveItem { transient_id = cannon.TemporaryID, context = -1, index = 3 });
            HubScene.Until(game, () => cannon.Index == 3, "moved in the bag");
            RealtimeConnection.Send(new MoveItem { transient_id = cannon.TemporaryID, context = 0, index = 0 });
            HubScene.Until(game, () => cannon.Context == 0 && cannon.Index == 0, "fitted");
            Assert.Equal(HubTutorialFlow.State.ShipyardDone, HubTutorialFlow.CurrentState);

            // a control slot doesn't take a cannon: the server puts it back where it stands
            cannon.Context = 0;
            cannon.Index = 8;
            RealtimeConnection.Send(new MoveItem { transient_id = cannon.TemporaryID, context = 0, index = 8 });
            HubScene.Until(game, () => cannon.Index == 0, "refused move undone");

            // Gold is read before selling, because it must rise by exactly the cannon's SellPrice.
            int gold = OceanResources.Get(ResourceType.Type.RES_GOLD);
            RealtimeConnection.Send(new SellItem { transient_id = cannon.TemporaryID });
            HubScene.Until(game, () => !InventoryController.Instance.ContainsItem(1u), "sold");
            HubScene.Until(game, () => OceanResources.Get(ResourceType.Type.RES_GOLD) == gold + (int)cannon.BaseData.SellPrice, "sale paid");
        }
    }

    [Fact]
    public void BagSlotsAreBoughtAndBoxesOpen()
    {
        using (var game = new GameHarness())
        {
            HubScene.Enter(game);
            var inventory = InventoryController.Instance;
            int gold = OceanResources.Get(ResourceType.Type.RES_GOLD);
            // This is the first upgrade row's cost; once it is paid, the bag holds 25 slots.
            int cost = StaticData.InventoryUpgradePrices.Data[0].Cost;
            OceanResources.Spend(() => RealtimeConnection.Send<BuyInventorySlots>(null), null, new Price(ResourceType.Type.RES_GOLD, cost));
            HubScene.Until(game, () => inventory.Size == 25, "slots bought");
            HubScene.Until(game, () => OceanResources.Get(ResourceType.Type.RES_GOLD) == gold - cost, "slots paid");

            HubScene.Give(game, "BOX_SUPPLY");
            var box = (InventoryBox)HubScene.Item("BOX_SUPPLY");
            OpenResult result = null;
            // The listener is added before the send, so the OpenResult can't arrive unseen. The
            // box then leaves the inventory, and each of its BoxData.InventoryNeed new ids must be
            // a known item.
            RealtimeConnection.AddListener<OpenResult>(msg => result = msg);
            RealtimeConnection.Send(new OpenItem { transient_id = box.TemporaryID });
            HubScene.Until(game, () => result != null, "box opened");
            Assert.False(inventory.Items.ContainsKey(box.TemporaryID));
            Assert.Equal(box.BoxData.InventoryNeed, result.transient_id.Count);
            Assert.All(result.transient_id, id => Assert.True(inventory.Items.ContainsKey(id)));
        }
    }

    [Fact]
    public void PerksAreSlottedIntoItemsAndSalvaged()
    {
        using (var game = new GameHarness())
        {
            HubScene.Enter(game);
            HubScene.Give(game, "CANNON_LIGHT", "PERK_CANNON_DAMAGE");
            var cannon = (InventoryItem)HubScene.Item("CANNON_LIGHT");
            var perk = (InventoryPerk)HubScene.Item("PERK_CANNON_DAMAGE");
            // as PerkFitDialog.SlotPerks sends it
            RealtimeConnection.Send(new SlotPerk { target_id = cannon.TemporaryID, source_id = perk.TemporaryID });
            // Slotting uses up the perk item: it leaves the inventory, and its TypeID appears as
            // the cannon's only perk.
            HubScene.Until(game, () => cannon.Perks.Count == 1 && !InventoryController.Instance.Items.ContainsKey(perk.TemporaryID), "slotted");
            Assert.Equal(perk.TypeID, cannon.Perks[0]);

            // as PerkInfoDialog.SalvageClicked does: the salvage price is paid and the perk is loose again
            var row = BaseItemRow.GetRow<PerkItemRow>(perk.TypeID);
            // This is the balance before salvaging. The server's account, read on its own thread,
            // must end lower by exactly SalvagePrice, and the perk comes back as a loose item.
            int sugar = OceanResources.Get(row.SalvageCurrency);
            OceanResources.Spend(() => RealtimeConnection.Send(new SalvagePerk { item_id = cannon.TemporaryID, perk_index = 0 }), null, new Price(row.SalvageCurrency, row.SalvagePrice));
            HubScene.Until(game, () => cannon.Perks.Count == 0 && InventoryController.Instance.ContainsItemInInventory(perk.TypeID), "salvaged");
            Assert.Equal(sugar - row.SalvagePrice, HubScene.Server(game, s => s.Account.Get(row.SalvageCurrency)));
        }
    }
}
