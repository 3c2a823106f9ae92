// Stand-in for the game's server: the shop (offers, timer, hurry, free skip, seen, buying), in-app purchases and ad bonuses.
using System;
using System.Collections.Generic;
using System.Linq;
using Ocean.Data;
using Ocean.Proto;

namespace GameServer
{
    public partial class Account
    {
        public Shop Shop;
        // The ad bonus of the last match result (ArenaResult.bonus_resources), granted once on AdWatched.
        public List<ArenaResult.Resource> AdBonus = new List<ArenaResult.Resource>();
    }

    public partial class Session
    {
        const int SHOP_OFFERS = 6;
        const int SHOP_SECONDS = 4 * 3600;

        // A new set of offers drawn from the items, perks and boxes on sale; the first shop holds the tutorial's cannon.
        void NewShop(bool freeSkip)
        {
            uint id = Account.Shop == null ? 1 : Account.Shop.id + 1;
            var random = new Random((int)(Account.ClientID * 7919 + id));
            var pool = StaticData.Items.Data.Cast<BaseItemRow>().Concat(StaticData.PerkItems.Data).Concat(StaticData.ItemBoxes.Data)
                .Where(r => r.BuyPrice > 0).OrderBy(r => random.Next()).ToList();
            if (id == 1) pool.Insert(0, BaseItemRow.GetRow<BaseItemRow>(HubTutorialFlow.TUTORIAL_ITEM));
            var shop = new Shop { id = id, expiration_time = Frame + (uint)(SHOP_SECONDS * FRAMES_PER_SECOND), free_shop_available = freeSkip, seen = false };
            foreach (var row in pool.Distinct().Take(SHOP_OFFERS))
            {
                var offer = new ShopItem { type = row.ID, state = ShopItem.State.ENABLED };
                offer.price.Add(new Resource { type = row.BuyCurrency, amount = row.BuyPrice });
                shop.items.Add(offer);
            }
            Account.Shop = shop;
        }

        void UpdateShop()
        {
            if (Account.Shop == null) NewShop(true);
            else if (Frame >= Account.Shop.expiration_time)
            {
                NewShop(true);
                Reply(Account.Shop);
            }
        }

        void Handle(ShopSeen msg)
        {
            Account.Shop.seen = true;
        }

        // The price the client shows: the time left in pearls, times SHOP_HURRY_MULTIPLIER.
        void Handle(HurryShop msg)
        {
            int seconds = (int)Math.Ceiling(Math.Max(0, (long)Account.Shop.expiration_time - Frame) / (double)FRAMES_PER_SECOND);
            int price = OceanResources.TimeToHC(seconds, StaticData.GetConfigFloat("SHOP_HURRY_MULTIPLIER"));
            if (Account.TryPay(new Price(ResourceType.Type.RES_PEARL, price)))
            {
                NewShop(Account.Shop.free_shop_available);
            }
            Reply(Account.ResourcesMessage());
            Reply(Account.Shop);
        }

        // Skipping the shop after an ad, once a shop.
        void Handle(FreeShopSkip msg)
        {
            if (Account.Shop.free_shop_available) NewShop(false);
            Reply(Account.Shop);
        }

        void Handle(BuyItem msg)
        {
            var offers = msg.items.Select(p => p.shop_index == Account.Shop.id && p.item_index < Account.Shop.items.Count ? Account.Shop.items[(int)p.item_index] : null).ToList();
            bool ok = offers.Count > 0 && offers.All(o => o != null && o.state == ShopItem.State.ENABLED) && offers.Distinct().Count() == offers.Count
                && Account.HasBagSpace(offers.Count) && Account.TryPay(offers.Select(o => new Price(o.price[0].type, o.price[0].amount)).ToArray());
            if (!ok)
            {
                Reply(Account.ResourcesMessage());
                Reply(Account.Shop);
                return;
            }
            var bought = offers.Select(o => { o.state = ShopItem.State.DISABLED_BOUGHT; return Account.AddToBag(o.type); }).ToList();
            Reply(Account.ResourcesMessage());
            SendItems(new AddInventory(), bought);
            var result = new BuyResult();
            result.transient_id.AddRange(bought.Select(i => i.transient_id));
            Reply(result);
            CheckCollector();
        }

        // The client reports a purchase without its receipt; the billing stand-in answers unpaid, so there is no paid
        // voucher to grant: nothing is added, and the report is acknowledged so the client leaves its waiting state.
        void Handle(InAppPurchase msg)
        {
            Reply(Account.ResourcesMessage());
            Reply(new InAppPurchaseSucceeded());
        }

        void Handle(AdWatched msg)
        {
            foreach (var bonus in Account.AdBonus) Grant((ResourceType.Type)bonus.id, bonus.diff);
            Account.AdBonus.Clear();
            Reply(Account.ResourcesMessage());
            Reply(new AdBonusResult());
        }
    }
}
