// Stand-in for the game's server: the hub session (Hello, maps, timers, grants, captain level, maintenance notice).
using System;
using System.Collections.Generic;
using System.Linq;
using Ocean.Data;
using Ocean.Proto;

namespace GameServer
{
    public partial class Session
    {
        public const int FRAMES_PER_SECOND = 30;
        // The map the client was last told to load.
        public MapRow Map { get; private set; }

        public uint Frame { get { return RTC.FrameId(); } }
        // The water of every map (SubdivisionWater's defaults), which the match's physics samples too.
        public static readonly Vector2 WaveVelocity = new Vector2 { x = 1, y = 1 }, WaveScale = new Vector2 { x = 1, y = 1 };
        public const float WaveAmplitudeAdd = 0, WaveAmplitudeMul = 1;

        // The hub's answers all go on one reliable channel, so they arrive in the order they are computed.
        public void Reply<T>(T message) { SendLarge(message); }

        void Handle(Hello msg)
        {
            Reply(SelfMessage());
            SendAccount();
            SendSocialState();
            LoadMap(StaticData.Maps.Data.First(r => r.Type == MapType.Type.Hub).ID);
        }

        public Self SelfMessage()
        {
            return new Self { client_id = Account.ClientID, username = Account.Name, infamy = Account.Infamy, clock_offset = 0 };
        }

        // Every account message the client's controllers listen for.
        public void SendAccount()
        {
            Reply(Account.ResourcesMessage());
            Reply(Account.InventoryMessage());
            Reply(new ActiveShip { index = Account.ActiveShip });
            Reply(new CaptainLevel { level = Account.CaptainLevel });
            Reply(new Infamy { value = Account.Infamy });
            Reply(Account.CrewMessage());
            if (Account.Shop == null) NewShop(true);
            Reply(Account.Shop);
            Reply(Account.AchievementMessage());
        }

        // LoadMap of a map row; the hub when no arena is given.
        public void LoadMap(uint mapId, ArenaInfo arena = null)
        {
            Map = StaticData.Maps.Data.Single(r => r.ID == mapId);
            m_mapReady = m_maintenanceSent = false;
            Reply(new LoadMap
            {
                map_id = mapId,
                self_client_id = Account.ClientID,
                arena_info = arena,
                wave_velocity = WaveVelocity,
                wave_scale = WaveScale,
                wave_amplitude_add = WaveAmplitudeAdd,
                wave_amplitude_mul = WaveAmplitudeMul,
            });
        }

        // The scene's controllers (instance, crew, achievements) exist now: the hub state again; other maps go to the match.
        void Handle(MapReady msg)
        {
            m_mapReady = true;
            if (Map == null || Map.Type != MapType.Type.Hub)
            {
                MapReadyMatch();
                return;
            }
            Reply(SelfMessage());
            SendAccount();
            SendSocialState();
            // The client takes its loading screen away on ShowMap.
            Reply(new ShowMap());
        }

        partial void MapReadyMatch();
        partial void SendSocialState();

        partial void UpdateHub()
        {
            UpdateCrew();
            UpdateShop();
            UpdateMaintenance();
        }

        // Adds a resource, kept under the captain level's cap for the capped ones (as OceanResources.Cap reads it).
        public void Grant(ResourceType.Type type, int amount)
        {
            var row = StaticData.Captain.Data[(int)Account.CaptainLevel - 1];
            int? cap = type == ResourceType.Type.RES_GOLD ? row.SCItemLimit : type == ResourceType.Type.RES_SUGAR ? row.SCCrewLimit
                : type == ResourceType.Type.RES_VICTORY_TOKEN ? row.VictoryTokenLimit : (int?)null;
            int value = Account.Get(type) + amount;
            if (cap.HasValue && amount > 0) value = Math.Max(Account.Get(type), Math.Min(value, cap.Value));
            Account.Resources[type] = value;
        }

        // A reward bundle: resources, items into the bag and inventory slots. Returns the new items.
        public List<Item> GrantBundle(string bundleId)
        {
            var added = new List<Item>();
            var bundle = StaticData.Bundles.Data.FirstOrDefault(r => r.BundleID == bundleId);
            if (bundle == null) return added;
            if (bundle.HC.HasValue) Grant(ResourceType.Type.RES_PEARL, bundle.HC.Value);
            if (bundle.SC_ITEM.HasValue) Grant(ResourceType.Type.RES_GOLD, bundle.SC_ITEM.Value);
            if (bundle.SC_CREW.HasValue) Grant(ResourceType.Type.RES_SUGAR, bundle.SC_CREW.Value);
            if (bundle.VICTORY_TOKEN.HasValue) Grant(ResourceType.Type.RES_VICTORY_TOKEN, bundle.VICTORY_TOKEN.Value);
            if (bundle.InventorySlots.HasValue)
            {
                Account.Slots += (uint)bundle.InventorySlots.Value;
                Reply(new InventorySizeChanged { new_size = Account.Slots });
            }
            foreach (var idText in bundle.Items ?? new string[0]) added.Add(Account.AddToBag(Account.RowByText(idText).ID));
            if (added.Count > 0) SendItems(new AddInventory(), added);
            return added;
        }

