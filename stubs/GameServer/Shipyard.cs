// Stand-in for the game's server: the shipyard (buying and upgrading ships, the active ship, evolution, fusing).
using System;
using System.Collections.Generic;
using System.Linq;
using Ocean.Data;
using Ocean.Proto;

namespace GameServer
{
    public partial class Session
    {
        // One ship per upgrade line (ShipsArea): a line's first ship, bought at its price once the captain is ready.
        void Handle(BuyShip msg)
        {
            var row = BaseItemRow.GetRow<BaseItemRow>(msg.item_id) as ShipRow;
            bool ok = row != null && row.InShipyard && row.UpgradeFromResolved == null && Account.CaptainLevel >= row.CaptainRequirement
                && !Account.Items.Values.Any(i => i.index == Account.LOBBY && LineOf(BaseItemRow.GetRow<ShipRow>(i.type)) == row)
                && Account.TryPay(new Price(row.BuyCurrency, row.BuyPrice));
            if (ok) GiveShip(row);
            Reply(Account.ResourcesMessage());
        }

        // A ship of the row under the next free ship number.
        public Item GiveShip(ShipRow row)
        {
            int context = 0;
            while (Account.Ship(context) != null) ++context;
            var ship = Account.AddItem(row.ID, context, Account.LOBBY);
            SendItems(new AddInventory(), new[] { ship });
            return ship;
        }

        static ShipRow LineOf(ShipRow ship)
        {
            while (ship.UpgradeFromResolved != null) ship = ship.UpgradeFromResolved;
            return ship;
        }

        // The ship becomes the next of its line for that ship's price; fitted items that no longer fit go to the bag.
        void Handle(UpgradeShip msg)
        {
            var ship = Account.Owned(msg.transient_id);
            var next = ship == null || ship.index != Account.LOBBY ? null : BaseItemRow.GetRow<ShipRow>(ship.type).UpgradeToResolved;
            if (next != null && Account.CaptainLevel >= next.CaptainRequirement && Account.TryPay(new Price(next.BuyCurrency, next.BuyPrice)))
            {
                ship.type = next.ID;
                var changed = new List<Item> { ship };
                changed.AddRange(Unfit(ship.context));
                SendItems(new UpdateInventory(), changed);
            }
            Reply(Account.ResourcesMessage());
        }

        // Fitted items of the ship that no longer fit their slot, moved to the bag.
        List<Item> Unfit(int context)
        {
            var moved = Account.Items.Values.Where(i => i.context == context && i.index >= 0 && !Account.Fits(i, context, i.index)).ToList();
            foreach (var item in moved)
            {
                int index = 0;
                while (Account.At(Account.BAG, index) != null) ++index;
                item.context = Account.BAG;
                item.index = index;
            }
            return moved;
        }

        void Handle(ActiveShip msg)
        {
            if (Account.Ship(msg.index) != null) Account.ActiveShip = msg.index;
            else Reply(new ActiveShip { index = Account.ActiveShip });
        }

        // An item and its materials become the evolution's target at level 1, for the evolution's price and talent.
        void Handle(Evolution msg)
        {
            var item = Account.Owned(msg.item_id);
            var row = StaticData.Evolution.Data.FirstOrDefault(r => r.EvolutionID == msg.evolution_id);
            var feed = msg.feed.Distinct().Select(id => Account.Owned(id)).ToList();
            bool ok = item != null && row != null && BaseItemRow.GetRow<BaseItemRow>(item.type).IDText == row.SourceID
                && feed.All(f => f != null && f != item && f.index != Account.LOBBY) && feed.Count == msg.feed.Count
                && feed.Select(f => BaseItemRow.GetRow<BaseItemRow>(f.type).IDText).OrderBy(s => s).SequenceEqual(row.Materials.OrderBy(s => s))
                && (string.IsNullOrEmpty(row.TalentRequirement) || Account.HasTalents(new[] { row.TalentRequirement }))
                && Account.TryPay(new Price(row.Currency, row.Price));
            if (ok)
            {
                foreach (var f in feed) Account.Items.Remove(f.transient_id);
                item.type = Account.RowByText(row.TargetID).ID;
                Account.SetXP(item, 0);
                var changed = new List<Item> { item };
                if (item.context != Account.BAG) changed.AddRange(Unfit(item.context));
                SendItems(new RemoveInventory(), feed);
                SendItems(new UpdateInventory(), changed);
            }
            Reply(Account.ResourcesMessage());
            Reply(new EvolutionResult());
        }

        // Bag items fused into an item give it their output XP, raised by the crew's fusing talents, by the client's own rule.
        void Handle(FuseItems msg)
        {
            var item = Account.Owned(msg.item_id);
            var row = item == null ? null : BaseItemRow.GetRow<BaseItemRow>(item.type) as ItemRow;
            var feed = msg.feed.Distinct().Select(id => Account.Owned(id)).ToList();
            bool ok = row != null && feed.Count > 0 && feed.Count == msg.feed.Count
                && feed.All(f => f != null && f != item && f.context == Account.BAG && BaseItemRow.GetType(f.type) == BaseItemRow.ItemCategory.Item)
                && Account.TryPay(new Price(row.FuseCurrency, row.FusePrice * feed.Count));
            if (ok)
            {
                var talents = Account.Talents().ToList();
                uint xp = (uint)feed.Sum(f => FuseDialog.FuseXP((int)f.output_xp, BaseItemRow.GetRow<ItemRow>(f.type).FusingGroup, talents));
                foreach (var f in feed) Account.Items.Remove(f.transient_id);
                Account.SetXP(item, item.xp + xp);
                SendItems(new RemoveInventory(), feed);
                SendItems(new UpdateInventory(), new[] { item });
            }
            Reply(Account.ResourcesMessage());
            Reply(new FuseResult());
        }
    }
}
