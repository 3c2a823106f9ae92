/*
 * Carries a session's messages over UDP as sealed datagrams on several numbered channels. Connect
 * rebuilds the channels and keys, and outgoing messages go from SendSegmented through Post to each
 * Channel's SendMessage, which writes the header, seals and transmits. Incoming datagrams reach
 * Channel.Receive, which opens them, applies the piggybacked ack, and then dispatches them either
 * at once or in order. Each Channel's Update must run periodically to resend unacked packets, mark
 * the channel broken and flush pending acks.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Parameters;
using Reliability = Ocean.Proto.Channel.Reliability;
using Semantic = Ocean.Proto.Channel.Semantic;

// Datagram: session id (0), wire sequence (4), opcode (8); reliable channels add the ack of what
// they received (10) and its window (14); then the body and a checksum of all before it. All
// from offset 8 is ChaCha8-encrypted with the sender's secret and the first 8 bytes as nonce.
public partial class RTC
{
    /// <summary>The reliability of each Semantic value's channel.</summary>
    static readonly Reliability[] ChannelModes = { Reliability.RELIABLE, Reliability.RELIABLE, Reliability.UNRELIABLE, Reliability.RELIABLE };
    /// <summary>
    /// Body bytes per LargePacket segment.
    /// </summary>
    const int SEGMENT = 1200;
    KeyParameter m_sendKey, m_recvKey;

    /// <summary>
    /// Starts a session. The client secret keys what this end sends and the server secret what it
    /// receives, so the server end passes them swapped. The shared-socket end keeps its socket.
    /// </summary>
    public void Connect(uint sessionId, byte[] clientSecret, byte[] serverSecret, IPEndPoint endpoint, bool sendHello)
    {
        // The two keys must be set before any Seal or Open, including the Hello sent at the end.
        m_sessionId = sessionId;
        m_sendKey = new KeyParameter(clientSecret);
        m_recvKey = new KeyParameter(serverSecret);
        m_endpointv4 = endpoint;
        if (TimeSync.Authority)
        {
            m_endpoint = endpoint;
        }
        else
        {
            // The replacement socket is made before the old one is closed.
            var old = m_socket;
            ResetSocket();
            if (old != null) old.Close();
        }
        // Fresh channels restart every sequence, window and resend list for the new session.
        for (int i = 0; i < m_channels.Length; i++)
            m_channels[i] = new Channel(this, i, ChannelModes[i]);
        m_largePacketState = null;
        // Interlocked makes the reset an atomic write visible to other threads.
        Interlocked.Exchange(ref m_instanceCreatedAt, 0);
        TimeSync.Reset();
        m_lastReceived = RTT.Now;
        m_hasReceivedUdpPackets = false;
        m_isConnected = true;
        if (sendHello)
            SendInternal<Ocean.Proto.Hello>(null, Semantic.Default);
    }

    /// <summary>
    /// Sends a message of any size: one too big for a datagram goes as LargePacket segments, which
    /// need a reliable channel.
    /// </summary>
    public void SendSegmented<T>(T message, Semantic channel)
    {
        // Serialized only to measure the size; a small message is serialized again when it is
        // posted, and a null one gives length 0 and is posted as is.
        var body = new MemoryStream();
        if (!object.ReferenceEquals(message, null))
            m_model.Serialize(body, message);
        // 22 is the reliable header (18 bytes) plus the 4-byte checksum.
        if (body.Length <= 1500 - 22)
        {
            Post(message, channel);
            return;
        }
        var data = body.ToArray();
        // For 3000 bytes this posts 1200 (remaining 1800), 1200 (600) and 600 (0), so remaining 0
        // marks the last segment.
        for (int pos = 0; pos < data.Length; pos += SEGMENT)
        {
            int n = Math.Min(SEGMENT, data.Length - pos);
            var part = new Ocean.Proto.LargePacket() { nested_data = new byte[n], remaining = (uint)(data.Length - pos - n) };
            Array.Copy(data, pos, part.nested_data, 0, n);
            if (pos == 0)
                part.nested_opcode = Opcodes[typeof(T)];
            Post(part, channel);
        }
    }

    void Post<T>(T message, Semantic channel)
    {
        // In multithreaded mode the message is queued; otherwise it is sent at once on this
        // thread.
        if (IsMultiThreaded)
            Enqueue(message, channel);
        else
            SendInternal(message, channel);
    }

    /// <summary>Puts the checksum after the body and encrypts from offset 8.</summary>
    void Seal(byte[] data, int length)
    {
        // The checksum covers the cleartext session id and sequence too, and is itself encrypted
        // with the rest.
        BinaryPrimitives.WriteUInt32LittleEndian(data.AsSpan(length - 4), Checksum(data.AsSpan(0, length - 4)));
        Crypt(SendCrypto, m_sendKey, data, 0, length);
    }

    /// <summary>Decrypts from offset 8 and checks the checksum.</summary>
    bool Open(byte[] data, int offset, int length)
    {
        // Decryption happens before the check, so a wrong key shows up as a checksum mismatch.
        Crypt(RecvCrypto, m_recvKey, data, offset, length);
        return BinaryPrimitives.ReadUInt32LittleEndian(data.AsSpan(offset + length - 4)) == Checksum(data.AsSpan(offset, length - 4));
    }

    void Crypt(ChaChaEngine engine, KeyParameter key, byte[] data, int offset, int length)
    {
        // The first 8 bytes stay in clear because the receiver needs them as the nonce. NonceBuf
        // is shared, so calls must not overlap.
        Array.Copy(data, offset, NonceBuf, 0, 8);
        // ChaCha is a stream cipher, so the same XOR both encrypts and decrypts and the true flag
        // serves both.
        engine.Init(true, new ParametersWithIV(key, NonceBuf));
        engine.ProcessBytes(data, offset + 8, length - 8, data, offset + 8);
    }

    /// <summary>
    /// This is 32-bit FNV-1a: XOR each byte in, then multiply by the FNV prime.
    /// </summary>
    static uint Checksum(ReadOnlySpan<byte> data)
    {
        uint h = 2166136261;
        foreach (byte b in data)
            h = (h ^ b) * 16777619;
        return h;
    }

    void Transmit(IPEndPoint endpoint, byte[] data, int length)
    {
        if (endpoint == null)
            return;
        try
        {
            m_socket.SendTo(data, 0, length, System.Net.Sockets.SocketFlags.None, endpoint);
            // Only datagrams the socket accepted are counted in the send rate.
            TXBps.Push(length, RTT.Now);
        }
        catch (System.Net.Sockets.SocketException)
        {
            // A datagram that can't go out counts as lost.
        }
    }

    /// <summary>
    /// One channel of the session; its Id is the Semantic value. Reliable channels number their
    /// packets from 1, deliver them in order, ack them and resend with backoff what is not acked.
    /// Unreliable ones number packets by the sender's frame and drop ones that come late.
    /// </summary>
    public class Channel
    {
        /// <summary>
        /// These are in RTT.Now units: the minimum resend timeout, its cap after backoff, and the
        /// age of an unacked packet at which the channel is marked broken.
        /// </summary>
        const long RESEND_MIN = 100000L, RESEND_MAX = 2000000L, GIVE_UP = 15000000L;
        /// <summary>
        /// This caps how many reliable packets can be in flight past the oldest unacked one, and it
        /// also matches the 32-bit ack window mask.
        /// </summary>
        const int WINDOW = 32;
        readonly RTC m_rtc;
        /// <summary>
        /// Kept in send order, so element 0 is always the oldest unacked packet.
        /// </summary>
        readonly List<MessageBuffer> m_unconfirmed = new List<MessageBuffer>();
        readonly Queue<KeyValuePair<ushort, MessageBuffer>> m_waiting = new Queue<KeyValuePair<ushort, MessageBuffer>>();
        /// <summary>
        /// Out-of-order reliable bodies, keyed by full sequence and copied out of the receive
        /// buffer, wait here until the gap before them fills.
        /// </summary>
        readonly Dictionary<uint, KeyValuePair<ushort, byte[]>> m_ahead = new Dictionary<uint, KeyValuePair<ushort, byte[]>>();
        /// <summary>
        /// Holds 18 header bytes plus the checksum, so an ack has no body.
        /// </summary>
        readonly byte[] m_ackBuf = new byte[22];
        Ocean.Proto.Channel.State m_state = Ocean.Proto.Channel.State.OPEN;
        /// <summary>
        /// Set by the first unreliable packet, so that packet is not judged late against the
        /// initial state.
        /// </summary>
        bool m_received;

        public Channel(RTC rtc, int id, Reliability mode)
        {
            m_rtc = rtc;
            Id = id;
            Mode = mode;
            SendState = new State();
            RecvState = new State();
        }

        public int Id { get; private set; }
        public Reliability Mode { get; private set; }
        public State SendState { get; set; }
        public State RecvState { get; set; }
        public bool Broken { get { return m_state == Ocean.Proto.Channel.State.BROKEN; } }
        /// <summary>
        /// Counts packets held back by the window as well as those in flight.
        /// </summary>
        public uint Unconfirmed { get { return (uint)(m_unconfirmed.Count + m_waiting.Count); } }

        static uint Full(State s)
        {
            // The epoch supplies the bits above the 21-bit low sequence carried on the wire.
            return (s.Epoch << 21) | s.LowSequence;
        }

        static void Set(State s, uint full)
        {
            s.LowSequence = full & 0x1FFFFF;
            s.Epoch = full >> 21;
        }

        /// <summary>The full sequence with these low 21 bits that is nearest to the state's.</summary>
        static uint Expand(State s, uint low)
        {
            // Picks the candidate within 2^20 of the last full sequence. With last 0x1FFFFF and
            // low 3, full is 3 and d is about -2^21, so 0x200000 is added and the result is
            // 0x200003.
            uint last = Full(s);
            uint full = (last & ~0x1FFFFFu) | low;
            int d = (int)(full - last);
            if (d > 0x100000) full -= 0x200000;
            else if (d < -0x100000) full += 0x200000;
            return full;
        }

        void WriteHeader(byte[] data, uint sessionId, Sequence sequence, ushort opcode)
        {
            BinaryPrimitives.WriteUInt32LittleEndian(data.AsSpan(0), sessionId);
            BinaryPrimitives.WriteUInt32LittleEndian(data.AsSpan(4), sequence.WireData);
            BinaryPrimitives.WriteUInt16LittleEndian(data.AsSpan(8), opcode);
            if (Mode != Reliability.RELIABLE)
                return;
            // Every reliable packet piggybacks the current ack, so the pending ack count is
            // cleared and Update sends no separate ack.
            BinaryPrimitives.WriteUInt32LittleEndian(data.AsSpan(10), Full(RecvState));
            BinaryPrimitives.WriteUInt32LittleEndian(data.AsSpan(14), RecvState.Window);
            RecvState.AckCounter = 0;
        }

        public void SendMessage(IPEndPoint endpoint, uint sessionId, ushort opcode, MessageBuffer buf)
        {
            if (endpoint == null)
                return;
            // With the oldest unacked at 5, a next sequence of 37 is 32 ahead and waits, while 36
            // goes out.
            uint full = Full(SendState) + 1;
            // A reliable packet waits while it would land past the receiver's window.
            if (Mode == Reliability.RELIABLE && m_unconfirmed.Count > 0 && (int)(full - (uint)m_unconfirmed[0].MessageData) >= WINDOW)
            {
                m_waiting.Enqueue(new KeyValuePair<ushort, MessageBuffer>(opcode, buf));
                return;
            }
            if (Mode != Reliability.RELIABLE)
            {
                // The sender's frame; held while the clock steps back a little.
                full = m_rtc.FrameId();
                int back = (int)(Full(SendState) - full);
                // A step back of under 64 would make the receiver treat this packet as late, so
                // the last sequence is reused instead.
                if (back > 0 && back < 64) full = Full(SendState);
            }
            Set(SendState, full);
            int len = buf.Length.Value;
            WriteHeader(buf.Data, sessionId, Sequence.Make(Id, full, false), opcode);
            // Sealed once here, so resends transmit these same bytes.
            m_rtc.Seal(buf.Data, len);
            if (Mode == Reliability.RELIABLE)
            {
                buf.MessageData = full;
                buf.FirstSentAt = buf.SentAt = m_rtc.RTT.Now;
                m_unconfirmed.Add(buf);
            }
            m_rtc.Transmit(endpoint, buf.Data, len);
            ClientUtil.LogMessage(PacketEvent.Send, full, opcode, Id, m_rtc, null, len);
        }

        public void SendAck(IPEndPoint endpoint, uint sessionId)
        {
            ushort opcode = (ushort)Ocean.Proto.Ack.Opcode.OPCODE;
            // An ack carries the current send sequence and consumes none.
            WriteHeader(m_ackBuf, sessionId, Sequence.Make(Id, Full(SendState), true), opcode);
            m_rtc.Seal(m_ackBuf, m_ackBuf.Length);
            m_rtc.Transmit(endpoint, m_ackBuf, m_ackBuf.Length);
            ClientUtil.LogMessage(PacketEvent.SendAck, Full(RecvState), opcode, Id, m_rtc, null, m_ackBuf.Length);
        }

        public void Receive(uint sessionId, Sequence sequence, ArraySegment<byte> buf)
        {
            byte[] data = buf.Array;
            int offset = buf.Offset, len = buf.Count;
            int header = Mode == Reliability.RELIABLE ? 18 : 10;
            // Too short to hold a header and checksum, or failing the checksum after decryption;
            // either way the packet is dropped without touching state.
            if (len < header + 4 || !m_rtc.Open(data, offset, len))
            {
                ClientUtil.LogMessage(PacketEvent.Drop, sequence.Low, 0, Id, m_rtc, null, len);
                return;
            }
            // The opcode is read only after decryption, because it lies past offset 8.
            ushort opcode = BinaryPrimitives.ReadUInt16LittleEndian(data.AsSpan(offset + 8));
            uint full = Expand(RecvState, sequence.Low);
            int ahead = (int)(full - Full(RecvState));
            if (Mode != Reliability.RELIABLE)
            {
                // Within 63 behind is late and dropped; a larger gap is treated as a new run and
                // accepted.
                if (m_received && ahead < 0 && ahead > -64)
                {
                    ClientUtil.LogMessage(PacketEvent.Duplicate, full, opcode, Id, m_rtc, null, len);
                    return;
                }
                m_received = true;
                Set(RecvState, full);
                m_rtc.DispatchReceived(this, opcode, data, offset + header, len - header - 4, full);
                return;
            }

            // Acks and data both carry an ack, so it is applied before the two cases split.
            HandleAck(BinaryPrimitives.ReadUInt32LittleEndian(data.AsSpan(offset + 10)), BinaryPrimitives.ReadUInt32LittleEndian(data.AsSpan(offset + 14)));
            if (sequence.IsAck)
            {
                ClientUtil.LogMessage(PacketEvent.RecvAck, full, opcode, Id, m_rtc, null, len);
                return;
            }
            // Counted even for duplicates, so a peer that lost our ack gets another on the next
            // Update.
            RecvState.AckCounter++;
            if (ahead <= 0 || ahead > WINDOW || m_ahead.ContainsKey(full))
            {
                ClientUtil.LogMessage(PacketEvent.Duplicate, full, opcode, Id, m_rtc, null, len);
                return;
            }
            if (ahead > 1)
            {
                var body = new byte[len - header - 4];
                Array.Copy(data, offset + header, body, 0, body.Length);
                m_ahead[full] = new KeyValuePair<ushort, byte[]>(opcode, body);
                // Bit i means ack + 1 + i, so a packet 2 ahead sets bit 1. Bit 0 is never set,
                // because a packet 1 ahead is delivered at once.
                RecvState.Window |= 1u << (ahead - 1);
                return;
            }
            Deliver(full, opcode, data, offset + header, len - header - 4);
            KeyValuePair<ushort, byte[]> next;
            // Stops if a listener started a new session.
            while (m_rtc.m_channels[Id] == this && m_ahead.TryGetValue(Full(RecvState) + 1, out next))
            {
                m_ahead.Remove(Full(RecvState) + 1);
                Deliver(Full(RecvState) + 1, next.Key, next.Value, 0, next.Value.Length);
            }
        }

        void Deliver(uint full, ushort opcode, byte[] data, int offset, int len)
        {
            Set(RecvState, full);
            // Advancing by one shifts the window so each bit still refers to the same sequence.
            RecvState.Window >>= 1;
            m_rtc.DispatchReceived(this, opcode, data, offset, len, full);
        }

        /// <summary>Drops what the peer has: up to ack, and ack + 1 + i for each bit i of window.</summary>
        void HandleAck(uint ack, uint window)
        {
            long now = m_rtc.RTT.Now;
            for (int i = m_unconfirmed.Count - 1; i >= 0; i--)
            {
                var buf = m_unconfirmed[i];
                // With ack 10 and window bit 1 set, packets up to 10 and packet 12 are dropped.
                int d = (int)((uint)buf.MessageData - ack);
                if (d <= 0 || (d <= WINDOW && (window & (1u << (d - 1))) != 0))
                {
                    // A resent packet's ack cannot be matched to one send, so it gives no RTT
                    // sample.
                    if (buf.Backoff == 0)
                        m_rtc.RTT.Push(now - buf.SentAt);
                    m_unconfirmed.RemoveAt(i);
                }
            }
            // Only the items present now are retried, because SendMessage may requeue them, and
            // order holds since a packet that waits makes the rest wait too.
            int waiting = m_waiting.Count;
            while (waiting-- > 0)
            {
                var next = m_waiting.Dequeue();
                SendMessage(m_rtc.m_endpoint, m_rtc.m_sessionId, next.Key, next.Value);
            }
        }

        public void Update()
        {
            long now = m_rtc.RTT.Now;
            // With Roundtrip 80000, timeout is 160000; Backoff 3 gives 1280000, and Backoff 4 is
            // capped at 2000000.
            long timeout = Math.Max(RESEND_MIN, 2 * m_rtc.RTT.Roundtrip);
            foreach (var buf in m_unconfirmed)
            {
                if (now - buf.FirstSentAt > GIVE_UP)
                    m_state = Ocean.Proto.Channel.State.BROKEN;
                // The shift stops at 5 so that the timeout cannot overflow before the cap applies.
                if (now - buf.SentAt < Math.Min(timeout << Math.Min(buf.Backoff, 5), RESEND_MAX))
                    continue;
                buf.SentAt = now;
                buf.Backoff++;
                m_rtc.Transmit(m_rtc.m_endpoint, buf.Data, buf.Length.Value);
                ClientUtil.LogMessage(PacketEvent.Resend, (uint)buf.MessageData, 0, Id, m_rtc, null, buf.Length.Value);
            }
            if (RecvState.AckCounter > 0)
                SendAck(m_rtc.m_endpoint, m_rtc.m_sessionId);
        }
    }
}
