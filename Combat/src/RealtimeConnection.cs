/*
 * Wraps one RTC and drives it in one of two modes. In the first, a background thread calls Update
 * about once a millisecond while the frame loop only calls RunDispatch; in the second, the frame
 * loop calls Update itself. Each frame, UpdateTime runs first to refresh the current frame and the
 * frozen local clock reading. Timeouts that the RTC reports, possibly off the main thread, are
 * handed to Update through an interlocked flag. The static Send and listener helpers reach the RTC
 * through the singleton instance.
 */
using System;
using System.Net;
using System.Threading;
using UnityEngine;

/// <summary>
/// The realtime link, on the Bootstrap object: owns one RTC, pumps it each frame (or runs it on a
/// thread of its own when IsMultiThreaded was set at its creation) and keeps the current frame.
/// </summary>
public class RealtimeConnection : SingletonPersistentBehaviour<RealtimeConnection>
{
    public static bool IsMultiThreaded { get; set; }

    RTC m_rtc;
    Frame m_frame;
    /// <summary>
    /// Local clock reading taken once per frame by UpdateTime; internal because
    /// SyncedTime.FrameFixedNow converts it.
    /// </summary>
    internal long m_frameFixedNow;
    Thread m_thread;
    /// <summary>
    /// Volatile so that the RTC thread sees OnDestroy clearing it and leaves its loop.
    /// </summary>
    volatile bool m_running;
    /// <summary>
    /// 0 means no timeout is pending, 1 means a timeout with no UDP packets received, and 2 means a
    /// timeout after UDP packets arrived.
    /// </summary>
    int m_timeout;

    /// <summary>Raised on the main thread when the connection times out.</summary>
    public event RTC.ConnectionTimeoutDelegate ConnectionTimeout;

    public RTC RTC { get { return m_rtc; } }
    public Frame Frame { get { return m_frame; } }
    public uint SessionID { get { return m_rtc.SessionID; } }
    public bool IsConnected { get { return m_rtc.IsConnected; } }

    public Frame MakeFrame(uint frame)
    {
        return m_rtc.MakeFrame(frame);
    }

    public void Connect(uint sessionId, byte[] clientSecret, byte[] serverSecret, IPEndPoint endpoint, bool sendHello)
    {
        m_rtc.BeginConnect(sessionId, clientSecret, serverSecret, endpoint, sendHello);
    }

    /// <summary>
    /// Does nothing when there is no instance. A multi-threaded RTC gets the message through
    /// Enqueue rather than Send.
    /// </summary>
    public static void Send<T>(T message = default(T), Ocean.Proto.Channel.Semantic channel = Ocean.Proto.Channel.Semantic.Default)
    {
        var rtc = Instance == null ? null : Instance.m_rtc;
        if (rtc == null)
            return;
        if (rtc.IsMultiThreaded)
            rtc.Enqueue(message, channel);
        else
            rtc.Send(message, channel);
    }

    /// <summary>
    /// Unlike Send and RemoveListenersForTarget, this requires the instance to exist.
    /// </summary>
    public static void AddListener<T>(RTC.OnMessageDelegate<T> listener)
    {
        Instance.m_rtc.AddListener(listener);
    }

    public static void AddListener<T>(RTC.OnMessageFrameDelegate<T> listener)
    {
        Instance.m_rtc.AddListener(listener);
    }

    public static void RemoveListenersForTarget(object target)
    {
        if (Instance != null)
            Instance.m_rtc.RemoveListenersForTarget(target);
    }

    void Awake()
    {
        if (!AwakeBase())
            return;
        m_rtc = new RTC(IsMultiThreaded);
        // This may run on the RTC thread, so it only records the kind of timeout; a later timeout
        // overwrites an unread one.
        m_rtc.ConnectionTimeout += hasReceivedUdpPackets => Interlocked.Exchange(ref m_timeout, hasReceivedUdpPackets ? 2 : 1);
        if (m_rtc.IsMultiThreaded)
        {
            m_running = true;
            m_thread = new Thread(Run) { IsBackground = true, Name = "RTC" };
            m_thread.Start();
        }
    }

    void Run()
    {
        // A failing Update is logged and the loop carries on; Sleep(1) keeps the loop from
        // spinning.
        while (m_running)
        {
            try
            {
                m_rtc.Update();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            Thread.Sleep(1);
        }
    }

    void Update()
    {
        if (m_rtc == null)
            return;
        // Runs before Update or RunDispatch, so the frame is already current for the work they do.
        m_rtc.UpdateTime(ref m_frame, ref m_frameFixedNow);
        if (m_rtc.IsMultiThreaded)
            m_rtc.RunDispatch();
        else
            m_rtc.Update();

        // Reading and clearing in one step raises the event once per recorded timeout, and that
        // always happens on the main thread.
        int timeout = Interlocked.Exchange(ref m_timeout, 0);
        if (timeout != 0 && ConnectionTimeout != null)
            ConnectionTimeout(timeout == 2);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        // The flag is cleared and the thread joined before the socket is closed, so Update is no
        // longer running when the socket goes.
        m_running = false;
        if (m_thread != null)
            m_thread.Join();
        if (m_rtc != null && m_rtc.Socket != null)
            m_rtc.Socket.Close();
    }
}
