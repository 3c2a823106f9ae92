/*
 * Tests that drive the hub's shop through a GameHarness: buying an offer, having the server refuse
 * a second purchase of it, marking the shop seen, hurrying it for pearls and taking the free skip.
 * Each test enters the hub first. It then acts through the client controllers and waits with
 * HubScene.Until until the client state shows the server's answer.
 */
using System.Linq;
using Ocean.Data;
using Ocean.Proto;
using Xunit;

public class ShopTests
{
    [Fact]
    public void BuyingAnOfferPaysAndFillsTheBag()
    {
        using (var game = new GameHarness())
        {
            HubScene.Enter(game);
            int gold = OceanResources.Get(ResourceType.Type.RES_GOLD);
            // The first offer of type 1. First throws if the shop has none, so the test needs such
            // an offer in the shop.
            var offer = ShopController.Shop.items.First(o => o.type == 1u);
            BuyResult result = null;
            // The listener is added before the purchase is sent, so the BuyResult cannot arrive
            // before anything is listening.
            RealtimeConnection.AddListener<BuyResult>(msg => result = msg);
            HubScene.Buy(game, 1u);
            HubScene.Until(game, () => result != null, "buy result");
            // The bag must hold exactly one item of type 1, and its temporary id must be the
            // single transient id the result reports.
            Assert.Equal(InventoryController.Instance.Items.Values.Single(i => i.TypeID == 1u).TemporaryID, result.transient_id.Single());
            // Gold drops by the amount of the offer's first price entry and by nothing else.
            Assert.Equal(gold - (int)offer.price[0].amount, OceanResources.Get(ResourceType.Type.RES_GOLD));
            Assert.Equal(HubTutorialFlow.State.Shipyard, HubTutorialFlow.CurrentState);

            // an offer is sold once: buying it again is refused and the silver stays as the server has it
            var buy = new BuyItem();
            // A raw BuyItem for the same offer, addressed by the shop id and the offer's position
            // in the items list. HubScene.Buy is not used here.
            buy.items.Add(new BuyItem.Purchase { shop_index = ShopController.Shop.id, item_index = (uint)ShopController.Shop.items.IndexOf(offer) });
            // The gold is spent locally first, so the count reads gold minus twice the price. The
            // wait below passes only once the refusal brings it back to gold minus one price.
            OceanResources.Use(ResourceType.Type.RES_GOLD, (int)offer.price[0].amount);
            RealtimeConnection.Send(buy);
            HubScene.Until(game, () => OceanResources.Get(ResourceType.Type.RES_GOLD) == gold - (int)offer.price[0].amount, "refused purchase undone");
            // The refused purchase must not add a second item of type 1.
            Assert.Single(InventoryController.Instance.Items.Values.Where(i => i.TypeID == 1u));
        }
    }

    [Fact]
    public void SeenHurryAndFreeSkipRenewTheShop()
    {
        using (var game = new GameHarness())
        {
            HubScene.Enter(game);
            Assert.False(ShopController.Shop.seen);
            ShopController.Instance.SetSeen();
            HubScene.Until(game, () => HubScene.Server(game, s => s.Account.Shop.seen), "seen");

            // hurrying costs the time left in pearls, as ShopUI prices it
            var shop = ShopController.Shop;
            // Seconds left until the shop expires, rounded up; 90.2 seconds left gives 91.
            int seconds = UnityEngine.Mathf.CeilToInt(RealtimeConnection.Instance.MakeFrame(shop.expiration_time).Time - RealtimeConnection.Instance.Frame.Time);
            var price = new Price(ResourceType.Type.RES_PEARL, OceanResources.TimeToHC(seconds, StaticData.GetConfigFloat("SHOP_HURRY_MULTIPLIER")));
            // Ten pearls above the price, so 10 should remain after the hurry; the range up to 11
            // leaves one pearl of slack.
            HubScene.SetResource(game, ResourceType.Type.RES_PEARL, price.Value + 10);
            ShopController.Instance.Hurry(price, null);
            // A renewed shop carries the next id.
            HubScene.Until(game, () => ShopController.Shop.id == shop.id + 1, "new shop");
            Assert.False(ShopController.Shop.seen);
            Assert.InRange(OceanResources.Get(ResourceType.Type.RES_PEARL), 10, 11);

            // the free skip comes after an ad (the ad stand-in completes it), once a shop
            Assert.True(ShopController.Shop.free_shop_available);
            ShopController.Instance.FreeHurry();
            // The free skip renews the shop once more, so the id ends two above the first shop's.
            HubScene.Until(game, () => ShopController.Shop.id == shop.id + 2, "skipped");
            Assert.False(ShopController.Shop.free_shop_available);
        }
    }
}
