/*
 * General helper extensions used across the program: searches through the Unity transform
 * hierarchy, setting layers, destroying children, finding components, utilities for lists and
 * dictionaries, conversions for vectors and colors, string helpers and random selection. The
 * search helpers walk Transform children by index and recurse into each child. The Single variants
 * report zero matches or several matches by throwing FindSingleException instead of picking one.
 * The class holds no state of its own, and the random helpers draw from the shared
 * UnityEngine.Random generator.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using UnityEngine;

/// <summary>
/// Exception thrown by the Single helpers below when a predicate matches no element or more than
/// one element, and by SingleOrDefault when it matches more than one element.
/// </summary>
[Serializable]
public class FindSingleException : Exception
{
    public FindSingleException() { }
    public FindSingleException(string message) : base(message) { }
    public FindSingleException(string message, Exception inner) : base(message, inner) { }
    /// <summary>
    /// Serialization constructor that lets the exception be rebuilt from SerializationInfo, as the
    /// [Serializable] attribute implies.
    /// </summary>
    protected FindSingleException(
      System.Runtime.Serialization.SerializationInfo info,
      System.Runtime.Serialization.StreamingContext context)
      : base(info, context) { }
}

public static class Extensions
{
    /// <summary>
    /// Sets the layer on this object, then, when recursive is set, goes depth-first through every
    /// descendant, because enumerating a Transform yields only its direct children.
    /// </summary>
    public static void SetLayer(this Transform t, int layer, bool recursive = false)
    {
        t.gameObject.layer = layer;
        if (recursive)
        {
            foreach (Transform child in t)
            {
                SetLayer(child, layer, recursive);
            }
        }
    }

    /// <summary>
    /// Scans the whole dictionary and keeps the last matching pair. With {a:1, b:2, c:2} and a
    /// predicate of value == 2, the count reaches 2 at c and it throws without visiting the rest.
    /// </summary>
    public static KeyValuePair<K, V> Single<K, V>(this Dictionary<K, V> dict, Predicate<KeyValuePair<K, V>> pred)
    {
        int count = 0;
        KeyValuePair<K, V> result = new KeyValuePair<K, V>();
        foreach (KeyValuePair<K, V> kvp in dict)
        {
            if (pred(kvp))
            {
                count++;
                result = kvp;
            }
            // Checking inside the loop stops the scan at the second match, so a predicate that
            // matches many pairs costs no more than it needs to.
            if (count > 1)
            {
                throw new FindSingleException("more than one element found");
            }
        }
        if (count == 0)
        {
            throw new FindSingleException("no element found");
        }
        return result;

    }

    /// <summary>
    /// Uses two FindIndex calls instead of a full scan. For [3, 5, 5] with x == 5 the first call
    /// finds index 1, the second search starts at index 2 and finds a match, and so the method
    /// throws.
    /// </summary>
    public static T Single<T>(this List<T> list, Predicate<T> pred)
    {
        var match = list.FindIndex(pred);
        if (match == -1)
        {
            throw new FindSingleException("no element found");
        }
        var match2 = list.FindIndex(match + 1, pred);
        if (match2 != -1)
        {
            throw new FindSingleException("more than one element found");
        }
        return list[match];
    }

    /// <summary>
    /// Same as Single above, except that no match returns default(T), which is null or zero.
    /// Several matches still throw, so a null result always means no match.
    /// </summary>
    public static T SingleOrDefault<T>(this List<T> list, Predicate<T> pred)
    {
        var match = list.FindIndex(pred);
        if (match == -1)
        {
            return default(T);
        }
        var match2 = list.FindIndex(match + 1, pred);
        if (match2 != -1)
        {
            throw new FindSingleException("more than one element found");
        }
        return list[match];
    }

    /// <summary>
    /// Transform.Find checks this transform's direct children first. Only after that fails does the
    /// method descend into each child in index order. A shallow match under the first child
    /// therefore wins over deeper matches, but a deep match under child 0 wins over a shallow one
    /// under child 1.
    /// </summary>
    public static Transform FindRecursive(this Transform parent, string name)
    {
        Transform result = parent.Find(name);
        if (result != null)
        {
            return result;
        }
        for (int i = 0; i < parent.childCount; ++i)
        {
            result = parent.GetChild(i).FindRecursive(name);
            if (result != null)
            {
                return result;
            }
        }
        return null;
    }

    /// <summary>
    /// Compiles the pattern once and reuses the Regex for the whole recursion. IsMatch is not
    /// anchored, so the pattern "Arm" also matches "LeftArm". The parent's own name is never
    /// tested.
    /// </summary>
    public static Transform FindRecursiveRegEx(this Transform parent, string pattern)
    {
        return parent.FindRecursiveRegEx(new Regex(pattern));
    }
    private static Transform FindRecursiveRegEx(this Transform parent, Regex regex)
    {
        // Tests all direct children before recursing, so the first match found at a given depth
        // beats anything deeper below earlier siblings.
        for(int i = 0; i < parent.childCount; ++i)
        {
            Transform child = parent.GetChild(i);
            if (regex.IsMatch(child.name))
                return child;
        }
        for (int i = 0; i < parent.childCount; ++i)
        {
            Transform child = parent.GetChild(i);
            Transform result = child.FindRecursiveRegEx(regex);
            if (result != null)
                return result;
        }
        return null;
    }

    /// <summary>
    /// Gathers every descendant whose name matches, into one shared list that the private overload
    /// fills. Returns an empty list when nothing matches.
    /// </summary>
    public static List<Transform> FindAllRecursiveRegEx(this Transform parent, string pattern)
    {
        var results = new List<Transform>();
        parent.FindAllRecursiveRegEx(results, new Regex(pattern));
        return results;
    }
    /// <summary>
    /// Order of results is this level's matches in child order, then each child's subtree in turn.
    /// It is not a strict breadth-first order across the whole tree.
    /// </summary>
    private static void FindAllRecursiveRegEx(this Transform parent, List<Transform> results, Regex regex)
    {
        for(int i = 0; i < parent.childCount; ++i)
        {
            Transform child = parent.GetChild(i);
            if (regex.IsMatch(child.name))
                results.Add(child);
        }
        for (int i = 0; i < parent.childCount; ++i)
        {
            Transform child = parent.GetChild(i);
            child.FindAllRecursiveRegEx(results, regex);
        }
    }

    /// <summary>
    /// Includes the object's own components first, then walks the transform tree by hand. Each
    /// child is reached through its Transform, whether or not it is active.
    /// </summary>
    public static List<T> GetComponentsInAllChildren<T>(this GameObject go) where T : Component
    {
        List<T> components = go.GetComponents<T>().ToList();
        for (int childIndex = 0; childIndex < go.transform.childCount; ++childIndex)
        {
            components.AddRange(go.transform.GetChild(childIndex).gameObject.GetComponentsInAllChildren<T>());
        }
        return components;
    }

    /// <summary>
    /// Returns the first component found, checking this object before its children and then each
    /// child's subtree depth-first. Returns null when none exists.
    /// </summary>
    public static T GetComponentInAllChildren<T>(this GameObject go) where T : Component
    {
        // The null checks here use Unity's overloaded == on Component, which also treats destroyed
        // objects as null.
        T component = go.GetComponent<T>();
        if (component != null)
        {
            return component;
        }

        Transform parent = go.transform;
        for (int childIndex = 0; childIndex < parent.childCount; ++childIndex)
        {
            component = parent.GetChild(childIndex).gameObject.GetComponentInAllChildren<T>();
            if (component != null)
            {
                return component;
            }
        }

        return null;
    }

    /// <summary>
    /// Adds a component only when GetComponent finds none, so repeated calls return the same
    /// instance.
    /// </summary>
    public static T GetOrAddComponent<T>(this GameObject go) where T : Component
    {
        T component = go.GetComponent<T>();
        if (component == null)
        {
            component = go.AddComponent<T>();
        }
        return component;
    }

    /// <summary>
    /// Iterates from the last index down so each remaining child keeps a valid index however the
    /// child list changes. Object.Destroy is deferred until the end of the frame, so the children
    /// are still present right after this returns.
    /// </summary>
    public static void DestroyChildren(this Transform transform)
    {
        for (int childIndex = transform.childCount - 1; childIndex >= 0; --childIndex)
        {
            UnityEngine.Object.Destroy(transform.GetChild(childIndex).gameObject);
        }
    }

    /// <summary>
    /// Same reverse loop as DestroyChildren. Here each child is removed at once, and counting down
    /// keeps the lower indices unchanged while the list shrinks.
    /// </summary>
    public static void DestroyImmediateChildren(this Transform transform)
    {
        for (int childIndex = transform.childCount - 1; childIndex >= 0; --childIndex)
        {
            UnityEngine.Object.DestroyImmediate(transform.GetChild(childIndex).gameObject);
        }
    }

    /// <summary>
    /// Copies the values into a new array and sorts that array, so the dictionary itself is never
    /// reordered or changed.
    /// </summary>
    public static V[] SortedValues<K,V>(this Dictionary<K,V> dict, Comparison<V> comp)
    {
        V[] arr = new V[dict.Count];
        dict.Values.CopyTo(arr,0);
        Array.Sort(arr,comp);
        return arr;
    }

    /// <summary>
    /// Keeps the first maxLength items. With 5 items and maxLength 3 it removes 2 items starting at
    /// index 3. maxLength must not be negative, or RemoveRange throws.
    /// </summary>
    public static void Truncate<T>(this List<T> xs, int maxLength)
    {
        if (xs.Count > maxLength)
            xs.RemoveRange(maxLength, xs.Count - maxLength);
    }

    /// <summary>
    /// Keeps the last maxLength items. With 5 items and maxLength 3 it removes indices 0 and 1.
    /// </summary>
    public static void TruncateFront<T>(this List<T> xs, int maxLength)
    {
        if (xs.Count > maxLength)
            xs.RemoveRange(0, xs.Count - maxLength);
    }

    /// <summary>
    /// Last element. An empty list makes the index -1 and the indexer throws.
    /// </summary>
    public static T Back<T>(this List<T> xs)
    {
        return xs[xs.Count-1];
    }

    public static bool Empty<T>(this List<T> xs)
    {
        return xs.Count == 0;
    }

    public static bool IsNaN(this Vector3 v) {
        return float.IsNaN(v.x) || float.IsNaN(v.y) || float.IsNaN(v.z);
    }

    /// <summary>
    /// Squared distance on the ground plane; y is ignored. From (0,5,0) to (3,-2,4) it gives 9 + 16
    /// = 25.
    /// </summary>
    public static float XZDistanceSquared(this Vector3 lhs, Vector3 rhs) {
        float xdiff = rhs.x - lhs.x;
        float zdiff = rhs.z - lhs.z;
        return xdiff*xdiff + zdiff*zdiff;
    }

    public static Vector3 NegateX(this Vector3 v)
    {
        return new Vector3(-v.x, v.y, v.z);
    }

    public static Vector3 NegateY(this Vector3 v)
    {
        return new Vector3(v.x, -v.y, v.z);
    }

    public static Vector3 NegateZ(this Vector3 v)
    {
        return new Vector3(v.x, v.y, -v.z);
    }

    /// <summary>
    /// Reads the low 24 bits as 0xRRGGBB, ignores the top byte and sets alpha to 1. For 0xFF8000 it
    /// gives r = 1, g = 128/255 ≈ 0.502 and b = 0. Color is a struct, so only the returned copy
    /// holds the result, and the receiver's values are overwritten anyway.
    /// </summary>
    public static Color FromU32(this Color c, uint v)
    {
        c.r = (float)((v >> 16) & 0xff) / 255.0f;
        c.g = (float)((v >> 8) & 0xff) / 255.0f;
        c.b = (float)(v & 0xff) / 255.0f;
        c.a = 1.0f;
        return c;
    }

    /// <summary>
    /// Returns the string unchanged when the suffix is absent. Otherwise it drops exactly
    /// suffix.Length characters from the end.
    /// </summary>
    public static string RemoveSuffix(this string str, string suffix)
    {
        if (!str.EndsWith(suffix))
        {
            return str;
        }

        return str.Substring(0, str.Length - suffix.Length);
    }

    /// <summary>
    /// Counts Unicode code points rather than UTF-16 chars. A high surrogate skips its partner, so
    /// a letter followed by one emoji built from a surrogate pair has Length 3 but returns 2.
    /// </summary>
    public static int CodePointLength(this string s)
    {
        int cpLength = 0;
        for (int i = 0; i < s.Length; i++)
        {
            ++cpLength;
            if (char.IsHighSurrogate(s, i))
                ++i;
        }
        return cpLength;
    }

    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so any index from 0 to Length-1
    /// can be picked. An empty array throws on the index.
    /// </summary>
    public static T RandomElement<T>(this T[] arr)
    {
        var i = UnityEngine.Random.Range(0, arr.Length);
        return arr[i];
    }

    /// <summary>
    /// Fisher–Yates shuffle in place. j is drawn from the range i to count-1, which includes i
    /// itself, so an element may stay where it is. This keeps every ordering equally likely.
    /// </summary>
    public static void Shuffle<T>(this T[] arr)
    {
        var count = arr.Length;
        for (var i = 0; i < count; i++)
        {
            var j = UnityEngine.Random.Range(i, count);
            var tmp = arr[i];
            arr[i] = arr[j];
            arr[j] = tmp;
        }
    }

    /// <summary>
    /// Same in-place Fisher–Yates shuffle as the array overload, applied to a List through its
    /// indexer.
    /// </summary>
    public static void Shuffle<T>(this List<T> arr)
    {
        var count = arr.Count;
        for (var i = 0; i < count; i++)
        {
            var j = UnityEngine.Random.Range(i, count);
            var tmp = arr[i];
            arr[i] = arr[j];
            arr[j] = tmp;
        }
    }

    /// <summary>
    /// Grows or shrinks the list to exactly sz items, padding with c. The same c value is repeated,
    /// so for a reference type every new slot points to one shared object.
    /// </summary>
    public static void Resize<T>(this List<T> list, int sz, T c = default(T))
    {
        int cur = list.Count;
        if (sz < cur)
            list.RemoveRange(sz, cur - sz);
        else if (sz > cur)
            list.AddRange(Enumerable.Repeat(c, sz - cur));
    }
}
