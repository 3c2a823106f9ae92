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
        public GameObject(string name) : this(name, null) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            isTemplate = buildingTemplate;
            bool rect = components != null && components.Contains(typeof(RectTransform));
            transformValue = (Transform)Create(rect ? typeof(RectTransform) : typeof(Transform));
            this.components.Add(transformValue);
            lock (registry) registry.Add(this);
            if (components != null)
                foreach (var t in components)
                    if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
        }

        internal static List<GameObject> All() { lock (registry) return registry.Where(g => !g.destroyed && !g.isTemplate).ToList(); }
        internal static void ClearRegistry() { lock (registry) registry.Clear(); }

        public Transform transform { get { return transformValue; } }
        public GameObject gameObject { get { return this; } }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool isStatic { get; set; }
        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy { get { return activeSelfValue && !isTemplate && !destroyed && (transformValue.parent == null || transformValue.parent.gameObject.activeInHierarchy); } }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
        public SceneManagement.Scene scene { get { return SceneManagement.SceneManager.SceneOf(this); } }
        public bool CompareTag(string tag) { return this.tag == tag; }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value || destroyed) return;
            bool was = activeInHierarchy;
            activeSelfValue = value;
            if (activeInHierarchy != was) Propagate(this, !was);
        }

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

        internal void SetActiveRaw(bool value) { activeSelfValue = value; }
        internal Component AddRaw(Type type) { var c = Create(type); components.Add(c); return c; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType)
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
                foreach (var t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (t != null && GetComponent(t) == null) AddComponent(t);
            var comp = Create(componentType);
            components.Add(comp);
            if (comp is MonoBehaviour mb && activeInHierarchy) mb.Activate();
            return comp;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t && !c.destroyed) return t;
            return default(T);
        }
        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }
        public Component GetComponent(string type)
        {
            foreach (var c in components) if (c.GetType().Name == type && !c.destroyed) return c;
            return null;
        }
        public bool TryGetComponent<T>(out T component) { component = GetComponent<T>(); return component != null; }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(components.OfType<T>()); }
        public Component[] GetComponents(Type type) { return components.Where(type.IsInstanceOfType).ToArray(); }

        IEnumerable<GameObject> Subtree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (var child in transformValue.children.ToArray())
                foreach (var g in child.gameObject.Subtree(includeInactive)) yield return g;
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return Subtree(includeInactive).SelectMany(g => g.components).OfType<T>().FirstOrDefault(); }
        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
        public Component GetComponentInChildren(Type type, bool includeInactive) { return Subtree(includeInactive).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return Subtree(includeInactive).SelectMany(g => g.components.ToArray()).OfType<T>().ToArray(); }
        public void GetComponentsInChildren<T>(List<T> results) { GetComponentsInChildren(false, results); }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { results.Clear(); results.AddRange(GetComponentsInChildren<T>(includeInactive)); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return Subtree(includeInactive).SelectMany(g => g.components.ToArray()).Where(type.IsInstanceOfType).ToArray(); }

        IEnumerable<GameObject> Ancestry(bool includeInactive)
        {
            for (var t = transformValue; t != null; t = t.parent)
                if (includeInactive || t.gameObject.activeInHierarchy) yield return t.gameObject;
        }
        public T GetComponentInParent<T>() { return Ancestry(false).SelectMany(g => g.components).OfType<T>().FirstOrDefault(); }
        public Component GetComponentInParent(Type type) { return Ancestry(false).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType); }
        public T[] GetComponentsInParent<T>(bool includeInactive = false) { return Ancestry(includeInactive).SelectMany(g => g.components.ToArray()).OfType<T>().ToArray(); }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) received |= mb.SendEngineMessage(methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            for (var t = transformValue; t != null; t = t.parent) t.gameObject.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
        }
        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            foreach (var g in Subtree(false).ToList()) g.SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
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
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        public static GameObject FindGameObjectWithTag(string tag) { return All().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return All().Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            foreach (var child in transformValue.children.ToArray()) child.gameObject.DestroyNow();
            bool wasActive = activeInHierarchy;
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) mb.OnRemoved();
            destroyed = true;
            foreach (var c in components) c.destroyed = true;
            transformValue.DetachFromParent();
            lock (registry) registry.Remove(this);
        }
    }
}
