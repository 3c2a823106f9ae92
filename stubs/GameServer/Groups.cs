// Stand-in for the game's server: guilds, shared by every session (found, search, join, invite, view, options).
using System;
using System.Collections.Generic;
using System.Linq;
using Ocean.Data;
using Ocean.Proto;

namespace GameServer
{
    public class Guild
    {
        public ulong Address;
        public Group.Properties Properties;
        // Members by client id (in joining order) with their rank; invited players and join requests by client id.
        public readonly Dictionary<uint, Group.MemberFlags> Members = new Dictionary<uint, Group.MemberFlags>();
        public readonly List<uint> Invites = new List<uint>();
        public readonly List<uint> Requests = new List<uint>();
        // The guild's messages; a message's sequence is its place here, from 1.
        public readonly List<GroupMessage> History = new List<GroupMessage>();
    }

    public partial class Server
    {
        public const int GUILD_CAPACITY = 50;
        public readonly List<Guild> Guilds = new List<Guild>();
        ulong m_nextGuild = 1;

        public Guild GuildOf(uint clientId) { return Guilds.FirstOrDefault(g => g.Members.ContainsKey(clientId)); }

        public Guild GuildAt(ulong address) { return Guilds.FirstOrDefault(g => g.Address == address); }

        public uint Rating(Guild g) { return (uint)g.Members.Keys.Sum(id => (long)(AccountByClient(id)?.Infamy ?? 0)); }

        public static ulong PlayerAddress(uint clientId) { return new GroupAddress(Group.Type.Player, clientId).Repr; }

        public Guild NewGuild(Group.Properties properties, uint leader)
        {
            var g = new Guild { Address = new GroupAddress(Group.Type.Guild, m_nextGuild++).Repr, Properties = properties };
            g.Members[leader] = Group.MemberFlags.FLAG_LEADER;
            Guilds.Add(g);
            return g;
        }

        public void ForPlayer(uint clientId, Action<Session> action)
        {
            foreach (var s in Sessions.Where(s => s.Account.ClientID == clientId).ToList()) action(s);
        }

        // A guild message: numbered, kept and sent to the members online.
        public void Post(Guild g, uint sender, GroupMessage msg)
        {
            msg.Group = g.Address;
            msg.sender = PlayerAddress(sender);
            msg.sequence = (uint)g.History.Count + 1;
            g.History.Add(msg);
            foreach (var id in g.Members.Keys.ToList()) ForPlayer(id, s => s.Reply(msg));
        }

        // A player leaves every guild list; a guild left empty ends, one left without a leader gets its oldest member.
        void LeaveGuilds(uint clientId)
        {
            foreach (var g in Guilds.ToList())
            {
                g.Invites.Remove(clientId);
                g.Requests.Remove(clientId);
                if (!g.Members.ContainsKey(clientId)) continue;
                Post(g, clientId, new GroupMessage { leave = new GroupMessage.LeaveParams { Group = g.Address, leaver_name = AccountByClient(clientId).Name } });
                g.Members.Remove(clientId);
                if (g.Members.Count == 0) Guilds.Remove(g);
                else if (!g.Members.Values.Any(f => (f & Group.MemberFlags.FLAG_LEADER) != 0))
                {
                    var heir = g.Members.Keys.First();
                    g.Members[heir] |= Group.MemberFlags.FLAG_LEADER;
                    Post(g, clientId, new GroupMessage { flags = new GroupMessage.MemberFlagsParams { user = heir, flags = g.Members[heir] } });
                }
            }
        }
    }

    public partial class Session
    {
        static Group.Properties Copy(Group.Properties p)
        {
            return new Group.Properties { name = p.name, tag = p.tag, description = p.description, flags = p.flags };
        }

        MemberInfo GuildMember(uint id, Group.MemberFlags flags = Group.MemberFlags.FLAG_NORMAL)
        {
            var a = Server.AccountByClient(id);
            return new MemberInfo { id = id, name = a.Name, flags = flags, infamy = a.Infamy };
        }

        GroupInfo Info(Guild g)
        {
            var info = new GroupInfo { Group = g.Address, properties = Copy(g.Properties), latest_message_sequence = (uint)g.History.Count };
            info.members.AddRange(g.Members.Select(m => GuildMember(m.Key, m.Value)));
            info.invites.AddRange(g.Invites.Select(id => GuildMember(id)));
            info.join_requests.AddRange(g.Requests.Select(id => GuildMember(id)));
            return info;
        }

        static GroupStatus Status(Guild g)
        {
            return new GroupStatus { Group = g.Address, code = GroupStatus.StatusCode.JOINED_GROUP, properties = Copy(g.Properties) };
        }

