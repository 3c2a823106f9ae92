// Stand-in for the game's server: the realtime side, one RTC per session on one UDP socket, stepped on its own thread.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
    // An RTC end that is fed the datagrams of its session by the server instead of reading the shared socket.
    public class SessionRTC : RTC
    {
        public SessionRTC(Socket shared) : base(shared) { }
        protected override bool ReceiveMessage(ref EndPoint ep) { return false; }
        public void Feed(ArraySegment<byte> datagram) { HandleMessage(datagram); }
    }

    public partial class Server
    {
        Socket m_udp;
        Thread m_udpThread;
        volatile bool m_running;
        readonly Dictionary<uint, Session> m_live = new Dictionary<uint, Session>();
        // Work handed to the realtime thread from other threads (settings, tests).
        readonly Queue<Action> m_jobs = new Queue<Action>();

        public void Post(Action job) { lock (m_jobs) m_jobs.Enqueue(job); }

        partial void StartRealtime()
        {
            m_udp = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            m_udp.Bind(new IPEndPoint(IPAddress.Parse(Host), Port));
            m_running = true;
            m_udpThread = new Thread(RunRealtime) { IsBackground = true, Name = "GameServer realtime" };
            m_udpThread.Start();
        }

        partial void StopRealtime()
        {
            m_running = false;
            if (m_udpThread != null) m_udpThread.Join(2000);
            if (m_udp != null) m_udp.Close();
        }

        void RunRealtime()
        {
            var buf = new byte[1500];
            while (m_running)
            {
                try { Tick(buf); }
                catch (Exception e) { Console.Error.WriteLine("GameServer realtime: " + e); }
                Thread.Sleep(5);
            }
        }

        void Tick(byte[] buf)
        {
            while (m_udp.Available > 0)
            {
                EndPoint from = new IPEndPoint(IPAddress.Any, 0);
                int n = m_udp.ReceiveFrom(buf, ref from);
                if (n < 14) continue;
                uint sid = BitConverter.ToUInt32(buf, 0);
                Session session;
                if (!m_live.TryGetValue(sid, out session))
                {
                    LoginSession login;
                    lock (m_sessions) m_sessions.TryGetValue(sid, out login);
                    if (login == null) continue;
                    session = new Session(this, login, m_udp, (IPEndPoint)from);
                    m_live[sid] = session;
                }
                session.RTC.Feed(new ArraySegment<byte>(buf, 0, n));
            }
            lock (m_jobs) while (m_jobs.Count > 0) m_jobs.Dequeue()();
            foreach (var session in new List<Session>(m_live.Values))
            {
                session.RTC.Update();
                if (session.Ended) m_live.Remove(session.Login.SessionID);
                else session.Update();
            }
        }

        // Every live session, for messages that reach other players (chat, groups, matches).
        public IEnumerable<Session> Sessions { get { return m_live.Values; } }
    }
}
