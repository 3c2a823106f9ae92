/*
 * Caches Resources.Load results by path alone, so a null result is cached too until Clear, and
 * asking for another type at the same path may cast to null.
 */
using System.Collections.Generic;
using UnityEngine;

class ResourcesCache
{
    static Dictionary<string, Object> sm_cache = new Dictionary<string, Object>();

    public static T Load<T>(string path) where T : Object
    {
        if (path == null) return null;

        Object cached;
        if (!sm_cache.TryGetValue(path, out cached))
        {
            cached = Resources.Load<T>(path);
            sm_cache[path] = cached;
        }
        return cached as T;
    }

    public static void Clear()
    {
        sm_cache.Clear();
    }
}
