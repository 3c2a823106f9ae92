using System.Threading;

/// <summary>
/// Keeps the offset from this end's clock to the peer's. The client end asks every second
/// (a TimeSync with client_time) and places each answer (server_time added) halfway through its
/// round trip. The shared-socket (server) end is the authority: its clock is the remote clock,
/// so it only answers.
/// </summary>
public class TimeSync
{
    const long INTERVAL = 1000000L;
    readonly RTC m_rtc;
    long m_offset, m_nextRequest, m_bestRoundtrip;
    bool m_synced;

    public TimeSync(RTC rtc)
    {
        m_rtc = rtc;
        Authority = rtc.Socket != null;
    }

    internal bool Authority { get; private set; }

    public long LocalToRemote(long local)
    {
        return local + Interlocked.Read(ref m_offset);
    }

    public void Handle(Ocean.Proto.TimeSync msg)
    {
        long now = m_rtc.RTT.Now;
        if (!msg.server_timeSpecified)
        {
            m_rtc.SendInternal(new Ocean.Proto.TimeSync() { client_time = msg.client_time, server_time = LocalToRemote(now) }, Ocean.Proto.Channel.Semantic.Position);
            return;
        }
        long roundtrip = now - msg.client_time;
        if (roundtrip < 0)
            return;
        m_rtc.RTT.Push(roundtrip);
        long offset = msg.server_time + roundtrip / 2 - now;
        // The quickest answers are the most exact: one at least as quick as the best so far
        // (which ages) is taken as it is, others move the offset a quarter of the way.
        bool best = !m_synced || roundtrip <= m_bestRoundtrip;
        Interlocked.Exchange(ref m_offset, best ? offset : m_offset + (offset - m_offset) / 4);
        m_bestRoundtrip = (best ? roundtrip : m_bestRoundtrip) * 9 / 8;
        m_synced = true;
    }

    public void Update()
    {
        long now = m_rtc.RTT.Now;
        if (Authority || now < m_nextRequest)
            return;
        m_nextRequest = now + INTERVAL;
        m_rtc.SendInternal(new Ocean.Proto.TimeSync() { client_time = now }, Ocean.Proto.Channel.Semantic.Position);
    }

    internal void Reset()
    {
        m_synced = false;
        m_nextRequest = 0;
    }
}
