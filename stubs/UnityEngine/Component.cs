// Stand-in for the engine (UnityEngine): Component and Behaviour, the base of everything attached to a GameObject.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        [ThreadStatic] internal static GameObject pendingOwner;
        internal GameObject owner;

        public Component() { owner = pendingOwner; }

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner?.transform; } }
        public override string name { get { return owner?.name; } set { if (owner != null) owner.name = value; } }
        public bool CompareTag(string tag) { return owner.CompareTag(tag); }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
        public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            // Destroying a Transform here destroys its whole GameObject. Unity instead refuses to
            // destroy a Transform component, logs an error and leaves the object in place.
            if (this is Transform && owner != null && !owner.destroyed) { owner.DestroyNow(); return; }
            if (this is MonoBehaviour mb) mb.OnRemoved();
            destroyed = true;
            owner?.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        bool enabledSelf = true;

        public bool enabled
        {
            get { return enabledSelf; }
            set
            {
                if (enabledSelf == value) return;
                enabledSelf = value;
                if (this is MonoBehaviour mb && owner != null && owner.activeInHierarchy)
                {
                    if (value) mb.Activate(); else mb.Deactivate(false);
                }
            }
        }

        internal void SetEnabledRaw(bool value) { enabledSelf = value; }

        public bool isActiveAndEnabled { get { return enabledSelf && owner != null && owner.activeInHierarchy; } }
    }
}
