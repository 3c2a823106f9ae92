// Stand-in for the game's server: the inventory (moving, swapping and fitting items, selling, perks, boxes, bag slots).
using System;
using System.Collections.Generic;
using System.Linq;
using Ocean.Data;
using Ocean.Proto;

namespace GameServer
{
    public partial class Account
    {
        // Whether the item may stand at (context, index), the other item leaving that ship (a swap): a bag slot, or a
        // ship's slot of its category (slot id = number in the category | log2(category) << 3, as FittingShip numbers
        // them) with the crew's talents and the ship's points for the category.
        public bool Fits(Item item, int context, int index, Item leaving = null)
        {
            if (context == BAG) return index >= 0 && index < Slots;
            var ship = Ship(context);
            var row = BaseItemRow.GetRow<BaseItemRow>(item.type) as ItemRow;
            if (ship == null || row == null || index < 0) return false;
            var shipRow = BaseItemRow.GetRow<ShipRow>(ship.type);
            var category = (ItemSlotCategory.Ctg)(1 << (index >> 3));
            int slots = shipRow.Slots.Count(s => StaticData.Slots.Data.Single(r => r.IDText == s).SlotCategory == category);
            if ((index & 7) >= slots || (row.SlotCategory & category) == 0 || !HasTalents(row.TalentRequirements)) return false;
            int used = Items.Values.Where(i => i != item && i != leaving && i.context == context && i.index >= 0 && (1 << (i.index >> 3)) == (int)category)
                .Sum(i => BaseItemRow.GetRow<ItemRow>(i.type).SlotCost);
            return used + row.SlotCost <= Points(shipRow, category);
        }

        static int Points(ShipRow ship, ItemSlotCategory.Ctg category)
        {
            switch (category)
            {
                case ItemSlotCategory.Ctg.Attack: return ship.AttackPoints;
                case ItemSlotCategory.Ctg.Control: return ship.ControlPoints;
                case ItemSlotCategory.Ctg.Defense: return ship.DefencePoints;
                default: return ship.PassivePoints;
            }
        }

        public Item At(int context, int index) { return Items.Values.FirstOrDefault(i => i.context == context && i.index == index); }

        public Item Owned(uint transientId)
        {
            Item item;
            Items.TryGetValue(transientId, out item);
            return item;
        }
    }

    public partial class Session
    {
        // The client has moved the item already; the answer is where the item stands now (back where it was if refused).
        void Handle(MoveItem msg)
        {
            var item = Account.Owned(msg.transient_id);
            if (item == null) return;
            if (item.index != Account.LOBBY && Account.At(msg.context, msg.index) == null && Account.Fits(item, msg.context, msg.index))
            {
                item.context = msg.context;
                item.index = msg.index;
            }
            SendItems(new UpdateInventory(), new[] { item });
        }

        void Handle(SwapItems msg)
        {
            Item a = Account.Owned(msg.transient_id_a), b = Account.Owned(msg.transient_id_b);
            if (a == null || b == null) return;
            if (a.index != Account.LOBBY && b.index != Account.LOBBY && a != b
                && Account.Fits(a, b.context, b.index, b) && Account.Fits(b, a.context, a.index, a))
            {
                int context = a.context, index = a.index;
                a.context = b.context;
                a.index = b.index;
                b.context = context;
                b.index = index;
            }
            SendItems(new UpdateInventory(), new[] { a, b });
        }

        void Handle(SellItem msg)
        {
            var item = Account.Owned(msg.transient_id);
            if (item == null || item.index == Account.LOBBY) return;
            var row = BaseItemRow.GetRow<BaseItemRow>(item.type);
            Account.Items.Remove(item.transient_id);
            Grant(row.BuyCurrency, (int)row.SellPrice);
            SendItems(new RemoveInventory(), new[] { item });
            Reply(Account.ResourcesMessage());
        }

