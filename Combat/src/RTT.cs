using System.Diagnostics;
using System.Threading;

/// <summary>
/// The microsecond clock (one Stopwatch shared by every connection of the process) and the
/// smoothed round-trip time.
/// </summary>
public class RTT
{
    static readonly Stopwatch s_clock = Stopwatch.StartNew();
    long m_roundtrip;

    public long Now { get { return s_clock.Elapsed.Ticks / 10; } }

    /// <summary>Microseconds; 0 until the first sample.</summary>
    public long Roundtrip { get { return Interlocked.Read(ref m_roundtrip); } }

    public void Push(long sample)
    {
        long rt = Roundtrip;
        Interlocked.Exchange(ref m_roundtrip, rt == 0 ? sample : rt + (sample - rt) / 8);
    }
}
