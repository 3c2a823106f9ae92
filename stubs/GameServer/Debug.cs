// Stand-in for the game's server: the debug requests of the client's debug features (cheats, wipe, map travel).
using System;
using System.Collections.Generic;
using System.Linq;
using Ocean.Data;
using Ocean.Proto;

namespace GameServer
{
    public partial class Session
    {
        // A ship of the type, free, as the next ship of the account (ShipButton, BuyShipDialog in the ship tree).
        void Handle(DebugCheatShip msg)
        {
            var row = StaticData.Ships.Data.FirstOrDefault(r => r.ID == msg.item_id);
            if (row != null) GiveShip(row);
        }

        // One of each item, perk and box asked for (ItemCheatPanel), of the rarities and evolutions ticked (all when none
        // is), while the bag has room.
        void Handle(DebugCheatItems msg)
        {
            Func<BaseItemRow, bool> rarity = r => msg.rarity.Count == 0 || msg.rarity.Contains((uint)r.Rarity);
            var rows = new List<BaseItemRow>();
            if (msg.items) rows.AddRange(StaticData.Items.Data.Where(r => rarity(r) && (msg.evo.Count == 0 || msg.evo.Contains((uint)r.Evolution))));
            if (msg.perks) rows.AddRange(StaticData.PerkItems.Data.Where(rarity));
            if (msg.boxes) rows.AddRange(StaticData.ItemBoxes.Data.Where(rarity));
            var added = rows.TakeWhile(r => Account.HasBagSpace(1)).Select(r => Account.AddToBag(r.ID)).ToList();
            if (added.Count > 0) SendItems(new AddInventory(), added);
        }

        void Handle(DebugClearInventory msg)
        {
            var bag = Account.Items.Values.Where(i => i.context == Account.BAG).ToList();
            foreach (var item in bag) Account.Items.Remove(item.transient_id);
            if (bag.Count > 0) SendItems(new RemoveInventory(), bag);
        }

        // Every crew member at its highest level, picks kept; the captain level follows the crew.
        void Handle(DebugMaxCrew msg)
        {
            foreach (var member in Account.Crew.Values)
            {
                var idText = StaticData.Crew.Data.Single(r => r.ID == member.id).IDText;
                member.level = (uint)StaticData.CrewLevels.Data.Where(r => r.IDText == idText).Max(r => r.Level);
                member.training_finishes_atSpecified = member.respec_finishes_atSpecified = false;
                while (member.talents.Count < member.level) member.talents.Add(0);
                member.respec_talents.Clear();
                member.respec_talents.AddRange(member.talents);
            }
            CrewChanged();
            Reply(Account.ResourcesMessage());
        }

        // The crew's debug menu sets a member's picks (CrewController.DebugClearTalents ...); bad picks get the crew back.
        void Handle(DebugSetTalents msg)
        {
            var member = Member(msg.crew_member_id);
            if (member == null || !ValidPicks(member, msg.talent_indexes))
            {
                Reply(Account.CrewMessage());
                return;
            }
            member.talents.Clear();
            member.talents.AddRange(msg.talent_indexes);
            member.respec_talents.Clear();
            member.respec_talents.AddRange(msg.talent_indexes);
        }

        // The account starts over; the answer makes the client reboot (DebugFeatures, "Reset account").
        void Handle(DebugWipeAccount msg)
        {
            Server.WipeAccount(Account);
            Reply(new DebugWipeAccount());
        }

        // A buoy (object type 2, InstanceController.OnNewObject) where the player's boat is, for every player of the match.
        void Handle(DebugDropBuoy msg)
        {
            var at = BoatPosition;
            if (at == null) return;
            var buoy = new NewObject { object_id = Match.NextObjectId(), object_type = 2, initial_position = at.Value.ToProto(), initial_frame_id = Frame };
            foreach (var ship in Match.Ships.Where(s => s.Session != null && s.Ready)) ship.Session.Reply(buoy);
        }

        // The debug map list travels to a PVP map: a match there; the hub map loads as it is.
        void Handle(MapTravel msg)
        {
            var map = StaticData.Maps.Data.FirstOrDefault(r => r.ID == msg.map_id);
            if (map == null) return;
            if (map.Type == MapType.Type.Arena) StartMatch(map.ID);
            else LoadMap(map.ID);
        }
    }
}
