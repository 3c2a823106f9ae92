/*
 * Recycles game objects. Freed objects are deactivated, unparented and hidden in the hierarchy,
 * and Alloc hands back the most recently freed one before instantiating anything new.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameObjectPool
{
    private List<GameObject> m_free = new List<GameObject>();
    private List<GameObject> m_used = new List<GameObject>();

    public GameObject Alloc(GameObject template)
    {
        // The template is used only when nothing is free. A reused object may have come from any
        // template and is not reactivated here.
        if (m_free.Count > 0)
        {
            var obj = m_free[m_free.Count - 1];

            m_free.RemoveAt(m_free.Count - 1);
            m_used.Add(obj);

            obj.hideFlags = HideFlags.None;

            return obj;
        }
        else
        {
            var obj = GameObject.Instantiate(template);

            m_used.Add(obj);

            return obj;
        }
    }

    public void Free(GameObject go)
    {
        go.SetActive(false);
        go.transform.SetParent(null, false);
        go.hideFlags = HideFlags.HideInHierarchy;

        m_used.Remove(go);
        m_free.Add(go);
    }

    public void FreeAll()
    {
        // Runs backwards because Free removes each object from m_used.
        for (int i = m_used.Count-1; i >= 0; --i)
        {
            Free(m_used[i]);
        }
    }
}
