// Stand-in for the game's server: one player's account state (hub side), built from the static data.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ocean.Data;
using Ocean.Proto;

namespace GameServer
{
    public partial class Account
    {
        public const int BAG = -1;
        public const int LOBBY = (int)InventoryController.Index.LOBBY;
        const uint FIRST_SHIP = 100001;

        public readonly string AccountID;
        public readonly uint ClientID;
        public string Name;
        public readonly Dictionary<ResourceType.Type, int> Resources = new Dictionary<ResourceType.Type, int>();
        public uint Slots;
        // Every item the player owns by transient id: ships (context = ship number, index LOBBY), fitted items
        // (context = ship number, index = slot id), the bag (context BAG, index = bag slot).
        public readonly Dictionary<uint, Item> Items = new Dictionary<uint, Item>();
        public int ActiveShip;
        public readonly Dictionary<uint, CrewMember> Crew = new Dictionary<uint, CrewMember>();
        public uint CaptainLevel = 1;
        public uint Infamy;
        public readonly Dictionary<uint, Ocean.Proto.Achievement> Achievements = new Dictionary<uint, Ocean.Proto.Achievement>();
        uint m_nextItemId = 1;

        public Account(string accountId, uint clientId)
        {
            AccountID = accountId;
            ClientID = clientId;
            Name = "Captain" + clientId;
            Resources[ResourceType.Type.RES_GOLD] = 5000;
            Resources[ResourceType.Type.RES_SUGAR] = 1000;
            Resources[ResourceType.Type.RES_PEARL] = 50;
            Resources[ResourceType.Type.RES_VICTORY_TOKEN] = 0;
            Slots = (uint)StaticData.GetConfigInt("DEFAULT_INVENTORY_SLOTS");
            // A new captain has the first sloop and buys the tutorial's cannon in the shop (HubTutorialFlow).
            AddItem(FIRST_SHIP, 0, LOBBY);
            foreach (var row in StaticData.Crew.Data) Crew[row.ID] = new CrewMember { id = row.ID };
            foreach (var id in StaticData.Achievements.Data.Select(r => r.ID).Distinct()) Achievements[id] = new Ocean.Proto.Achievement { id = id };
        }

        public Item AddItem(uint type, int context, int index)
        {
            var item = new Item { transient_id = m_nextItemId++, type = type, context = context, index = index };
            if (BaseItemRow.GetType(type) == BaseItemRow.ItemCategory.Item) SetXP(item, 0);
            Items[item.transient_id] = item;
            return item;
        }

        // Into the first free bag slot (past the bag's size when it is full: rewards are never lost).
        public Item AddToBag(uint type)
        {
            int index = 0;
            while (Items.Values.Any(i => i.context == BAG && i.index == index)) ++index;
            return AddItem(type, BAG, index);
        }

        public bool HasBagSpace(int count) { return BagCount + count <= Slots; }

        public static BaseItemRow RowByText(string idText) { return BaseItemRow.GetRow<BaseItemRow>(idText); }

        // XP and the XP the item gives when fused into another: its rarity's worth plus half of what it holds.
        public static void SetXP(Item item, uint xp)
        {
            var row = BaseItemRow.GetRow<ItemRow>(item.type);
            var curve = StaticData.XPCurves.Data.Single(r => r.CurveID == row.CurveID).Values;
            item.xp = Math.Min(xp, (uint)curve[curve.Length - 1]);
            item.output_xp = (uint)(50 * row.Rarity) + item.xp / 2;
        }

        // The talents picked by the crew (CrewController.GatherTalents).
        public IEnumerable<TalentRow> Talents()
        {
            foreach (var member in Crew.Values)
            {
                var idText = StaticData.Crew.Data.Single(r => r.ID == member.id).IDText;
                for (int level = 1; level <= member.talents.Count; ++level)
                {
                    uint pick = member.talents[level - 1];
                    if (pick > 0) yield return TalentRow.Get(StaticData.CrewLevels.Data.Single(r => r.IDText == idText && r.Level == level).Talents[pick - 1]);
                }
            }
        }

        public bool HasTalents(string[] talents) { return talents == null || talents.All(t => Talents().Any(r => r.TalentID == t)); }

