/*
 * Values are stored as whole microseconds. Local Stopwatch readings become server time by passing
 * through the RTC's TimeSync to the connection clock and then to the instance clock. Both Now and
 * FrameFixedNow fall back to the default value, time 0, when no RealtimeConnection exists.
 * Subtracting two times gives float seconds, and adding float seconds rounds to the nearest
 * microsecond.
 */
using System;

/// <summary>
/// A moment on the server's clock in microseconds from the instance's frame 0; frame n starts at
/// n * 33333. Now and FrameFixedNow read the RealtimeConnection's RTC (FrameFixedNow is taken
/// once per frame).
/// </summary>
public struct SyncedTime
{
    /// <summary>
    /// Microseconds per frame, close to 1/30 s; for example, frame 3 starts at 99999.
    /// </summary>
    const long FRAME = 33333L;
    readonly long m_us;

    SyncedTime(long microseconds)
    {
        m_us = microseconds;
    }

    /// <summary>
    /// Converts a time on the connection's clock to the instance clock through the given RTC.
    /// </summary>
    public static SyncedTime FromRemoteClock(long connectionTime, RTC rtc)
    {
        return new SyncedTime(rtc.ConnectionClockToInstanceClock(connectionTime));
    }

    static SyncedTime FromLocalClock(long local)
    {
        var conn = RealtimeConnection.Instance;
        if (conn == null)
            return default(SyncedTime);
        return FromRemoteClock(conn.RTC.TimeSync.LocalToRemote(local), conn.RTC);
    }

    public static SyncedTime Now
    {
        get { var conn = RealtimeConnection.Instance; return conn == null ? default(SyncedTime) : FromLocalClock(conn.RTC.RTT.Now); }
    }

    public static SyncedTime FrameFixedNow
    {
        get { var conn = RealtimeConnection.Instance; return conn == null ? default(SyncedTime) : FromLocalClock(conn.m_frameFixedNow); }
    }

    /// <summary>The frame this moment falls in.</summary>
    public Frame Frame
    {
        get
        {
            // Integer division truncates: 100000 µs gives frame 3, whose Time is 99999 µs.
            uint id = (uint)(m_us / FRAME);
            return new Frame() { Id = id, Time = new SyncedTime(id * FRAME) };
        }
    }

    /// <summary>Seconds as the frame-based water time counts them: 1/30 s a frame, wrapping every 2592000 frames.</summary>
    public float SecondsWrapped { get { return (float)((m_us / (double)FRAME) % 2592000.0 * 0.033333335f); } }

    /// <summary>
    /// Adds whole frame lengths to this exact moment without snapping to a frame start.
    /// </summary>
    public SyncedTime PlusFrames(int frames)
    {
        return new SyncedTime(m_us + frames * FRAME);
    }

    public static float operator -(SyncedTime lhs, SyncedTime rhs)
    {
        // For example, 1500000 µs minus 500000 µs gives 1.0 seconds.
        return (float)((lhs.m_us - rhs.m_us) / 1000000.0);
    }

    public static SyncedTime operator +(SyncedTime lhs, float seconds)
    {
        // Rounds to the nearest microsecond, so 0.0000004 s adds nothing.
        return new SyncedTime(lhs.m_us + (long)Math.Round(seconds * 1000000.0));
    }

    public static SyncedTime operator -(SyncedTime lhs, float seconds)
    {
        return lhs + -seconds;
    }

    public static bool operator <(SyncedTime lhs, SyncedTime rhs) { return lhs.m_us < rhs.m_us; }
    public static bool operator >(SyncedTime lhs, SyncedTime rhs) { return lhs.m_us > rhs.m_us; }
    public static bool operator <=(SyncedTime lhs, SyncedTime rhs) { return lhs.m_us <= rhs.m_us; }
    public static bool operator >=(SyncedTime lhs, SyncedTime rhs) { return lhs.m_us >= rhs.m_us; }
    public static bool operator ==(SyncedTime lhs, SyncedTime rhs) { return lhs.m_us == rhs.m_us; }
    public static bool operator !=(SyncedTime lhs, SyncedTime rhs) { return lhs.m_us != rhs.m_us; }

    public override bool Equals(object obj) { return obj is SyncedTime && ((SyncedTime)obj).m_us == m_us; }
    public override int GetHashCode() { return m_us.GetHashCode(); }
    /// <summary>
    /// Shown as seconds to three decimals, so 1234567 µs prints as 1.235.
    /// </summary>
    public override string ToString() { return (m_us / 1000000.0).ToString("F3"); }
}
