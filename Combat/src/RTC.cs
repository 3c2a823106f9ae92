/*
 * Runs a UDP connection to a server. Incoming datagrams are checked for session id and channel
 * index, passed to per-channel objects, and then decoded by opcode into message objects for
 * OnMessage and type-keyed listeners. Outgoing messages are serialized into MessageBuffers after a
 * header gap and sent by the chosen channel. In multi-threaded mode, sends go through Enqueue into
 * a ring buffer that Update drains, received messages wait for RunDispatch, and connect requests
 * are handed over through BeginConnect. Time is in microseconds on the RTT clock, shifted by an
 * instance offset from Self messages and mapped to 33333-microsecond frames.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Ocean.Proto;
using ProtoBuf;
using System.Reflection;
using Org.BouncyCastle.Crypto.Engines;
using System.Threading;
using DisruptorUnity3d;

/// Reliable-time-constrained connection to a server.
/// Implements the actual network protocol.
public partial class RTC


{
    #region Public Interface
    /// <summary>
    /// multiThreaded selects which send path is allowed: Enqueue when true, Send when false. It
    /// also decides whether received messages are dispatched at once or held for RunDispatch.
    /// </summary>
    public  RTC(bool multiThreaded)
    {
        IsMultiThreaded = multiThreaded;
        Initialize();
    }

    /// <summary>
    /// A shared socket forces single-threaded mode. Initialize does not replace m_socket, so the
    /// given socket stays in use until ResetSocket runs.
    /// </summary>
    public RTC(System.Net.Sockets.Socket sharedSocket)
    {
        IsMultiThreaded = false;
        m_socket = sharedSocket;

        Initialize();
    }

    /// <summary>
    /// Static initializers run in textual order, so MessageTypes is filled before Opcodes is built
    /// from it.
    /// </summary>
    public static readonly Dictionary<ushort, MessageMetaData> MessageTypes = MakeMessageMetaData();
    /// <summary>
    /// The reverse map from message type to opcode. Send, SendInternal and Enqueue look opcodes up
    /// by the compile-time type T.
    /// </summary>
    public static readonly Dictionary<Type, ushort> Opcodes = MakeOpcodes();

    public void ProtobufSerialize<TMessage>(Stream stream, TMessage message)
    {
        m_model.Serialize(stream, message);

    }

    public System.Net.Sockets.Socket Socket { get { return m_socket; } }
    public IPEndPoint EndPoint { get { return m_endpoint; } }

    public uint SessionID { get { return m_sessionId; } }

    internal ChaChaEngine SendCrypto { get; private set; }
    internal ChaChaEngine RecvCrypto { get; private set; }
    internal byte[] NonceBuf { get; private set; }


    /// Round-trip time measurer.
    public RTT RTT { get; private set; }

    public StatSampler RXBps { get; private set; }
    public StatSampler TXBps { get; private set; }


    /// <summary>This client instance's clock in microseconds, relative to the connection</summary>
    /// <remarks>The local clock of the first created connection is equal to the instance's time clock.</remarks>
    public long ConnectionLocalClock
    {
        get
        {
            return RTT.Now;
        }
    }

    /// <summary>This client instance's clock in microseconds, relative to the application instance</summary>
    /// <remarks>The accuracy depends on the compensation performed after Self messages, see SetInstanceCreatedAt</remarks>
    public long InstanceLocalClock
    {
        get
        {
            return ConnectionClockToInstanceClock(RTT.Now);
        }
    }

    public long ConnectionClockToInstanceClock(long microseconds)
    {
        // Interlocked.Read keeps the 64-bit offset from being read torn while SetInstanceCreatedAt
        // adds to it on another thread.
        return microseconds - Interlocked.Read(ref m_instanceCreatedAt);
    }

    public long InstanceClockToConnectionClock(long microseconds)
    {
        return microseconds + Interlocked.Read(ref m_instanceCreatedAt);
    }

    public Frame MakeFrame(uint frame)
    {
        // frame is widened to long before multiplying, so large ids do not overflow. For example,
        // frame 30 becomes 999990 µs of instance time, and adding the instance offset gives the
        // connection time.
        long localTime = frame * 33333L;
        long connectionTime = InstanceClockToConnectionClock(localTime);
        var time = SyncedTime.FromRemoteClock(connectionTime, this);

        return new Frame() { Id = frame, Time = time };
    }

    /// <summary>The identifier of the current frame. Deterministically derived from the local clock</summary>
    public uint FrameId()
    {
        // The instance clock is mapped to remote time by TimeSync, then divided and truncated to
        // 33333-µs frames. For example, a remote time of 100000 µs gives frame 3.
        return (uint)(TimeSync.LocalToRemote(InstanceLocalClock) / 33333L);
    }

    internal void UpdateTime(ref Frame currentUpdateFrame, ref long frameFixedNow)
    {
        //This is the exact frame we are currently rendering, don't use TimeSync instability.
        uint frame = this.FrameId();
        currentUpdateFrame = MakeFrame(frame);
        // frameFixedNow is the raw connection clock, not the instance clock that the frame was
        // computed from.
        frameFixedNow = this.RTT.Now;
    }

    /// Identifies the application instance.
    /// This is a monotonous counter that's incremented on every Self message from the server.
    public uint InstanceCounter { get; private set; }

    public TimeSync TimeSync { get; private set; }
    #endregion


    #region PUBLIC

    /// Event invoked when the connection times out.
    public event ConnectionTimeoutDelegate ConnectionTimeout;
    public delegate void ConnectionTimeoutDelegate(bool hasReceivedUdpPackets);

    /// Event invoked for every dispatched message.
    public event Action<Object, Frame?> OnMessage;

    public float TimeSinceLastPacket
    {
        // m_lastReceived is updated for any datagram of at least MIN_PACKET_SIZE bytes, even one
        // with a wrong session id. Before any packet arrives it is 0, so this returns the whole
        // clock in seconds.
        get { return (RTT.Now - m_lastReceived) * 0.000001f; }
    }

    /// Adds an event listener for the given message type.
    public void AddListener<MessageType>(OnMessageDelegate<MessageType> listener)
    {
        // The caller's delegate is stored as the key, and the wrapper casts the payload. This lets
        // RemoveListener find the entry by the delegate it was added with.
        AddListener(listener, (msg, frame) => listener((MessageType)msg), typeof(MessageType));
    }

    public void AddListener<MessageType>(OnMessageFrameDelegate<MessageType> listener)
    {
        AddListener(listener, (msg, frame) => listener((MessageType)msg, frame), typeof(MessageType));
    }

    /// Removes an event listener. The given delegate is matched using Equals against the
    /// callback handed over to AddListener.
    public void RemoveListener<MessageType>(OnMessageDelegate<MessageType> listener)
    {
        RemoveListener(listener, typeof(MessageType));
    }

    /// Removes an event listener. The given delegate is matched using Equals against the
    /// callback handed over to AddListener.
    public void RemoveListener<MessageType>(OnMessageFrameDelegate<MessageType> listener)
    {
        RemoveListener(listener, typeof(MessageType));
    }
    #endregion

    //Network implementation

    public virtual bool ResetSocket()
    {
        // Returns true in every case. ReceiveMessage relies on that to turn a shutdown error into
        // a plain "no data" result.
        m_endpoint = ResolveNAT64(m_endpointv4);
        m_socket = new System.Net.Sockets.Socket(m_endpoint.AddressFamily, System.Net.Sockets.SocketType.Dgram, System.Net.Sockets.ProtocolType.Udp);
        return true;
    }

    static Dictionary<Type, ushort> MakeOpcodes()
    {
        var result = new Dictionary<Type, ushort>();
        // The fallback builds the metadata directly in case MessageTypes has not been assigned
        // yet.
        foreach (var kv in (MessageTypes ?? MakeMessageMetaData()))
        {
            result[kv.Value.type] = kv.Key;
        }
        return result;
    }

    static Dictionary<ushort, MessageMetaData> MakeMessageMetaData()
    {
        var result = new Dictionary<ushort, MessageMetaData>();

        // Only types in the Ocean.Proto namespace with a nested Opcode enum that has exactly one
        // member, named OPCODE, are registered. That member's value becomes the dictionary key.
        var message_assembly = Assembly.GetAssembly(typeof(Hello));
        foreach (System.Type messageType in message_assembly.GetTypes())
        {
            var type = messageType;
            if (type == null || type.Namespace != "Ocean.Proto")
                continue;
            var opcodeEnum = type.GetNestedType("Opcode");
            if (opcodeEnum == null || !opcodeEnum.IsEnum)
                continue;

            var opvals = Enum.GetValues(opcodeEnum);
            if (opvals.Length != 1)
            {
                Trace.TraceError("Opcode enum of message \"" + opcodeEnum.Name + "\" doesn't have exactly 1 member");
                continue;
            }
            var opname = Enum.GetName(opcodeEnum, opvals.GetValue(0));
            if (opname != "OPCODE")
            {
                Trace.TraceError("Opcode enum of message \"" + opcodeEnum.Name + "\" doesn't have OPCODE member");
                continue;
            }
            // The enum value is converted to its underlying type, unboxed as int, and then
            // truncated to ushort.
            var opcode = (ushort)(int)Convert.ChangeType(opvals.GetValue(0), Enum.GetUnderlyingType(opcodeEnum));
            var encoding = MessageMetaData.Encoding.PROTOBUF;

            // The Encoding enum is optional and defaults to protobuf. TYPE 0 keeps protobuf, TYPE
            // 1 swaps the registered type for the same-named class in custom_proto, and any other
            // value skips the message.
            var encodingEnum = type.GetNestedType("Encoding");
            if (encodingEnum != null && encodingEnum.IsEnum)
            {
                var encvals = Enum.GetValues(encodingEnum);
                if (encvals.Length != 1)
                {
                    Trace.TraceError("Encoding enum of message \"" + opcodeEnum.Name + "\" doesn't have exactly 1 member");
                    continue;
                }
                var encname = Enum.GetName(encodingEnum, encvals.GetValue(0));
                if (encname != "TYPE")
                {
                    Trace.TraceError("Encoding enum of message \"" + opcodeEnum.Name + "\" doesn't have TYPE member");
                    continue;
                }

                var enc = (int)Convert.ChangeType(encvals.GetValue(0), Enum.GetUnderlyingType(encodingEnum));
                if (enc == 0)
                {
                    encoding = MessageMetaData.Encoding.PROTOBUF;
                }
                else if (enc == 1)
                {
                    encoding = MessageMetaData.Encoding.CUSTOM;

                    var custom_assembly = Assembly.GetAssembly(typeof(custom_proto.Message));
                    var customType = custom_assembly.GetType("custom_proto." + type.Name);
                    if (customType == null)
                    {
                        Trace.TraceError("Custom protocol type of message \"" + type.Name + "\" not found");
                        continue;
                    }
                    type = customType;
                }
                else
                {
                    Trace.TraceError("unrecognised encoding on \"" + opcodeEnum.Name + "\"");
                    continue;
                }
            }


            // When two types share an opcode, the one scanned later silently replaces the earlier
            // one.
            result[opcode] = new MessageMetaData() { type = type, encoding = encoding };
        }

        return result;
    }

    public struct MessageMetaData
    {
        public System.Type type;
        public Encoding encoding;
        public enum Encoding
        {
            PROTOBUF,
            CUSTOM
        }
    };

    public void CheckTimeConsistency()
    {
    }

    private static IPEndPoint ResolveNAT64(IPEndPoint endpoint)
    {
        return endpoint;
    }

    /// <summary>
    /// Datagrams shorter than this are dropped before the two 32-bit header words at offsets 0 and
    /// 4 are read.
    /// </summary>
    const int MIN_PACKET_SIZE = 14;
    protected virtual bool ReceiveMessage(ref EndPoint ep)
    {
        try
        {
            // Checking Available keeps the receive non-blocking. Returning false ends Update's
            // receive loop.
            if (m_socket.Available == 0) return false;
            // Every datagram lands in the shared m_buf. HandleMessage processes it synchronously
            // before the next Receive overwrites the buffer.
            int len = m_socket.Receive(m_buf, 0, 1500, System.Net.Sockets.SocketFlags.None);
            if (len == 0) return false;
            m_hasReceivedUdpPackets = true;
            HandleMessage(new ArraySegment<byte>(m_buf, 0, len));
            return true;
        }
        catch (NativeSocketException e)
        {
            switch (e.Errno)
            {
                // ENOTCONN makes a new socket and reports no data, so the caller's loop stops
                // without an exception.
                case Errno.ENOTCONN:
                    //Not connected
                    ResetSocket();
                    break;
                default:
                    //Unhandled POSIX exception
                    break;
            }
            return false;
        }
        catch (System.Net.Sockets.SocketException e)
        {
            const int WSAESHUTDOWN = 10058; /* Shutdown() called */

            // A shutdown error is absorbed only if ResetSocket succeeds. Every other socket error
            // propagates to Update.
            if ((int)e.SocketErrorCode == WSAESHUTDOWN && ResetSocket())
            {
                return false;
            }
            else
            {
                throw;
            }
        }
    }

    public void Update()
    {
        // Update works in a fixed order: check timeout, apply any pending connect, drain the
        // socket, update channels and time sync, and then flush queued sends.
        CheckTimeConsistency();

        UpdateConnectionStatus();

        // The exchange takes the pending parameters atomically, so a BeginConnect from another
        // thread is applied exactly once.
        var connParams = Interlocked.Exchange(ref m_connectParams, null);
        if (connParams != null)
        {
            // Already-connected reliable channels send an acknowledgement before Connect replaces
            // the session.
            if (IsConnected)//for softreset
                Acknowledge();

            Connect(connParams.SessionID, connParams.ClientSecret, connParams.ServerSecret, connParams.IPEndPoint, connParams.SendHello);
        }

        if (!IsConnected)
            return;

        EndPoint ep = m_endpoint;
        try
        {
            // Reading continues until ReceiveMessage reports that nothing is left or throws.
            while (ReceiveMessage(ref ep)) { }
        }
        catch (System.Net.Sockets.SocketException e)
        {
            var errorCode = e.SocketErrorCode;
            const int WSAECONNRESET = 10054;   /* Connection reset by peer */
            if ((int)errorCode == WSAECONNRESET)
            {
                // we sent to a closed socket, and ECONNRESET got to us via an ICMP 
                // message.  Fall-thru and ignore the packet we just sent.
            }
            else
            {
                throw;
            }
        }
        for (int i = 0; i < m_channels.Length; i++)
            m_channels[i].Update();
        TimeSync.Update();

        SendJob job;
        // This point is reached only while connected, so jobs enqueued during a disconnect stay in
        // the ring buffer until a later connected Update.
        while (m_sendQueue.TryDequeue(out job))
        {
            job.Channel.SendMessage(m_endpoint, m_sessionId, job.Opcode, job.Buffer);
        }
    }

    byte[] m_buf = new byte[1500];
    private volatile bool m_isConnected = false;
    public bool IsConnected { get { return m_isConnected; } }

    private volatile bool m_hasTimeout = false;
    public bool HasTimeout { get { return m_hasTimeout; } set { m_hasTimeout = value; } }
    System.Net.Sockets.Socket m_socket;
    private volatile uint m_sessionId = 0;
    IPEndPoint m_endpoint, m_endpointv4;
    Ocean.Proto.Serializer m_model = new Ocean.Proto.Serializer();

    public bool IsMultiThreaded
    {
        get;
        private set;
    }

    public uint Unconfirmed
    {
        get
        {
            if (m_channels == null || m_channels == null) return 0;

            uint result = 0;
            for (int i = 0; i < m_channels.Length; i++)
            {
                // Entries in m_channels start out null after Initialize, so null channels are
                // skipped.
                if (m_channels[i] == null) continue;
                result += m_channels[i].Unconfirmed;
            }
            return result;
        }
    }

    public PacketCounters Counters = new PacketCounters();

    protected void HandleMessage(ArraySegment<byte> buf)
    {
        int len = buf.Count;
        // Runt datagrams are ignored before any state is touched.
        if (len < MIN_PACKET_SIZE) return;

        m_lastReceived = RTT.Now;

        RXBps.Push(len, RTT.Now);


        // BitConverter reads bytes 0–3 as the session id and bytes 4–7 as the sequence word, in
        // host byte order.
        uint sid = System.BitConverter.ToUInt32(buf.Array, buf.Offset + 0);
        Sequence sequence = new Sequence() { WireData = System.BitConverter.ToUInt32(buf.Array, buf.Offset + 4) };

        if (sid != m_sessionId)
        {
            Trace.TraceInformation(String.Format("Invalid sid (expected {0} but got {1})", m_sessionId, sid));
            return;
        }
        // The channel index comes from the packet, so it is bounds-checked before it is used to
        // pick a channel.
        if (sequence.Id >= m_channels.Length)
        {
            Trace.TraceInformation(String.Format("Invalid channel ({0})", sequence.Id));
            return;
        }

        Channel chan = m_channels[sequence.Id];
        chan.Receive(sid, sequence, buf);
    }

    public bool UpdateConnectionStatus()
    {
        if (!IsConnected)
            return false;

        // The limit is 15,000,000 µs, which is 15 seconds of silence.
        bool lastPacketTooOld = RTT.Now - m_lastReceived >
            15000000L;

        bool channelTimeout = false;
        for (int i = 0; i < m_channels.Length; ++i)
        {
            channelTimeout |= m_channels[i].Broken;
        }

        // m_noTimeout suppresses only the silence check. A broken channel always ends the
        // connection.
        if ((lastPacketTooOld && !m_noTimeout) || channelTimeout)
        {
            // The event fires before the connection flags are cleared, so handlers still see the
            // connection as connected.
            if (ConnectionTimeout != null)
                ConnectionTimeout(m_hasReceivedUdpPackets);

            m_isConnected = false;
            // The barrier makes the cleared connected flag visible before m_endpoint is set to
            // null.
            Thread.MemoryBarrier();
            m_endpoint = null;
            Trace.TraceWarning("Connection timed out.");
            return false;
        }
        return true;
    }

    private void AddListener(Object key, OnTypelessMessageDelegate listener, Type msgtype)
    {
        // The indexer throws KeyNotFoundException for a type that is not in MessageTypes.
        var list = m_listeners[msgtype];
        list.Add(new KeyValuePair<Object, OnTypelessMessageDelegate>(key, listener));
        // When the list is being iterated by Dispatch, raising m_dispMax makes the new listener
        // run during the same dispatch.
        if (list == m_dispIter) {
            m_dispMax++;
        }
    }

    public void RemoveListener(OnTypelessMessageDelegate listener, Type msgtype)
    {
        RemoveListener(listener.Target, msgtype);
    }

    public void RemoveListener(Object listener, Type msgtype)
    {
        int removed = 0;
        var list = m_listeners[msgtype];
        // Walking backwards keeps RemoveAt from shifting entries that have not been visited yet.
        // Every matching entry is removed, including duplicates.
        for (int i = list.Count - 1; i >= 0; i--)
        {
            var curkv = list[i];
            var curListener = curkv.Key;
            if (curListener.Equals(listener))
            {
                list.RemoveAt(i);
                ++removed;

                // The index shift keeps the running dispatch loop from skipping a listener when an
                // earlier or the current entry is removed.
                if (list == m_dispIter) {
                    m_dispMax--;
                    if (i <= m_dispIx) {
                        // For example, if dispatch is at index 2 of 4 and index 1 is removed,
                        // m_dispMax becomes 3 and m_dispIx becomes 1. The loop's increment then
                        // moves to index 2, which now holds the former third entry.
                        m_dispIx--;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Removes, for every message type, each listener whose key delegate is bound to target.
    /// </summary>
    public void RemoveListenersForTarget(Object target)
    {
        int removed = 0;
        foreach (KeyValuePair<Type, List<KeyValuePair<Object, OnTypelessMessageDelegate>>> kv in m_listeners)
        {
            // Only the inner list is modified, so enumerating the dictionary stays valid.
            var list = m_listeners[kv.Key];
            for (int i = list.Count-1; i >= 0; i--)
            {
                var curkv = list[i];
                // Keys are assumed to be delegates; a static delegate has a null Target, which
                // is compared with the static Equals.
                var delTarget = ((Delegate)curkv.Key).Target;
                if (object.Equals(delTarget, target))
                {
                    list.RemoveAt(i);
                    ++removed;

                    if (list == m_dispIter) {
                        m_dispMax--;
                        if (i <= m_dispIx) {
                            m_dispIx--;
                        }
                    }
                }
            }
        }
    }

    //Reliable commands:
    struct SendJob
    {
        /// <summary>
        /// Carries a message that Enqueue has already serialized, waiting for Update to send it on
        /// the owning thread.
        /// </summary>
        internal MessageBuffer Buffer;
        internal Channel Channel;
        internal ushort Opcode;
    }

    public void Send<T>(T message, Ocean.Proto.Channel.Semantic channel)
    {
        if (IsMultiThreaded)
            throw new System.InvalidOperationException("Can't use RTC.Send with multi-threaded networking.");

        SendInternal(message, channel);
    }

    public void SendInternal<T>(T message, Ocean.Proto.Channel.Semantic channel)
    {
        if (!IsConnected)
            return;
        // The Semantic enum value is used directly as the index into m_channels.
        Channel chan = m_channels[(int)channel];
        ushort opcode;
        // The lookup uses the static type T, so a message passed as a base type or as object finds
        // no opcode.
        if (!Opcodes.TryGetValue(typeof(T), out opcode))
        {
            Trace.TraceError("Trying to send message of type {0} but opcode not found", typeof(T).Name);
            return;
        }

        var buf = Serialize(message, chan);
        if (buf == null)
        {
            Trace.TraceError("Message of type {0} would overflow buffer.", typeof(T).Name);
            return;
        }

        chan.SendMessage(m_endpoint, m_sessionId, opcode, buf);
    }


    /// <summary>
    /// Unlike SendInternal, this does not check the connection, and it indexes Opcodes directly. An
    /// unregistered type therefore throws KeyNotFoundException.
    /// </summary>
    public void Enqueue<T>(T message, Ocean.Proto.Channel.Semantic channel)
    {
        if (!IsMultiThreaded)
            throw new System.InvalidOperationException("Can't use RTC.Enqueue with single-threaded networking.");

        var chan = m_channels[(int)channel];
        if (chan == null)
            return;
        var buf = Serialize(message, chan);
        if (buf == null)
        {
            Trace.TraceError("Message of type {0} would overflow buffer.", typeof(T).Name);
            return;
        }

        m_sendQueue.Enqueue(new SendJob() { Buffer=buf, Opcode=Opcodes[typeof(T)], Channel = chan });
    }

    private MessageBuffer Serialize<T>(T message, Channel chan)
    {
        var buf = MessageBuffer.Alloc();
        // Header space is reserved before the payload: 18 bytes for reliable channels and 10 for
        // the others.
        int seek = chan.Mode == Ocean.Proto.Channel.Reliability.RELIABLE ? 18 : 10;

        buf.Stream.Seek(seek, System.IO.SeekOrigin.Begin);
        var msgStart = buf.Stream.Position;

        if (!object.ReferenceEquals(message, null))
        {
            try
            {
                // The stream sits on a fixed 1500-byte array and cannot grow. Writing past its end
                // throws NotSupportedException, which is treated as overflow.
                m_model.Serialize(buf.Stream, message);
            }
            catch (NotSupportedException)
            {
                return null;
            }
        }

        var msgEnd = buf.Stream.Position;
        // Four trailing bytes are added after the payload. For example, a reliable message with a
        // 100-byte payload gives 18+100+4 = 122. A null message gives a header-only buffer of
        // seek+4.
        int len = (int)(seek + (msgEnd - msgStart) + 4);
        // This catches payloads that fit in the stream but leave no room for the trailing 4 bytes.
        // For example, a reliable 1480-byte payload gives 1502, so null is returned.
        if (len > 1500)
            return null;

        buf.Length = len;
        return buf;
    }

    private object Extract(byte[] buf, int offset, int len, MessageMetaData type)
    {
        if (type.encoding == MessageMetaData.Encoding.PROTOBUF)
        {
            // Protobuf payloads are deserialized from a MemoryStream over just the given span.
            return m_model.Deserialize(new System.IO.MemoryStream(buf, offset, len), null, type.type, len);
        }
        else if (type.encoding == MessageMetaData.Encoding.CUSTOM)
        {
            // Custom messages are created with their parameterless constructor and then decode
            // themselves from the span.
            var msg = (custom_proto.Message)Activator.CreateInstance(type.type);
            msg.decode(buf, offset, len);
            return msg;
        }
        throw new System.Exception();
    }

    internal void DispatchReceived(Channel chan, ushort opcode, byte[] payload, int offset, int len, uint fullSequence)
    {
        MessageMetaData type;
        // An unknown opcode drops the message with only a warning.
        if (!MessageTypes.TryGetValue(opcode, out type))
        {
            Trace.TraceWarning("Unrecognized opcode " + opcode + " from server. Old client?");
            return;
        }

        var msg = Extract(payload, offset, len, type);

        ClientUtil.LogMessage(PacketEvent.Recv, fullSequence, opcode, chan.Id, this, msg, len);

        // TimeSync messages are consumed internally, and LargePacket and MessageBundle are
        // unpacked back into this method. Self messages update the instance clock before being
        // dispatched like any other message.
        switch (opcode)
        {
            case (ushort)Ocean.Proto.TimeSync.Opcode.OPCODE:
                TimeSync.Handle((Ocean.Proto.TimeSync)msg);
                break;
            case (ushort)Ocean.Proto.LargePacket.Opcode.OPCODE:
                HandleLargePacket(msg as LargePacket, chan, fullSequence);
                break;
            case (ushort)Ocean.Proto.Self.Opcode.OPCODE:
                SetInstanceCreatedAt(msg as Ocean.Proto.Self);
                DispatchMessage(chan, opcode, fullSequence, type.type, msg);
                break;
            case (ushort)Ocean.Proto.MessageBundle.Opcode.OPCODE:
                HandleMessageBundle(msg as MessageBundle, chan, fullSequence);
                break;
            default:
                DispatchMessage(chan, opcode, fullSequence, type.type, msg);
                break;
        }
    }

    struct LargePacketState
    {
        public ushort Opcode;
        public uint Rx;
        public uint Remaining;
    }
    byte[] m_largePacketData = new byte[65536];
    LargePacketState? m_largePacketState = null;

    private void HandleLargePacket(LargePacket largePacket, Channel chan, uint fullSequence)
    {
        var hasOpcode = largePacket.nested_opcodeSpecified;
        // A header, which carries a nested opcode, is valid only when no reassembly is in
        // progress, and a segment only when one is.
        if (hasOpcode != !m_largePacketState.HasValue)
        {
            System.Diagnostics.Trace.TraceError(hasOpcode ? "Got large packet header while processing previous large packet" : "Got large packet segment without header");
            return;
        }

        var segmentLength = largePacket.nested_data.Length;
        // For a header, Remaining is first set to the total length. For example, a 1000-byte
        // header segment with remaining 500 gives 1500, which drops to 500 after the copy.
        var state = hasOpcode ? new LargePacketState() { Opcode = (ushort)largePacket.nested_opcode, Remaining = largePacket.remaining + (uint)segmentLength } : m_largePacketState.Value;
        // The sum is done in long so it cannot wrap in uint. A segment that would pass the
        // 65536-byte buffer discards the whole reassembly.
        if ((long)state.Rx + segmentLength > m_largePacketData.Length)
        {
            System.Diagnostics.Trace.TraceError("Got large packet segment exceeding the reassembly buffer");
            m_largePacketState = null;
            return;
        }
        Array.Copy(largePacket.nested_data, 0, m_largePacketData, state.Rx, segmentLength);
        state.Rx += (uint)segmentLength;
        state.Remaining -= (uint)segmentLength;
        // A mismatch is only logged, and reassembly continues.
        if (state.Remaining != largePacket.remaining)
            System.Diagnostics.Trace.TraceError("Got large packet segment with inconsistent remaining bytes");


        if (state.Remaining == 0)
        {
            // The state is cleared before dispatch so a nested large packet can start a new
            // reassembly.
            m_largePacketState = null;
            DispatchReceived(chan, state.Opcode, m_largePacketData, 0, (int)state.Rx, fullSequence);
        }
        else
        {
            m_largePacketState = state;
        }
    }

    private void HandleMessageBundle(MessageBundle messageBundle, Channel chan, uint fullSequence)
    {
        foreach (var msg in messageBundle.messages)
        {
            // Every bundled message is dispatched with the bundle's own sequence number.
            DispatchReceived(chan, (ushort)msg.opcode, msg.Data, 0, msg.Data.Length, fullSequence);
        }
    }

    struct DispatchJob
    {
        internal object Message;
        internal Frame? Frame;
        internal Type Type;
    };

    private void DispatchMessage(Channel chan, ushort opcode, uint fullSequence, System.Type type, object msg)
    {
        Frame? frame = null;
        // Only unreliable-channel messages get a frame. Reliable messages are dispatched with a
        // null frame.
        if (chan.Mode == Ocean.Proto.Channel.Reliability.UNRELIABLE)
        {
            if (opcode == (ushort)Ocean.Proto.PhysUpdate.Opcode.OPCODE)
            {
                var physUpdate = (Ocean.Proto.PhysUpdate)msg;
                if (physUpdate.timestampSpecified)
                    frame = MakeFrame(physUpdate.timestamp);
                else
                    frame = MakeFrame(fullSequence);
            }
            else
            {
                //Everything in the unreliable channel that's not a physupdate or that's old enough not to provide a timestamp should receive
                //a dispatch time corresponding to the last physupdate we've received, NOT NOW
                frame = MakeFrame(fullSequence);
            }
        }

        var job = new DispatchJob() { Message = msg, Frame = frame, Type = type};
        if (IsMultiThreaded)
            m_recvQueue.Enqueue(job);
        else
            Dispatch(job);
    }

    private void Dispatch(DispatchJob job)
    {
        // OnMessage is raised before the type-specific listeners.
        if (OnMessage != null)
            OnMessage(job.Message, job.Frame);
        // m_dispIter, m_dispIx and m_dispMax let AddListener and the RemoveListener methods adjust
        // the loop while callbacks run.
        m_dispIter = m_listeners[job.Type];
        for (m_dispIx = 0, m_dispMax = m_dispIter.Count; m_dispIx < m_dispMax; m_dispIx++) {
            m_dispIter[m_dispIx].Value(job.Message, job.Frame);
        }
        m_dispIter = null;
    }

    List<KeyValuePair<Object, OnTypelessMessageDelegate>> m_dispIter = null;
    int                                                   m_dispIx, m_dispMax;

    /// <summary>
    /// In multi-threaded mode, listener callbacks run on whichever thread calls this.
    /// </summary>
    public void RunDispatch()
    {
        DispatchJob job;
        while (m_recvQueue.TryDequeue(out job))
            Dispatch(job);
    }

    long m_instanceCreatedAt = 0;
    long m_lastReceived = 0;

    void SetInstanceCreatedAt(Ocean.Proto.Self self)
    {
        // The server's offset is added atomically, which shifts the instance clock and every later
        // FrameId.
        System.Threading.Interlocked.Add(ref m_instanceCreatedAt, self.clock_offset);

        uint frameId = FrameId(); //We're guaranteed to have received at least one unreliable message when we get a self message
        // The frame id is split into its low 21 bits as the sequence and the top 11 bits as the
        // epoch. For example, 2097157 gives sequence 5 and epoch 1.
        uint ls = frameId & 0x1FFFFF;
        uint ep = (frameId & 0xFFE00000) >> 21;

        InstanceCounter++;
        foreach (Channel ch in m_channels)
        {
            if (ch.Mode != Ocean.Proto.Channel.Reliability.UNRELIABLE)
                continue;
            // Both directions of each unreliable channel are reset to the current frame, so later
            // unreliable sequence numbers follow frame ids, which DispatchMessage uses as frames.
            ch.SendState = new State { LowSequence = ls, Epoch = ep };
            ch.RecvState = new State { LowSequence = ls, Epoch = ep };
        }
    }

    bool m_noTimeout = false;
    ConnectParams m_connectParams = null;
    class ConnectParams {
        public uint SessionID;
        public byte[] ClientSecret;
        public byte[] ServerSecret;
        public IPEndPoint IPEndPoint;
        public bool SendHello;
    }

    public void BeginConnect(uint session_id, byte[] client_secret, byte[] server_secret, IPEndPoint iPEndPoint, bool sendHello = false)
    {
        if (IsMultiThreaded)
        {
            // The parameters are applied by the next Update. A second call before then replaces
            // the first.
            Interlocked.Exchange(ref m_connectParams, new ConnectParams
            {
                SessionID = session_id,
                ClientSecret = client_secret,
                ServerSecret = server_secret,
                IPEndPoint = iPEndPoint,
                SendHello = sendHello,
            });
        }
        else
        {
            // In single-threaded mode, the connection is made immediately on the caller's thread.
            Connect(session_id, client_secret, server_secret, iPEndPoint, sendHello);
        }
    }
    public void Acknowledge()
    {
        foreach (Channel chan in m_channels)
        {
            // Only reliable channels receive an acknowledgement.
            if (chan.Mode != Ocean.Proto.Channel.Reliability.RELIABLE)
                continue;

            chan.SendAck(m_endpoint, SessionID);
        }
    }


    RingBuffer<SendJob> m_sendQueue = new RingBuffer<SendJob>(1024);
    RingBuffer<DispatchJob> m_recvQueue = new RingBuffer<DispatchJob>(1024);
    Channel[] m_channels;
    Dictionary<Type, List<KeyValuePair<Object, OnTypelessMessageDelegate>>> m_listeners;

    private void Initialize()
    {
        Trace.TraceInformation("Running networking in " + (IsMultiThreaded ? "background" : "main") + " thread");

        m_listeners = new Dictionary<Type, List<KeyValuePair<Object, OnTypelessMessageDelegate>>>();
        // A list is created for every registered message type, so the listener indexers in
        // AddListener and Dispatch find an entry.
        foreach (var kv in MessageTypes)
        {
            m_listeners[kv.Value.type] = new List<KeyValuePair<Object, OnTypelessMessageDelegate>>();
        }
        
        // BouncyCastle's ChaChaEngine takes the round count, here 8, and the nonce buffer holds 8
        // bytes.
        SendCrypto = new ChaChaEngine(8);
        RecvCrypto = new ChaChaEngine(8);
        NonceBuf = new byte[8];
        Array channels = Enum.GetValues(typeof(Ocean.Proto.Channel.Semantic));
        // The array is sized to the number of Semantic values but left filled with nulls here.
        m_channels = new Channel[channels.Length];
        RTT = new RTT();
        // With a zero offset, the instance clock equals the connection clock until the first Self
        // message.
        m_instanceCreatedAt = 0;

        TimeSync = new TimeSync(this);
        m_noTimeout = false;

        RXBps = new StatSampler(1000000L, 1000000f, 5, RTT.Now);
        TXBps = new StatSampler(1000000L, 1000000f, 5, RTT.Now);

    }

    public delegate void OnMessageDelegate<MessageType>(MessageType msg);
    public delegate void OnMessageFrameDelegate<MessageType>(MessageType msg, Frame? frame);
    public delegate void OnTypelessMessageDelegate(object msg, Frame? frame);
    private bool m_hasReceivedUdpPackets;
}
