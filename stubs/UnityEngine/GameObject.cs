// Stand-in for the engine (UnityEngine): GameObject (active state, tag, layer, components, Find).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        static readonly List<GameObject> registry = new List<GameObject>();
        [ThreadStatic] internal static bool buildingTemplate;
        internal readonly List<Component> components = new List<Component>();
        internal bool persistent, isTemplate;
        bool activeSelfValue = true;
        Transform transformValue;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool rect)
        {
            this.name = name;
            isTemplate = buildingTemplate;
            transformValue = (Transform)Create(rect ? typeof(RectTransform) : typeof(Transform));
            components.Add(transformValue);
            lock (registry) registry.Add(this);
        }

        internal static List<GameObject> All() { lock (registry) return registry.Where(g => !g.destroyed && !g.isTemplate).ToList(); }
        internal static void ClearRegistry() { lock (registry) registry.Clear(); }

        public Transform transform { get { return transformValue; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is accepted as a tag in this stub, unlike Unity, which throws when a tag that
        /// is not defined in the project is set.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy { get { return activeSelfValue && !isTemplate && !destroyed && (transformValue.parent == null || transformValue.parent.gameObject.activeInHierarchy); } }
        public bool CompareTag(string tag) { return this.tag == tag; }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value || destroyed) return;
            bool was = activeInHierarchy;
            activeSelfValue = value;
            if (activeInHierarchy != was) Propagate(this, !was);
        }

        internal void SetActiveRaw(bool value) { activeSelfValue = value; }

        internal static void Propagate(GameObject go, bool nowActive)
        {
            foreach (var c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed || go.activeInHierarchy != nowActive) continue;
                if (nowActive) mb.Activate(); else mb.Deactivate(true);
            }
            foreach (var child in go.transformValue.children.ToArray())
                if (child.gameObject.activeSelfValue && !child.destroyed) Propagate(child.gameObject, nowActive);
        }

        Component Create(Type type)
        {
            var previous = Component.pendingOwner;
            Component.pendingOwner = this;
            try { return (Component)Activator.CreateInstance(type, true); }
            finally { Component.pendingOwner = previous; }
        }

        internal Component AddRaw(Type type) { var c = Create(type); components.Add(c); return c; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        internal Component AddComponent(Type componentType)
        {
            if (componentType == typeof(RectTransform) && !(transformValue is RectTransform))
            {
                var rt = (RectTransform)Create(typeof(RectTransform));
                rt.CopyFrom(transformValue);
                transformValue.destroyed = true;
                components[0] = transformValue = rt;
                return rt;
            }
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            var comp = AddRaw(componentType);
            if (comp is MonoBehaviour mb && activeInHierarchy) mb.Activate();
            return comp;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t && !c.destroyed) return t;
            return default(T);
        }
        internal Component GetComponent(Type type)
        {
            foreach (var c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        IEnumerable<GameObject> Subtree()
        {
            if (!activeInHierarchy) yield break;
            yield return this;
            foreach (var child in transformValue.children.ToArray())
                foreach (var g in child.gameObject.Subtree()) yield return g;
        }

        public T GetComponentInChildren<T>() { return Subtree().SelectMany(g => g.components).OfType<T>().FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return Subtree().SelectMany(g => g.components.ToArray()).OfType<T>().ToArray(); }
        public T GetComponentInParent<T>()
        {
            for (var t = transformValue; t != null; t = t.parent)
            {
                var found = t.gameObject.GetComponent<T>();
                if (found != null && t.gameObject.activeInHierarchy) return found;
            }
            return default(T);
        }

        public static GameObject Find(string name)
        {
            if (name.Contains('/'))
            {
                var parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (var root in All().Where(g => g.transform.parent == null && g.name == parts[0] && g.activeInHierarchy))
                {
                    var t = root.transform.Find(parts[1]);
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return All().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws for it.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return All().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            foreach (var child in transformValue.children.ToArray()) child.gameObject.DestroyNow();
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) mb.OnRemoved();
            destroyed = true;
            foreach (var c in components) c.destroyed = true;
            transformValue.DetachFromParent();
            lock (registry) registry.Remove(this);
        }
    }
}
