/*
 * Runs a client RTC and a server SessionRTC over loopback UDP and checks delivery rules between
 * them. Each test gets a fresh pair from the constructor, which connects them. Pump drives both
 * ends by hand and can drop chosen datagrams on the way to the server. Settle lets only the client
 * read. Advance moves the shared connection clock forward, so timeouts can be tested without
 * waiting. Listeners record the names received on each side. On the client, they also record the
 * frame each message came with.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Ocean.Proto;
using Xunit;
using Semantic = Ocean.Proto.Channel.Semantic;

// A client RTC against a server end on its own socket (the game server's SessionRTC), both on loopback.
public sealed class RealtimeTests : IDisposable
{
    /// <summary>
    /// The dropping test reuses this value plus one as a foreign session.
    /// </summary>
    const uint SESSION = 42;
    /// <summary>
    /// Filled from fixed seeds 1 and 2, so every run uses the same two 32-byte secrets.
    /// </summary>
    readonly byte[] m_clientSecret = new byte[32], m_serverSecret = new byte[32];
    /// <summary>
    /// Bound to port 0 in the constructor, so the OS picks a free port.
    /// </summary>
    readonly Socket m_serverSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
    readonly RTC m_client = new RTC(false);
    readonly GameServer.SessionRTC m_server;
    readonly List<string> m_clientGot = new List<string>(), m_serverGot = new List<string>();
    /// <summary>
    /// Kept in step with m_clientGot: entry i is the frame of name i, or null if it came without
    /// one.
    /// </summary>
    readonly List<Frame?> m_clientFrames = new List<Frame?>();
    /// <summary>
    /// Stays null until ConnectionTimeout fires, then holds the flag the event passed.
    /// </summary>
    bool? m_timedOut;

    public RealtimeTests()
    {
        new Random(1).NextBytes(m_clientSecret);
        new Random(2).NextBytes(m_serverSecret);
        m_serverSocket.Bind(new IPEndPoint(IPAddress.Loopback, 0));
        m_server = new GameServer.SessionRTC(m_serverSocket);
        m_server.AddListener<SetName>(m => m_serverGot.Add(m.name));
        m_client.AddListener<SetName>((m, frame) => { m_clientGot.Add(m.name); m_clientFrames.Add(frame); });
        m_client.ConnectionTimeout += udp => m_timedOut = udp;
        // The client passes its own secret first; the server end passes the pair the other way
        // round.
        m_client.Connect(SESSION, m_clientSecret, m_serverSecret, (IPEndPoint)m_serverSocket.LocalEndPoint, true);
        // the server end learns the client's address from the Hello, and the client hears its ack
        Assert.True(Pump(() => m_server.IsConnected && m_client.Unconfirmed == 0));
    }

    public void Dispose()
    {
        m_client.Socket.Close();
        m_serverSocket.Close();
    }

    // Runs both ends until the condition holds; datagrams to the server for which lose is true are lost.
    bool Pump(Func<bool> until, Func<Sequence, bool> lose = null)
    {
        var buf = new byte[1500];
        var clock = Stopwatch.StartNew();
        while (!until())
        {
            // Gives up after 3 seconds of wall time and returns false, which every caller asserts
            // against.
            if (clock.ElapsedMilliseconds > 3000) return false;
            m_client.Update();
            // Drains every datagram waiting on the socket before the server end updates.
            while (m_serverSocket.Available > 0)
            {
                EndPoint from = new IPEndPoint(IPAddress.Any, 0);
                int n = m_serverSocket.ReceiveFrom(buf, ref from);
                // The server end connects on the first datagram, using the sender address it came
                // from. It connects even if that datagram is then dropped.
                if (!m_server.IsConnected) m_server.Connect(SESSION, m_serverSecret, m_clientSecret, (IPEndPoint)from, false);
                // Reads bytes 4 to 7 as the sequence word; bytes 0 to 3 hold the session id, as
                // the hand-built datagram below shows.
                if (lose == null || !lose(new Sequence { WireData = BitConverter.ToUInt32(buf, 4) }))
                    m_server.Feed(new ArraySegment<byte>(buf, 0, n));
            }
            m_server.Update();
            Thread.Sleep(2);
        }
        return true;
    }

    // Reads what is already on the way to the client, with the server end no longer running.
    void Settle()
    {
        // Gives loopback datagrams already sent time to arrive before the client's single Update
        // reads them.
        Thread.Sleep(20);
        m_client.Update();
    }

    IPEndPoint ClientEndPoint
    {
        // The client socket's local address may be a wildcard, so only its port is kept, with a
        // loopback address.
        get { return new IPEndPoint(IPAddress.Loopback, ((IPEndPoint)m_client.Socket.LocalEndPoint).Port); }
    }

    // Moves the process-wide connection clock (RTT's Stopwatch) on, as if that much time had passed.
    internal static void Advance(double seconds)
    {
        // Takes RTT's private clock and Stopwatch's private _elapsed tick count. Adding seconds ×
        // Frequency ticks makes every later reading jump forward.
        var clock = (Stopwatch)typeof(RTT).GetField("s_clock", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        var elapsed = typeof(Stopwatch).GetField("_elapsed", BindingFlags.NonPublic | BindingFlags.Instance);
        elapsed.SetValue(clock, (long)elapsed.GetValue(clock) + (long)(seconds * Stopwatch.Frequency));
    }

    [Fact]
    public void ReliableMessagesArriveInOrderAcrossALostDatagram()
    {
        int seen = 0;
        m_client.Send(new SetName { name = "first" }, Semantic.RELIABLE);
        m_client.Send(new SetName { name = "second" }, Semantic.RELIABLE);
        // Drops only the first reliable data datagram, because ++seen == 1 is true once. Acks and
        // later datagrams pass.
        Assert.True(Pump(() => seen == 2, s => s.Id == (int)Semantic.RELIABLE && !s.IsAck && ++seen == 1));
        // The second message arrived, but it is held until the lost first one is resent, so
        // nothing has been delivered yet.
        Assert.Empty(m_serverGot);
        Assert.True(Pump(() => m_serverGot.Count == 2 && m_client.Unconfirmed == 0));
        Assert.Equal(new[] { "first", "second" }, m_serverGot);
        // The lost datagram came back through a resend, which the client counted.
        Assert.True(m_client.Counters.Counters[(int)PacketEvent.Resend] > 0);
    }

    [Fact]
    public void OnlyUnreliableMessagesCarryAFrame()
    {
        m_server.Send(new SetName { name = "reliable" }, Semantic.Critical);
        m_server.Send(new SetName { name = "unreliable" }, Semantic.Position);
        Assert.True(Pump(() => m_clientGot.Count == 2));
        // Critical is delivered without a frame and Position with one. IndexOf finds each, because
        // both lists grew together.
        Assert.Null(m_clientFrames[m_clientGot.IndexOf("reliable")]);
        Assert.NotNull(m_clientFrames[m_clientGot.IndexOf("unreliable")]);
    }

    /// <summary>
    /// A static method has no target, so removing the listeners that belong to a target leaves it
    /// in place.
    /// </summary>
    static void Ignore(SetName msg) { }

    [Fact]
    public void AListenerLeavingDuringItsDispatchSkipsNoOtherAndAStaticListenerStays()
    {
        var got = new List<string>();
        RTC.OnMessageDelegate<SetName> once = null;
        // The listener removes itself while it is running. The assertion below shows that the next
        // listener still runs for the same message.
        once = m => { got.Add("once " + m.name); m_client.RemoveListener(once); };
        m_client.AddListener(once);
        m_client.AddListener<SetName>(m => got.Add("next " + m.name));
        m_client.AddListener<SetName>(Ignore);
        // takes this test's own listener and leaves the rest, the static one too
        m_client.RemoveListenersForTarget(this);
        m_server.Send(new SetName { name = "1" }, Semantic.Critical);
        m_server.Send(new SetName { name = "2" }, Semantic.Critical);
        Assert.True(Pump(() => got.Count == 3));
        Assert.Equal(new[] { "once 1", "next 1", "next 2" }, got);
        // The constructor's listener belongs to this test instance, so it was removed and recorded
        // nothing.
        Assert.Empty(m_clientGot);
    }

    [Fact]
    public void MessageLargerThanADatagramArrivesWhole()
    {
        // About 20 KB, far more than one 1500-byte datagram. The trailing "end" shows that the
        // last segment arrived too.
        var name = new string('x', 20000) + "end";
        m_server.SendSegmented(new SetName { name = name }, Semantic.Default);
        Assert.True(Pump(() => m_clientGot.Count == 1));
        Assert.Equal(name, m_clientGot[0]);
    }

    [Fact]
    public void DatagramsOfAnotherSessionOrAnUnknownChannelAreDropped()
    {
        // a well-formed message, sealed with the same secrets, for session 43
        var other = new GameServer.SessionRTC(m_serverSocket);
        other.Connect(SESSION + 1, m_serverSecret, m_clientSecret, ClientEndPoint, false);
        other.Send(new SetName { name = "other session" }, Semantic.RELIABLE);
        // Thirty bytes: the right session id, a sequence word naming channel 7, and zeros for the
        // rest.
        var unknownChannel = new byte[30];
        BitConverter.GetBytes(SESSION).CopyTo(unknownChannel, 0);
        BitConverter.GetBytes(Sequence.Make(7, 1, false).WireData).CopyTo(unknownChannel, 4);
        m_serverSocket.SendTo(unknownChannel, ClientEndPoint);
        // Lets the client take in both foreign datagrams before the real message is sent.
        Settle();
        m_server.Send(new SetName { name = "ours" }, Semantic.RELIABLE);
        Assert.True(Pump(() => m_clientGot.Count > 0));
        Assert.Equal(new[] { "ours" }, m_clientGot);
        Assert.True(m_client.IsConnected);
    }

    [Fact]
    public void FifteenSecondsWithoutADatagramTimeOut()
    {
        Settle();
        // At 14.5 seconds of silence, the connection has not timed out yet. The next second pushes
        // it past the 15-second limit.
        Advance(14.5);
        m_client.Update();
        Assert.Null(m_timedOut);
        Advance(1);
        m_client.Update();
        Assert.Equal(true, m_timedOut);
        Assert.False(m_client.IsConnected);
    }

    [Fact]
    public void ReliableMessageUnackedFor15SecondsBreaksTheConnectionWhileDatagramsStillArrive()
    {
        // The server end is never pumped from here on, so this message is never acked.
        m_client.Send(new SetName { name = "never acked" }, Semantic.RELIABLE);
        Advance(10);
        // Position datagrams keep arriving, so the silence timeout cannot be what breaks the
        // connection.
        m_server.Send(new SetName { name = "alive" }, Semantic.Position);
        Settle();
        Advance(6);
        m_server.Send(new SetName { name = "alive" }, Semantic.Position);
        Settle();
        // The Update inside the last Settle read the datagram without timing out; the following
        // Update is the one that reports the unacked message.
        Assert.Null(m_timedOut);
        m_client.Update();
        Assert.Equal(true, m_timedOut);
        Assert.False(m_client.IsConnected);
    }

    [Fact]
    public void EveryMessageWithAnOpcodeIsRegisteredUnderANumberOfItsOwn()
    {
        // Finds every Ocean.Proto type that nests an Opcode enum.
        var messages = typeof(Hello).Assembly.GetTypes().Where(t => t.Namespace == "Ocean.Proto" && t.GetNestedType("Opcode") != null).ToList();
        // a shared number or a malformed Opcode enum leaves a message out
        Assert.Equal(messages.Count, RTC.MessageTypes.Count);
        foreach (var type in messages)
        {
            // The message's number is the first value of its Opcode enum, as ushort.
            var opcode = Convert.ToUInt16(Enum.GetValues(type.GetNestedType("Opcode")).GetValue(0));
            // custom-encoded messages are registered as their custom_proto twin
            var registered = RTC.MessageTypes[opcode].type;
            // Compares by name, because the registered type can be a different type with the same
            // name.
            Assert.Equal(type.Name, registered.Name);
            // Opcodes maps types back to numbers and must agree with MessageTypes.
            Assert.Equal(opcode, RTC.Opcodes[registered]);
        }
    }
}
