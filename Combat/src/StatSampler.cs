/// <summary>
/// Sums what is pushed in windows of `window` clock units, keeping the last `samples` windows;
/// Mean is the average of the finished windows times scale / window (bytes per second for a
/// microsecond clock and scale 1000000).
/// </summary>
public class StatSampler
{
    readonly long m_window;
    readonly float m_scale;
    readonly long[] m_samples;
    long m_start;
    int m_ix, m_count;

    public StatSampler(long window, float scale, int samples, long now)
    {
        m_window = window;
        m_scale = scale;
        m_samples = new long[samples + 1];
        m_start = now;
    }

    public float Mean
    {
        get
        {
            long sum = 0;
            for (int i = 0; i < m_samples.Length; i++)
                if (i != m_ix) sum += m_samples[i];
            return m_count == 0 ? 0f : sum * m_scale / m_window / m_count;
        }
    }

    public void Push(long amount, long now)
    {
        if (now - m_start > m_window * m_samples.Length)
        {
            System.Array.Clear(m_samples, 0, m_samples.Length);
            m_start = now - m_window;
        }
        while (now - m_start >= m_window)
        {
            m_start += m_window;
            m_ix = (m_ix + 1) % m_samples.Length;
            m_samples[m_ix] = 0;
            if (m_count < m_samples.Length - 1) m_count++;
        }
        m_samples[m_ix] += amount;
    }
}