        // The XP of every crew level reached.
        public int CrewXP()
        {
            return Crew.Values.Sum(c => StaticData.CrewLevels.Data
                .Where(r => r.IDText == StaticData.Crew.Data.Single(cr => cr.ID == c.id).IDText && r.Level <= c.level).Sum(r => r.XP));
        }

        public int Get(ResourceType.Type type)
        {
            int value;
            Resources.TryGetValue(type, out value);
            return value;
        }

        public bool CanPay(ResourceType.Type type, int amount) { return Get(type) >= amount; }

        public void Pay(ResourceType.Type type, int amount) { Resources[type] = Get(type) - amount; }

        // Pays the prices as the client lets the player (OceanResources.Spend, BuyMissingResourcesDialog): what is missing of a
        // resource is paid in pearls at its conversion ratio; missing pearls refuse the payment.
        public bool TryPay(params Price[] prices)
        {
            int pearls = 0;
            foreach (var price in prices.GroupBy(p => p.Type).Select(g => new Price(g.Key, g.Sum(p => p.Value))))
            {
                int missing = price.Value - Get(price.Type);
                if (price.Type == ResourceType.Type.RES_PEARL) pearls += price.Value;
                else if (missing > 0) pearls += OceanResources.ConvertToHC(new Price(price.Type, missing));
            }
            if (pearls > Get(ResourceType.Type.RES_PEARL)) return false;
            foreach (var price in prices.Where(p => p.Type != ResourceType.Type.RES_PEARL)) Resources[price.Type] = Math.Max(0, Get(price.Type) - price.Value);
            Pay(ResourceType.Type.RES_PEARL, pearls);
            return true;
        }

        public int BagCount { get { return Items.Values.Count(i => i.context == BAG); } }

        public Item Ship(int context) { return Items.Values.FirstOrDefault(i => i.context == context && i.index == LOBBY); }

        public Resources ResourcesMessage()
        {
            var msg = new Resources();
            foreach (var pair in Resources.OrderBy(p => p.Key))
            {
                msg.types.Add(pair.Key);
                msg.values.Add(pair.Value);
            }
            return msg;
        }

        public Inventory InventoryMessage()
        {
            var msg = new Inventory { slots = Slots };
            msg.items.AddRange(Items.Values.OrderBy(i => i.transient_id));
            return msg;
        }

        public Ocean.Proto.Crew CrewMessage()
        {
            var msg = new Ocean.Proto.Crew();
            msg.members.AddRange(Crew.Values.OrderBy(c => c.id));
            return msg;
        }

        public AchievementData AchievementMessage()
        {
            var msg = new AchievementData();
            msg.achievements.AddRange(Achievements.Values.OrderBy(a => a.id));
            return msg;
        }
    }

    public partial class Server
    {
        readonly Dictionary<string, Account> m_accountStates = new Dictionary<string, Account>();
        // The static data, loaded as the server starts unless this process has it already (the client in the tests).
        readonly bool m_staticData = LoadStaticData(Path.Combine(AppContext.BaseDirectory, "Data"));

        // The account state of an AccountID, made on its first session and kept across reconnects.
        public Account AccountFor(string accountId)
        {
            lock (m_accountStates)
            {
                Account account;
                if (!m_accountStates.TryGetValue(accountId, out account))
                    m_accountStates[accountId] = account = new Account(accountId, (uint)m_accountStates.Count + 1);
                return account;
            }
        }

        // The game's own loader reads files named by their SHA-1 through an index, as the client keeps them.
        static bool LoadStaticData(string dataPath)
        {
            if (StaticData.Config != null) return true;
            var dir = Path.Combine(Path.GetTempPath(), "ocean-server-data-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var index = new Dictionary<string, string>();
            foreach (var file in Directory.GetFiles(dataPath))
            {
                var data = File.ReadAllBytes(file);
                var hash = Sha1(data);
                File.WriteAllBytes(Path.Combine(dir, hash), data);
                index[Path.GetFileNameWithoutExtension(file)] = hash;
            }
            File.WriteAllText(Path.Combine(dir, "assets_index.json"), Newtonsoft.Json.JsonConvert.SerializeObject(index));
            try { StaticData.Load(new Assets(dir)); }
            finally { Directory.Delete(dir, true); }
            return true;
        }
    }
}