        // Taking a perk out of an item costs its salvage price; the perk goes back into the bag.
        void Handle(SalvagePerk msg)
        {
            var item = Account.Owned(msg.item_id);
            if (item == null || msg.perk_index >= item.perks.Count) return;
            var perk = BaseItemRow.GetRow<PerkItemRow>(item.perks[(int)msg.perk_index]);
            if (!Account.TryPay(new Price(perk.SalvageCurrency, perk.SalvagePrice)))
            {
                Reply(Account.ResourcesMessage());
                return;
            }
            item.perks.RemoveAt((int)msg.perk_index);
            var loose = Account.AddToBag(perk.ID);
            Reply(Account.ResourcesMessage());
            SendItems(new UpdateInventory(), new[] { item });
            SendItems(new AddInventory(), new[] { loose });
        }

        // A loose perk fitted into a free perk slot of an item whose skill or stats group takes it.
        void Handle(SlotPerk msg)
        {
            Item item = Account.Owned(msg.target_id), source = Account.Owned(msg.source_id);
            var row = item == null ? null : BaseItemRow.GetRow<BaseItemRow>(item.type) as ItemRow;
            var perk = source == null ? null : BaseItemRow.GetRow<BaseItemRow>(source.type) as PerkItemRow;
            if (row == null || perk == null || source.context != Account.BAG || item.perks.Count >= row.PerkSlots) return;
            var group = row.Type == ItemType.Type.SKILL ? SkillRow.Get(row.TypeID).Group : StatsRow.Get(row.TypeID).Group;
            if (!group.Contains(perk.FittingGroup)) return;
            Account.Items.Remove(source.transient_id);
            item.perks.Add(perk.ID);
            SendItems(new RemoveInventory(), new[] { source });
            SendItems(new UpdateInventory(), new[] { item });
        }

        // A box gives as many items as it needs room for, drawn from the items and perks of its rarity or lower, and silver.
        void Handle(OpenItem msg)
        {
            var box = Account.Owned(msg.transient_id);
            var row = box == null ? null : BaseItemRow.GetRow<BaseItemRow>(box.type) as ItemBoxRow;
            if (row == null) return;
            var random = new Random((int)(Account.ClientID * 31 + box.transient_id));
            var pool = StaticData.Items.Data.Cast<BaseItemRow>().Concat(StaticData.PerkItems.Data).Where(r => r.Rarity <= row.Rarity).ToList();
            Account.Items.Remove(box.transient_id);
            var items = Enumerable.Range(0, row.InventoryNeed).Select(i => Account.AddToBag(pool[random.Next(pool.Count)].ID)).ToList();
            var silver = new Resource { type = ResourceType.Type.RES_GOLD, amount = (uint)(250 * row.Rarity) };
            Grant(silver.type, (int)silver.amount);
            SendItems(new RemoveInventory(), new[] { box });
            SendItems(new AddInventory(), items);
            Reply(Account.ResourcesMessage());
            var result = new OpenResult();
            result.transient_id.AddRange(items.Select(i => i.transient_id));
            result.resources.Add(silver);
            Reply(result);
            CheckCollector();
        }

        // One row of INVENTORY_ROW_SIZE slots, priced by its place in the upgrade prices (the last price after the table).
        void Handle(BuyInventorySlots msg)
        {
            int rowSize = StaticData.GetConfigInt("INVENTORY_ROW_SIZE");
            int rows = ((int)Account.Slots - StaticData.GetConfigInt("DEFAULT_INVENTORY_SLOTS")) / rowSize;
            var prices = StaticData.InventoryUpgradePrices.Data;
            var price = prices[Math.Min(rows, prices.Count - 1)];
            if (Account.TryPay(new Price(price.Currency, price.Cost)))
            {
                Account.Slots += (uint)rowSize;
                Reply(new BuyInventorySlotsResult { slots = Account.Slots });
            }
            Reply(Account.ResourcesMessage());
        }
    }
}
