// Stand-in for DisruptorUnity3d: a bounded lock-free queue for one producer thread and one consumer thread.
using System.Threading;

namespace DisruptorUnity3d
{
    public class RingBuffer<T>
    {
        readonly T[] m_entries;
        long m_head;
        long m_tail;

        public RingBuffer(int capacity)
        {
            // Keeps exactly the capacity asked for, whereas DisruptorUnity3d rounds it up to a
            // power of two and so can hold more items before Enqueue waits.
            m_entries = new T[capacity];
        }

        /// <summary>
        /// Waits while the queue is full.
        /// </summary>
        public void Enqueue(T item)
        {
            long tail = Volatile.Read(ref m_tail);
            var wait = new SpinWait();
            while (tail - Volatile.Read(ref m_head) >= m_entries.Length)
            {
                wait.SpinOnce();
            }
            m_entries[tail % m_entries.Length] = item;
            Volatile.Write(ref m_tail, tail + 1);
        }

        public bool TryDequeue(out T item)
        {
            long head = Volatile.Read(ref m_head);
            if (head == Volatile.Read(ref m_tail))
            {
                item = default(T);
                return false;
            }
            long ix = head % m_entries.Length;
            item = m_entries[ix];
            m_entries[ix] = default(T);
            Volatile.Write(ref m_head, head + 1);
            return true;
        }
    }
}
