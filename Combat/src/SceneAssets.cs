/*
 * Scene-wide singleton that maps string paths to Unity objects, read statically through Get and
 * GetOrDefault. Unity cannot serialize a Dictionary, so the map is copied into two parallel lists
 * before serialization and rebuilt from them afterwards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SceneAssets : SingletonBehaviour<SceneAssets>, ISerializationCallbackReceiver
{
    [SerializeField]
    [HideInInspector]
    List<string> m_keys = new List<string>();

    [HideInInspector]
    [SerializeField]
    List<UnityEngine.Object> m_values = new List<UnityEngine.Object>();

    public string[] m_folders = new string[0];

    public Dictionary<string, UnityEngine.Object> Assets { get; private set; }

    public static T Get<T>(string path) where T : UnityEngine.Object
    {
        UnityEngine.Object ret = null;

        if (path != null && Instance != null)
            Instance.Assets.TryGetValue(path, out ret);
        
        // Returns null for a null path, no live instance, a missing key or an object of another
        // type.
        return ret as T;
    }

	/// Takes into account asset missing ( will return items/item_undefined )
    public static T GetOrDefault<T>(string path) where T : UnityEngine.Object
    {
        UnityEngine.Object ret = null;
       
        if (path != null && Instance != null)
            Instance.Assets.TryGetValue(path, out ret);
        // Only a missing or null entry triggers the fallback; an entry of the wrong type still
        // yields null.
        if (ret == null && Instance != null)
        {
            // This fallback lookup runs only when an instance exists.
            Instance.Assets.TryGetValue("items/item_undefined", out ret);
        }

        return ret as T;
    }
    
    public void OnBeforeSerialize()
    {
        if (Assets != null)
        {
            m_keys = new List<string>();
            m_values = new List<UnityEngine.Object>();

            var enumerator = Assets.GetEnumerator();
            while (enumerator.MoveNext())
            {
                m_keys.Add(enumerator.Current.Key);
                m_values.Add(enumerator.Current.Value);
            }
        }
    }

    public void OnAfterDeserialize()
    {
        // Pairs keys and values by index and drops the surplus of the longer list; Add throws on a
        // repeated key.
        int count = Math.Min(m_keys.Count, m_values.Count);
        Assets = new Dictionary<string, UnityEngine.Object>(count);
		for (int i = 0; i < count; i++)
            Assets.Add(m_keys[i], m_values[i]);

        m_keys = null;
        m_values = null;
    }
}
