// Stand-in for the engine (UnityEngine): what Instantiate does, a copy of a hierarchy with its components' serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly engine = typeof(Object).Assembly;
        static readonly object Skip = new object();

        internal static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            // Only a GameObject or a Component can be copied here, because any other Object fails
            // this cast with an InvalidCastException. Unity's Instantiate, unlike this stub, also
            // copies a lone asset such as a ScriptableObject or a Material.
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            var sourceGo = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var root = CreateCopies(sourceGo, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
            root.name = sourceGo.name + "(Clone)";
            var t = root.transform;
            if (parent != null) t.SetParent(parent, worldPositionStays && !position.HasValue);
            if (position.HasValue) { t.position = position.Value; t.rotation = rotation.Value; }
            root.SetActiveRaw(sourceGo.activeSelf);
            if (root.activeInHierarchy) GameObject.Propagate(root, true);
            return map[original];
        }

        static GameObject CreateCopies(GameObject source, Dictionary<Object, Object> map)
        {
            var go = source.transform is RectTransform ? new GameObject(source.name, true) : new GameObject(source.name);
            go.SetActiveRaw(false);
            go.tag = source.tag;
            go.layer = source.layer;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (var c in source.components)
                if (!(c is Transform) && !c.destroyed) map[c] = go.AddRaw(c.GetType());
            foreach (var child in source.transform.children)
            {
                var copy = CreateCopies(child.gameObject, map);
                copy.transform.SetParent(go.transform, false);
                copy.SetActiveRaw(child.gameObject.activeSelf);
            }
            return go;
        }

        static bool IsSerialized(FieldInfo f, bool engineType)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
            return engineType || f.IsPublic || f.IsDefined(typeof(SerializeField), false);
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth = 0)
        {
            for (var t = from.GetType(); t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour)) continue;
                bool engineType = t.Assembly == engine;
                foreach (var f in t.GetFields(Fields))
                {
                    if (t == typeof(Transform) && f.FieldType != typeof(Vector3) && f.FieldType != typeof(Quaternion)) continue;
                    if (!IsSerialized(f, engineType)) continue;
                    var value = CopyValue(f.GetValue(from), map, engineType, depth);
                    if (value != Skip) f.SetValue(to, value);
                }
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map, bool engineType, int depth)
        {
            if (value == null || value is string || value.GetType().IsValueType) return value;
            if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : value;
            if (depth > 8) return engineType ? value : Skip;
            if (value is Array array)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, true, depth + 1), i);
                return copy;
            }
            var vt = value.GetType();
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(vt);
                foreach (var item in (IList)value) list.Add(CopyValue(item, map, true, depth + 1));
                return list;
            }
            if (vt.IsDefined(typeof(SerializableAttribute), false) && vt.Namespace?.StartsWith("System") != true && vt.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                var copy = Activator.CreateInstance(vt, true);
                CopyFields(value, copy, map, depth + 1);
                return copy;
            }
            return engineType ? value : Skip;
        }
    }
}
