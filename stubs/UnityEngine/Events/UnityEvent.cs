// Stand-in for the engine (UnityEngine): UnityAction delegates and UnityEvents, which call their persistent calls
// (set in a prefab description) and then their runtime listeners on Invoke.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    // A call wired in a prefab: target's public method by name, with a fixed argument (arg, or objectArg) or,
    // when neither is given and the method takes one parameter, the event's own argument.
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string method;
        public string arg;
        public Object objectArg;

        internal void Call(object[] dynamicArgs)
        {
            if (target == null || string.IsNullOrEmpty(method)) return;
            foreach (var m in target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                if (m.Name != method) continue;
                var ps = m.GetParameters();
                object[] args;
                if (ps.Length == 0) args = null;
                else if (ps.Length != 1) continue;
                else if (objectArg != null) args = new object[] { objectArg };
                else if (arg != null) args = new[] { Convert(arg, ps[0].ParameterType) };
                else if (dynamicArgs.Length == 1) args = dynamicArgs;
                else continue;
                m.Invoke(target, args);
                return;
            }
            Debug.LogError("UnityEvent: no method " + method + " on " + target.GetType().Name);
        }

        static object Convert(string s, Type t)
        {
            if (t == typeof(string)) return s;
            if (t.IsEnum) return Enum.Parse(t, s);
            return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
        }
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        public List<PersistentCall> calls = new List<PersistentCall>();
        readonly List<Delegate> listeners = new List<Delegate>();

        public void RemoveAllListeners() { listeners.Clear(); }

        protected void Add(Delegate d) { if (d != null) listeners.Add(d); }
        /// <summary>
        /// Only the first equal delegate is removed here, whereas Unity removes every runtime
        /// listener with the same target and method.
        /// </summary>
        protected void Remove(Delegate d) { listeners.Remove(d); }

        protected Delegate[] Prepare(params object[] args)
        {
            if (calls != null) foreach (var c in calls.ToArray()) c.Call(args);
            return listeners.ToArray();
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Add(call); }
        public void RemoveListener(UnityAction call) { Remove(call); }
        public void Invoke() { foreach (UnityAction a in Prepare()) a(); }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Add(call); }
        public void RemoveListener(UnityAction<T0> call) { Remove(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in Prepare(arg0)) a(arg0); }
    }
}
