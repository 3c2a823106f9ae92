// Stand-in for the game's server: chat (the global channel and guild chat) and the guild's message history.
using System;
using Ocean.Proto;

namespace GameServer
{
    public partial class Session
    {
        // Address 0 is the global channel (ChatController's global tab): every player online hears it. A guild's address
        // reaches its members and is kept in its history.
        void Handle(Chat msg)
        {
            if (string.IsNullOrWhiteSpace(msg.message)) return;
            var line = new GroupMessage { sender_name = Account.Name, chat = new GroupMessage.ChatParams { text = msg.message } };
            if (msg.Group == 0)
            {
                line.sender = Server.PlayerAddress(Account.ClientID);
                foreach (var s in Server.Sessions) s.Reply(line);
                return;
            }
            var g = Server.GuildAt(msg.Group);
            if (g == null || !g.Members.ContainsKey(Account.ClientID)) Reply(new GroupError { error = GroupError.Code.NOT_AUTHORIZED });
            else Server.Post(g, Account.ClientID, line);
        }

        // The guild's messages from begin to end, marked as history.
        void Handle(DownloadMessages msg)
        {
            var g = Server.GuildAt(msg.address);
            if (g == null || !g.Members.ContainsKey(Account.ClientID))
            {
                Reply(new GroupError { error = GroupError.Code.NOT_AUTHORIZED });
                return;
            }
            for (uint seq = Math.Max(1u, msg.begin); seq <= Math.Min(msg.end, (uint)g.History.Count); ++seq)
            {
                var old = g.History[(int)seq - 1];
                old.historical = true;
                Reply(old);
                old.historical = false;
            }
        }
    }
}
