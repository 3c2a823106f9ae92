/*
 * Keeps one static list of debug menu entries, shared by every menu instance, which any object can
 * add to under an owning context object. Entries store only callbacks. Buttons are built from a
 * prefab when a menu object is enabled. Enabling also drops entries whose owner was destroyed,
 * sorts the rest by name and reparents all buttons under the menu. Remove and RemoveAll destroy
 * any built buttons along with their entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DebugMenu : MonoBehaviour
{
    public delegate void DebugAction(bool enable);

    /// <summary>
    /// Action takes the requested state and returns the state to show. Button stays null until a
    /// menu's OnEnable builds it.
    /// </summary>
    private struct Entry
    {
        public UnityEngine.Object Context;
        public string Name;
        public Func<bool, bool> Action;
        public bool DefaultState;
        public GameObject Button;
    }

    public GameObject m_buttonPrefab;

    private static List<Entry> m_objects = new List<Entry>();

    private void OnEnable()
    {
        for (int i = m_objects.Count - 1; i >= 0; --i)
        {
            // Unity's equality treats a destroyed owner as null, so entries whose owner is gone
            // are pruned together with their buttons.
            if (m_objects[i].Context == null)
            {
                if (m_objects[i].Button != null)
                {
                    Destroy(m_objects[i].Button);
                }

                m_objects.RemoveAt(i);
            }
        }

        // Sorts in descending name order. The reverse loop below then appends buttons in ascending
        // order, so C, B, A sorted gives children A, B, C.
        m_objects.Sort((l,r) => r.Name.CompareTo(l.Name));

        foreach (Entry entry in m_objects)
        {
            if (entry.Button != null)
            {
                // Every existing button is detached first so the SetParent below re-appends all of
                // them in the new order.
                entry.Button.transform.SetParent(null);
            }
        }

        for (int i = m_objects.Count - 1; i >= 0; --i)
        {
            GameObject button = m_objects[i].Button;

            if (button == null)
            {
                button = Instantiate(m_buttonPrefab);

                var debugButton = button.GetComponent<DebugButton>();

                debugButton.Name = m_objects[i].Name;
                debugButton.Action = m_objects[i].Action;
                debugButton.ActiveState = m_objects[i].DefaultState;

                button.name = m_objects[i].Name;

                // Entry is a struct, so the copy is changed and written back; changing
                // m_objects[i].Button directly would not update the list.
                Entry entry = m_objects[i];
                entry.Button = button;
                m_objects[i] = entry;
            }

            // Passing false keeps the button's local position, rotation and scale from the prefab.
            button.transform.SetParent(transform, false);
        }
    }

    public static void AddToggle(UnityEngine.Object context, string name, bool defaultState, DebugAction action)
    {
        m_objects.Add(new Entry()
        {
            Context = context,
            Name = name,
            Action = (bool enabled) =>
            {
                action(enabled);

                // A toggle reports back exactly the state it was asked for.
                return enabled;
            },
            DefaultState = defaultState,
            Button = null
        });
    }

    public static void AddAction(UnityEngine.Object context, string name, Action action)
    {
        m_objects.Add(new Entry()
        {
            Context = context,
            Name = name,
            Action = (bool _) =>
            {
                action();

                // An action ignores the requested state and always returns true.
                return true;
            },
            DefaultState = true,
            Button = null
        });
    }

    public static void Remove(UnityEngine.Object context, string name = null)
    {
        // Walks backwards so RemoveAt doesn't shift unvisited entries. A null name removes every
        // entry of that context.
        for (int i = m_objects.Count - 1; i >= 0; --i)
        {
            if (m_objects[i].Context == context && (name == null || name.Equals(m_objects[i].Name)))
            {
                if (m_objects[i].Button != null)
                {
                    Destroy(m_objects[i].Button);
                }

                m_objects.RemoveAt(i);
            }
        }
    }

    public static void RemoveAll()
    {
        for (int i = m_objects.Count - 1; i >= 0; --i)
        {
            if (m_objects[i].Button != null)
            {
                Destroy(m_objects[i].Button);
            }

            m_objects.RemoveAt(i);
        }
    }
}
