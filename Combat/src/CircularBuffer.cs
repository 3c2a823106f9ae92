/*
 * Fixed-capacity ring buffer that keeps the most recent Capacity items in insertion order. Once it
 * is full, each Add overwrites the oldest slot and moves the start forward. Logical index 0 is the
 * oldest item, and negative indexes count back from the newest. LowerBound does a binary search
 * over this logical order.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class CircularBuffer<T> : IEnumerable, IEnumerable<T>
{
    T[]     m_buf;
    /// <summary>
    /// Logical item i lives at slot (m_start + i) mod length. m_start only moves while the buffer
    /// is full, so it stays 0 until the first overwrite.
    /// </summary>
    int     m_start;
    int     m_count;

    public CircularBuffer(int capacity)
    {
        if(capacity <= 0) throw new System.ArgumentOutOfRangeException();
        m_buf = new T[capacity];
    }

    // cast to an object here since IEnumerator<out T>
    // is already taken.
    IEnumerator IEnumerable.GetEnumerator()
    {
        // Walks from m_start to the end of the array, then wraps to the front: with capacity 4,
        // start 3 and count 3, it yields slots 3, 0, 1.
        int over = m_start + m_count;
        int stop = System.Math.Min(over, m_buf.Length);
        for(int i = m_start; i < m_start + m_count && i < m_buf.Length; i++) yield return m_buf[i];
        if(over > stop)
        {
            stop = over - m_buf.Length;
            for(int i = 0; i < stop; i++) yield return m_buf[i];
        }
    }

    public void Add(T value)
    {
        if(m_count == m_buf.Length)
        {
            // Full case: with capacity 3 holding a,b,c from slot 0, Add(d) writes slot 0 and moves
            // the start to 1, giving the order b,c,d.
            m_buf[m_start] = value;
            m_start = (m_start + 1) % m_buf.Length;
        }
        else
        {
            // Not full here, so m_start is 0 and this slot is inside the array.
            m_buf[m_start + m_count] = value;
            m_count++;
        }
    }

    public void AddRange(IEnumerable<T> range)
    {
        foreach (var item in range)
        {
            Add(item);
        }
    }

    public int Count { get { return m_count; } }
    public int Capacity { get { return m_buf.Length; } }
    public T this [int i] {
        get {
            // -1 maps to the newest item, -m_count to the oldest.
            if(i < 0) i += m_count;
            if(i < 0 || i >= m_count) throw new System.ArgumentOutOfRangeException();
            if(m_start + i >= m_buf.Length)
                return m_buf[m_start + i - m_buf.Length];
            else
                return m_buf[m_start + i];
        }
    }

    public IEnumerator<T> GetEnumerator() {
        int over = m_start + m_count;
        int stop = System.Math.Min(over, m_buf.Length);
        for(int i = m_start; i < m_start + m_count && i < m_buf.Length; i++) yield return m_buf[i];
        if(over > stop)
        {
            stop = over - m_buf.Length;
            for(int i = 0; i < stop; i++) yield return m_buf[i];
        }
    }

    // no constraint on IComparable<T>, since we may want to use it with an IComparer stumbled into hand.
    private int LowerBound(Func<T, bool> greaterthan, int b, int e)
    {
        // Returns the first index whose item fails greaterthan, assuming that every passing item
        // comes before every failing one. With items 1,3,5 and elem 3 the predicate is "3 > x",
        // and the result is index 1.
        if(b == e) return b;
        var length = e - b;
        if(length == 1) return greaterthan(this[b]) ? e : b;
        var mid = b+length/2;
        if(!greaterthan(this[mid]))
        {
            return LowerBound(greaterthan, b, mid);
        }
        else
        {
            return LowerBound(greaterthan, mid, e);
        }
    }

    public int LowerBound(Func<T, bool> greaterthan)
    {
        return LowerBound(greaterthan, 0, m_count);
    }

    public int LowerBound(T elem, IComparer<T> comp)
    {
        return LowerBound(x => comp.Compare(elem, x) > 0, 0, m_count);
    }

    public int LowerBound<U>(U elem) where U : IComparable<T>
    {
        return LowerBound(x => elem.CompareTo(x) > 0, 0, m_count);
    }

    /// <summary>
    /// Only resets the counters; the array keeps its old references until they are overwritten.
    /// </summary>
    public void Clear()
    {
        m_start = 0;
        m_count = 0;
    }
}
