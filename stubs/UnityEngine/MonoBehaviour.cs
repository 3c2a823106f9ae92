// Stand-in for the engine (UnityEngine): MonoBehaviour, its messages (found by name, private too) and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> messageCache = new Dictionary<(Type, string), MethodInfo>();
        internal bool awoken, started, onEnableSent;

        internal static MethodInfo FindMethod(Type type, string name, bool withArg = false)
        {
            lock (messageCache)
            {
                if (messageCache.TryGetValue((type, name + withArg), out var found)) return found;
                for (var t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                {
                    var candidates = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition);
                    found = candidates.OrderBy(m => m.GetParameters().Length == (withArg ? 1 : 0) ? 0 : 1).FirstOrDefault();
                }
                messageCache[(type, name + withArg)] = found;
                return found;
            }
        }

        internal bool SendEngineMessage(string name, object arg = null)
        {
            var m = FindMethod(GetType(), name, arg != null);
            if (m == null) return false;
            try
            {
                var ps = m.GetParameters();
                var result = m.Invoke(this, ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) });
                // Any message that returns IEnumerator runs as a coroutine here, Awake included,
                // though Unity does not run Awake as a coroutine.
                if (result is IEnumerator routine && !destroyed) StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            return true;
        }

        internal void Activate()
        {
            if (!awoken) { awoken = true; SendEngineMessage("Awake"); }
            if (enabled && !onEnableSent && !destroyed && owner.activeInHierarchy) { onEnableSent = true; SendEngineMessage("OnEnable"); }
        }

        internal void Deactivate(bool objectInactive)
        {
            if (objectInactive) EngineHost.StopCoroutines(this);
            if (onEnableSent) { onEnableSent = false; SendEngineMessage("OnDisable"); }
        }

        internal void OnRemoved()
        {
            EngineHost.StopCoroutines(this);
            if (onEnableSent) { onEnableSent = false; SendEngineMessage("OnDisable"); }
            if (awoken) SendEngineMessage("OnDestroy");
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            // Unity refuses to start a coroutine on an inactive GameObject and logs an error,
            // while this method makes no such check before handing the routine on.
            return EngineHost.StartCoroutine(this, routine);
        }

        public void StopAllCoroutines() { EngineHost.StopCoroutines(this); }
    }
}
