/*
 * Listener sets for events with no argument or one argument, with the same logic in both classes.
 * Listeners live in a HashSet, so adding the same delegate twice keeps one copy and the call order
 * is not defined. While Invoke runs, AddListener and RemoveListener queue their changes instead of
 * editing the set being enumerated; after the loop those changes are applied in the order queued,
 * then cleared. The + and - operators mutate the event and return the same instance, so e += a
 * registers a.
 */
using System;
using System.Collections.Generic;

public class OceanEvent
{
    /// <summary>
    /// A queued edit; addition is false for removals, which RemoveListener gets by leaving it at
    /// its default.
    /// </summary>
    struct Change
    {
        public System.Action action;
        public bool addition;
    }

    bool m_invoking = false;
    HashSet<System.Action> m_listeners = new HashSet<System.Action>();
    List<Change> m_changes = new List<Change>();

    public void AddListener(System.Action action)
    {
        if (!m_invoking)
        {
            // Optimization: just add listener directly
            m_listeners.Add(action);
        }
        else
        {
            // If currently invoking, register the change for later.
            m_changes.Add(new Change{action = action, addition = true});
        }
    }

    public void RemoveListener(System.Action action)
    {
        if (!m_invoking)
        {
            // Optimization: just remove listener directly
            m_listeners.Remove(action);
        }
        else
        {
            // If currently invoking, register the change for later.
            m_changes.Add(new Change{action = action});
        }
    }

    public void Invoke()
    {
        m_invoking = true;
        // Editing m_listeners during this loop would invalidate the enumerator, hence the
        // m_invoking flag and the queue.
        foreach (var a in m_listeners)
        {
            a();
        }
        m_invoking = false;

        // Applied in order: an add then a remove of the same action during one Invoke leaves it
        // removed, and a change queued during Invoke takes effect only from the next Invoke.
        for (int i = 0; i < m_changes.Count; ++i)
        {
            var ch = m_changes[i];
            if (ch.addition)
            {
                m_listeners.Add(ch.action);
            }
            else
            {
                m_listeners.Remove(ch.action);
            }
        }

        m_changes.Clear();
    }

    /// <summary>
    /// Returning lhs lets e += a work, since the same object is reassigned to itself.
    /// </summary>
    public static OceanEvent operator+(OceanEvent lhs, System.Action action)
    {
        lhs.AddListener(action);
        return lhs;
    }

    public static OceanEvent operator-(OceanEvent lhs, System.Action action)
    {
        lhs.RemoveListener(action);
        return lhs;
    }
}

public class OceanEvent<T>
{
    struct Change
    {
        public System.Action<T> action;
        public bool addition;
    }

    bool m_invoking = false;
    HashSet<System.Action<T>> m_listeners = new HashSet<System.Action<T>>();
    List<Change> m_changes = new List<Change>();

    public void AddListener(System.Action<T> action)
    {
        if (!m_invoking)
        {
            // Optimization: just add listener directly
            m_listeners.Add(action);
        }
        else
        {
            // If currently invoking, register the change for later.
            m_changes.Add(new Change{action = action, addition = true});
        }
    }

    public void RemoveListener(System.Action<T> action)
    {
        if (!m_invoking)
        {
            // Optimization: just remove listener directly
            m_listeners.Remove(action);
        }
        else
        {
            // If currently invoking, register the change for later.
            m_changes.Add(new Change{action = action});
        }
    }

    /// <summary>
    /// Same deferral as the parameterless Invoke; every listener receives the same arg.
    /// </summary>
    public void Invoke(T arg)
    {
        m_invoking = true;
        foreach (var a in m_listeners)
        {
            a(arg);
        }
        m_invoking = false;

        for (int i = 0; i < m_changes.Count; ++i)
        {
            var ch = m_changes[i];
            if (ch.addition)
            {
                m_listeners.Add(ch.action);
            }
            else
            {
                m_listeners.Remove(ch.action);
            }
        }

        m_changes.Clear();
    }

    public static OceanEvent<T> operator+(OceanEvent<T> lhs, System.Action<T> action)
    {
        lhs.AddListener(action);
        return lhs;
    }

    public static OceanEvent<T> operator-(OceanEvent<T> lhs, System.Action<T> action)
    {
        lhs.RemoveListener(action);
        return lhs;
    }
}