        // Membership, then the guild's info, which GroupController keeps only for the guild it is in.
        public void SendGuild(Guild g)
        {
            Reply(Status(g));
            Reply(Info(g));
        }

        // An invitation in the invitee's own inbox (ChatController), naming the guild to join.
        public void SendInvite(Guild g)
        {
            Reply(new GroupMessage
            {
                Group = Server.PlayerAddress(Account.ClientID),
                sender = g.Address,
                invite = new GroupMessage.InviteParams { Group = g.Address, invitee = Account.ClientID, invitee_name = Account.Name, member_info = GuildMember(Account.ClientID), group_properties = Copy(g.Properties) },
            });
        }

        // The player's guild and pending invitations: as the session starts, and again for the hub's new chat and guild views.
        partial void SendSocialState()
        {
            var mine = Server.GuildOf(Account.ClientID);
            if (mine != null) SendGuild(mine);
            foreach (var g in Server.Guilds.Where(g => g.Invites.Contains(Account.ClientID))) SendInvite(g);
        }

        // A refused request: the error, and the resources again since the client spends its price before asking.
        void Refuse(GroupError.Code code)
        {
            Reply(new GroupError { error = code });
            Reply(Account.ResourcesMessage());
        }

        static bool InLimits(string text, string key)
        {
            return text.Length >= StaticData.GetConfigInt(key + "_MINLEN") && text.Length <= StaticData.GetConfigInt(key + "_MAXLEN");
        }

        // The given properties within the limits CreateGuildDialog checks; guild names are unique.
        bool Valid(Group.Properties p, Guild self)
        {
            return (!p.nameSpecified || InLimits(p.name, "GUILD_NAME") && !Server.Guilds.Any(g => g != self && string.Equals(g.Properties.name, p.name, StringComparison.OrdinalIgnoreCase)))
                && (!p.tagSpecified || InLimits(p.tag, "GUILD_TAG") && System.Text.RegularExpressions.Regex.IsMatch(p.tag, StaticData.GetConfigString("GUILD_TAG_VALIDATOR")))
                && (!p.descriptionSpecified || InLimits(p.description, "GUILD_DESC"));
        }

        void Handle(GuildCreate msg)
        {
            var p = msg.properties;
            int fee = StaticData.GetConfigInt("GUILD_FOUNDING_FEE");
            if (Server.GuildOf(Account.ClientID) != null)
                Refuse(GroupError.Code.ACTION_ALREADY_TOOK_PLACE);
            else if (p == null || !p.nameSpecified || !p.tagSpecified || !Valid(p, null) || !Account.CanPay(ResourceType.Type.COINS, fee))
                Refuse(GroupError.Code.NOT_AUTHORIZED);
            else
            {
                Account.Pay(ResourceType.Type.COINS, fee);
                Reply(Account.ResourcesMessage());
                LeaveRequests();
                SendGuild(Server.NewGuild(Copy(p), Account.ClientID));
            }
        }

        // Invitations and requests elsewhere end once the player is in a guild.
        void LeaveRequests()
        {
            foreach (var g in Server.Guilds)
            {
                g.Invites.Remove(Account.ClientID);
                g.Requests.Remove(Account.ClientID);
            }
        }