        public void SendItems(AddInventory msg, IEnumerable<Item> items) { msg.items.AddRange(items); Reply(msg); }
        public void SendItems(UpdateInventory msg, IEnumerable<Item> items) { msg.items.AddRange(items); Reply(msg); }
        public void SendItems(RemoveInventory msg, IEnumerable<Item> items) { msg.items.AddRange(items.Select(i => new Item { transient_id = i.transient_id })); Reply(msg); }

        // After the crew changed outside training (debug cheats): the crew and the captain level as they stand now.
        public void CrewChanged()
        {
            CheckCaptainLevel();
            Reply(Account.CrewMessage());
            Reply(new CaptainLevel { level = Account.CaptainLevel });
        }

        // The captain level follows the crew's XP (CrewController.CaptainXP); each level reached grants its bundle.
        void CheckCaptainLevel()
        {
            int crewXP = Account.CrewXP();
            while (Account.CaptainLevel < StaticData.Captain.Data.Max(r => r.LevelID)
                && crewXP >= StaticData.Captain.Data.Where(r => r.LevelID <= Account.CaptainLevel + 1).Sum(r => (int)r.XPReq))
            {
                ++Account.CaptainLevel;
                Reply(new CaptainLevelUp { level = Account.CaptainLevel });
                GrantBundle(StaticData.Captain.Data.Single(r => r.LevelID == Account.CaptainLevel).RewardBundleID);
            }
        }

        // Infamy from matches: kept in the account and told to the client.
        public void AddInfamy(int amount)
        {
            Account.Infamy = (uint)Math.Max(0, (int)Account.Infamy + amount);
            Reply(new Infamy { value = Account.Infamy });
        }

        bool m_mapReady, m_maintenanceSent, m_shutdownSent;

        // The notice goes to the instance of every map once it is ready; at the shutdown frame the session ends.
        void UpdateMaintenance()
        {
            var notice = Server.Maintenance(Frame);
            if (notice == null || m_shutdownSent) return;
            if (m_mapReady && !m_maintenanceSent)
            {
                m_maintenanceSent = true;
                Reply(notice);
            }
            if (Frame >= notice.shutdown_frame_id)
            {
                m_shutdownSent = true;
                Reply(new SessionEnded { reason = SessionEnded.Reason.SHUTDOWN });
            }
        }
    }

    public partial class Server
    {
        // OCEAN_MAINTENANCE="<seconds from now>,<duration seconds>", read when the server starts.
        readonly DateTime m_startedAt = DateTime.UtcNow;
        readonly string m_maintenance = Environment.GetEnvironmentVariable("OCEAN_MAINTENANCE");
        const int LOCKDOWN_SECONDS = 300;

        double MaintenanceSetting(int part)
        {
            var parts = m_maintenance.Split(',');
            return parts.Length > part ? double.Parse(parts[part], System.Globalization.CultureInfo.InvariantCulture) : 0;
        }

        double SecondsToShutdown { get { return MaintenanceSetting(0) - (DateTime.UtcNow - m_startedAt).TotalSeconds; } }

        // The server is down from the shutdown for the duration: logins then wait (LoginStatus.TryAgainLater).
        public bool MaintenanceDown { get { return !string.IsNullOrEmpty(m_maintenance) && SecondsToShutdown <= 0 && -SecondsToShutdown < MaintenanceSetting(1); } }

        // The maintenance notice in frames of the caller's clock, or null when none is set or its window is over.
        public Ocean.Proto.ServerMaintenance Maintenance(uint frame)
        {
            if (string.IsNullOrEmpty(m_maintenance) || -SecondsToShutdown >= MaintenanceSetting(1)) return null;
            uint shutdown = (uint)Math.Max(0, frame + SecondsToShutdown * Session.FRAMES_PER_SECOND);
            return new Ocean.Proto.ServerMaintenance
            {
                message_id = "SERVER_MAINTENANCE_SOON",
                shutdown_frame_id = shutdown,
                lockdown_frame_id = (uint)Math.Max(0, (long)shutdown - LOCKDOWN_SECONDS * Session.FRAMES_PER_SECOND),
                estimated_downtime = (uint)MaintenanceSetting(1),
            };
        }
    }
}
