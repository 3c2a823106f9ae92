// Stand-in for the game's server: leaderboards, player names and profiles, computed from the accounts the server holds.
using System;
using System.Collections.Generic;
using System.Linq;
using Ocean.Proto;

namespace GameServer
{
    public partial class Account
    {
        // The battle record a profile shows, counted by the matches.
        public uint Battles, Wins, Kills;
    }

    public partial class Server
    {
        public List<Account> AllAccounts()
        {
            lock (m_accountStates) return m_accountStates.Values.ToList();
        }

        public Account AccountByClient(uint clientId)
        {
            lock (m_accountStates) return m_accountStates.Values.FirstOrDefault(a => a.ClientID == clientId);
        }

        // The account starts over under the same ids; it leaves its guild places first.
        public void WipeAccount(Account account)
        {
            LeaveGuilds(account.ClientID);
            lock (m_accountStates) m_accountStates[account.AccountID] = new Account(account.AccountID, account.ClientID);
        }
    }

    public partial class Session
    {
        const int LEADERBOARD_SIZE = 100;

        // Players by infamy, guilds by the infamy of their members; ranks from 1.
        void Handle(OpenLeaderboard msg)
        {
            var board = new Leaderboard { type = msg.type };
            if (msg.type == Leaderboard.Type.GUILDS)
            {
                foreach (var g in Server.Guilds.OrderByDescending(g => Server.Rating(g)).ThenBy(g => g.Address).Take(LEADERBOARD_SIZE))
                {
                    board.entries.Add(new Leaderboard.Entry
                    {
                        id = (uint)GroupAddress.FromRepr(g.Address).Id,
                        rank = (uint)board.entries.Count + 1,
                        name = g.Properties.name,
                        points = Server.Rating(g),
                        guild_id = g.Address,
                        guild_name = g.Properties.name,
                        guild_tag = g.Properties.tag,
                    });
                }
            }
            else
            {
                var players = Server.AllAccounts().OrderByDescending(a => a.Infamy).ThenByDescending(a => a.CaptainLevel).ThenBy(a => a.ClientID);
                foreach (var a in players.Take(LEADERBOARD_SIZE))
                {
                    var entry = new Leaderboard.Entry { id = a.ClientID, rank = (uint)board.entries.Count + 1, name = a.Name, captain_level = a.CaptainLevel, points = a.Infamy };
                    var guild = Server.GuildOf(a.ClientID);
                    if (guild != null)
                    {
                        entry.guild_id = guild.Address;
                        entry.guild_name = guild.Properties.name;
                        entry.guild_tag = guild.Properties.tag;
                    }
                    board.entries.Add(entry);
                }
            }
            Reply(board);
        }

        // A name is free when its length is within the configured limits and no other player has it (in any case).
        bool NameFree(string name)
        {
            return !string.IsNullOrWhiteSpace(name)
                && name.Length >= StaticData.GetConfigInt("PLAYER_NAME_MINLEN") && name.Length <= StaticData.GetConfigInt("PLAYER_NAME_MAXLEN")
                && !Server.AllAccounts().Any(a => a.ClientID != Account.ClientID && string.Equals(a.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        void Handle(CheckUserNameAvailability msg)
        {
            Reply(new UserNameAvailability { is_available = NameFree(msg.user_name) });
        }

        void Handle(SetName msg)
        {
            bool free = NameFree(msg.name);
            if (free) Account.Name = msg.name;
            Reply(new SetNameResult { success = free });
        }

        // The favourites are the ships owned (the active one first) and the items fitted to the active ship.
        void Handle(GetPlayerProfile msg)
        {
            var a = Server.AccountByClient(msg.user_id);
            if (a == null)
            {
                Reply(new PlayerProfileGetFailed());
                return;
            }
            var profile = new PlayerProfile
            {
                user_id = a.ClientID,
                name = a.Name,
                battle_count = a.Battles,
                win_count = a.Wins,
                kills = a.Kills,
                win_rate_30d = a.Battles == 0 ? 0f : (float)a.Wins / a.Battles,
                infamy = a.Infamy,
            };
            var items = a.Items.Values.OrderBy(i => i.transient_id).ToList();
            profile.favourite_ships.AddRange(items.Where(i => i.index == Account.LOBBY).OrderBy(i => i.context != a.ActiveShip).Select(i => i.type));
            profile.favourite_items.AddRange(items.Where(i => i.context == a.ActiveShip && i.index != Account.LOBBY
                && BaseItemRow.GetType(i.type) == BaseItemRow.ItemCategory.Item).Select(i => i.type));
            profile.achievements.AddRange(a.Achievements.Values.Where(x => x.achieved_tier > 0).OrderBy(x => x.id)
                .Select(x => new PlayerProfile.Achievement { id = x.id, count = x.achieved_tier }));
            Reply(profile);
        }
    }
}