        // Guilds whose name or tag holds the text; the best rated first (all of them for an empty text).
        void Handle(GuildSearch msg)
        {
            var text = msg.partial_name ?? "";
            var results = new GuildSearchResults();
            var found = Server.Guilds.Where(g => g.Properties.name.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0
                || g.Properties.tag.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
            foreach (var g in found.OrderByDescending(g => Server.Rating(g)).Take(LEADERBOARD_SIZE))
            {
                results.guilds.Add(new GuildSearchResults.Guild
                {
                    address = g.Address,
                    properties = Copy(g.Properties),
                    rating = Server.Rating(g),
                    member_count = (uint)g.Members.Count,
                    capacity = Server.GUILD_CAPACITY,
                });
            }
            Reply(results);
        }

        void Handle(GetGuildInfo msg)
        {
            var g = Server.GuildAt(msg.Group);
            if (g == null) Reply(new GroupError { error = GroupError.Code.SYSTEM_ERROR });
            else Reply(Info(g));
        }

        // An invited player joins free; otherwise the joining fee buys a place in an open guild or a request in one that
        // approves its members. The members hear of it first, then the joiner gets the guild.
        void Handle(JoinGroup msg)
        {
            var g = Server.GuildAt(msg.Group);
            uint me = Account.ClientID;
            int fee = StaticData.GetConfigInt("GUILD_JOINING_FEE");
            bool invited = g != null && g.Invites.Contains(me);
            if (g == null)
            {
                Refuse(GroupError.Code.SYSTEM_ERROR);
                return;
            }
            if (Server.GuildOf(me) != null || g.Requests.Contains(me))
            {
                Refuse(GroupError.Code.ACTION_ALREADY_TOOK_PLACE);
                return;
            }
            if (g.Members.Count >= Server.GUILD_CAPACITY || !invited && ((g.Properties.flags & Group.GroupFlags.FLAG_CLOSED_GROUP) != 0 || !Account.CanPay(ResourceType.Type.Money, fee)))
            {
                Refuse(GroupError.Code.NOT_AUTHORIZED);
                return;
            }
            if (!invited)
            {
                Account.Pay(ResourceType.Type.Money, fee);
                Reply(Account.ResourcesMessage());
            }
            bool request = !invited && (g.Properties.flags & Group.GroupFlags.FLAG_REQUIRES_APPROVAL) != 0;
            Server.Post(g, me, new GroupMessage { join = new GroupMessage.JoinParams { Group = g.Address, joiner = me, member_info = GuildMember(me), is_request = request } });
            if (request)
            {
                g.Requests.Add(me);
                return;
            }
            LeaveRequests();
            g.Members[me] = Group.MemberFlags.FLAG_NORMAL;
            SendGuild(g);
        }

        // Any member invites into a guild open to all, officers and the leader into the others (GroupController.CanInviteToGuild).
        // Inviting a player who asked to join approves the request.
        void Handle(InviteToGroup msg)
        {
            var g = Server.GuildOf(Account.ClientID);
            var invitee = Server.AccountByClient(msg.user);
            if (g == null || invitee == null || msg.group_type != Group.Type.GUILD
                || (g.Properties.flags & (Group.GroupFlags.FLAG_CLOSED_GROUP | Group.GroupFlags.FLAG_REQUIRES_APPROVAL)) != 0
                && (g.Members[Account.ClientID] & (Group.MemberFlags.FLAG_LEADER | Group.MemberFlags.FLAG_OFFICER)) == 0)
            {
                Reply(new GroupError { error = GroupError.Code.NOT_AUTHORIZED });
                return;
            }
            if (Server.GuildOf(msg.user) != null || g.Invites.Contains(msg.user))
            {
                Reply(new GroupError { error = GroupError.Code.ACTION_ALREADY_TOOK_PLACE });
                return;
            }
            bool approval = g.Requests.Remove(msg.user);
            Server.Post(g, Account.ClientID, new GroupMessage
            {
                invite = new GroupMessage.InviteParams { Group = g.Address, invitee = msg.user, invitee_name = invitee.Name, member_info = GuildMember(msg.user), is_approval = approval, group_properties = Copy(g.Properties) },
            });
            if (approval)
            {
                g.Members[msg.user] = Group.MemberFlags.FLAG_NORMAL;
                Server.ForPlayer(msg.user, s => { s.LeaveRequests(); s.SendGuild(g); });
            }
            else
            {
                g.Invites.Add(msg.user);
                Server.ForPlayer(msg.user, s => s.SendInvite(g));
            }
        }

        // A refused invitation is denied; a join request taken back is a leave of the asker.
        void Handle(RefuseInviteOrRetractJoinRequest msg)
        {
            var g = Server.GuildAt(msg.Group);
            uint me = Account.ClientID;
            if (g != null && g.Invites.Remove(me))
                Server.Post(g, me, new GroupMessage { deny = new GroupMessage.DenyParams { denied_group = g.Address, joiner = me, denied_name = Account.Name } });
            else if (g != null && g.Requests.Remove(me))
                Server.Post(g, me, new GroupMessage { leave = new GroupMessage.LeaveParams { Group = g.Address, leaver_name = Account.Name } });
            else
                Reply(new GroupError { error = GroupError.Code.ACTION_ALREADY_TOOK_PLACE });
        }

        // Officers and the leader change the given properties; the members get them as a message and a new status.
        void Handle(SetGuildProperties msg)
        {
            var g = Server.GuildOf(Account.ClientID);
            var p = msg.properties;
            if (g == null || p == null || (g.Members[Account.ClientID] & (Group.MemberFlags.FLAG_LEADER | Group.MemberFlags.FLAG_OFFICER)) == 0 || !Valid(p, g))
            {
                Reply(new GroupError { error = GroupError.Code.NOT_AUTHORIZED });
                return;
            }
            if (p.nameSpecified) g.Properties.name = p.name;
            if (p.tagSpecified) g.Properties.tag = p.tag;
            if (p.descriptionSpecified) g.Properties.description = p.description;
            if (p.flagsSpecified) g.Properties.flags = p.flags;
            Server.Post(g, Account.ClientID, new GroupMessage { props = p });
            foreach (var id in g.Members.Keys.ToList()) Server.ForPlayer(id, s => s.Reply(Status(g)));
        }
    }
}
