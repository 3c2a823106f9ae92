// Stand-in for the game's server: one player's realtime session. Each request message is handed to the
// Handle(<message>) method of this class that takes it (the partial files beside this one), found by reflection.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Ocean.Proto;

namespace GameServer
{
    public partial class Session
    {
        public readonly Server Server;
        public readonly Server.LoginSession Login;
        public readonly SessionRTC RTC;
        public readonly Account Account;
        public bool Ended { get; private set; }

        static readonly Dictionary<Type, MethodInfo> Handlers = new Dictionary<Type, MethodInfo>();

        static Session()
        {
            foreach (var m in typeof(Session).GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                var p = m.GetParameters();
                if (m.Name == "Handle" && p.Length == 1) Handlers[p[0].ParameterType] = m;
            }
        }

        public Session(Server server, Server.LoginSession login, Socket socket, IPEndPoint client)
        {
            Server = server;
            Login = login;
            Account = server.AccountFor(login.AccountID);
            RTC = new SessionRTC(socket);
            RTC.ConnectionTimeout += udp => Ended = true;
            RTC.OnMessage += (msg, frame) =>
            {
                MethodInfo handler;
                if (msg != null && Handlers.TryGetValue(msg.GetType(), out handler))
                {
                    try { handler.Invoke(this, new[] { msg }); }
                    catch (TargetInvocationException e) { Console.Error.WriteLine("GameServer: " + msg.GetType().Name + ": " + e.InnerException); }
                }
            };
            // InputUpdate is read with the frame its datagram carries, which the Handle methods don't get.
            RTC.OnMessage += (msg, frame) =>
            {
                var input = msg as InputUpdate;
                if (input != null && Match != null && frame.HasValue) Match.Input(this, input, frame.Value.Id);
            };
            RTC.Connect(login.SessionID, login.ServerSecret, login.ClientSecret, client, false);
        }

        public void Send<T>(T message, Channel.Semantic channel = Channel.Semantic.RELIABLE)
        {
            RTC.Send(message, channel);
        }

        // Messages that may not fit one datagram go in segments on a reliable channel.
        public void SendLarge<T>(T message)
        {
            RTC.SendSegmented(message, Channel.Semantic.Default);
        }

        void Handle(Quit msg)
        {
            Ended = true;
        }

        // Stepped on the realtime thread after the RTC, once a tick.
        public void Update()
        {
            UpdateHub();
            UpdateMatch();
        }

        partial void UpdateHub();
        partial void UpdateMatch();
    }
}
