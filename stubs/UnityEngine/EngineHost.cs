// Stand-in for the engine (UnityEngine): EngineHost, our own frame loop that the Player and the tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class EngineHost
    {
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        internal static readonly List<AsyncOperation> pendingOperations = new List<AsyncOperation>();

        public static bool QuitRequested { get; internal set; }
        public static readonly List<string> BuildScenes = new List<string>();
        public static readonly Dictionary<string, Action> SceneBuilders = new Dictionary<string, Action>();

        static List<MonoBehaviour> Live()
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in GameObject.All())
                if (go.activeInHierarchy)
                    foreach (var c in go.components)
                        if (c is MonoBehaviour mb && mb.enabled && !mb.destroyed) list.Add(mb);
            return list;
        }

        static void Send(string message, bool startedOnly)
        {
            foreach (var mb in Live())
                if ((!startedOnly || mb.started) && mb.isActiveAndEnabled && !mb.destroyed) mb.SendEngineMessage(message);
        }

        public static void Frame(float deltaTime)
        {
            Time.frames++;
            Time.unscaledDeltaTimeValue = deltaTime;
            Time.unscaledTimeValue += deltaTime;
            Time.realtime += deltaTime;
            Time.deltaTimeValue = Math.Min(deltaTime, 1f / 3f) * Time.timeScale;
            Time.timeValue += Time.deltaTimeValue;

            foreach (var mb in Live())
                if (!mb.started && mb.isActiveAndEnabled && !mb.destroyed) { mb.started = true; mb.SendEngineMessage("Start"); }
            Send("Update", true);
            foreach (var op in pendingOperations.ToArray()) { op.TryComplete(); if (op.isDone) pendingOperations.Remove(op); }
            RunCoroutines(Ready);
            Send("LateUpdate", true);
            RunCoroutines(c => c.wait is WaitForEndOfFrame);
            var due = destroys.Where(d => d.Value <= Time.timeValue).ToList();
            destroys.RemoveAll(d => d.Value <= Time.timeValue);
            foreach (var d in due) if (d.Key) d.Key.DestroyNow();
        }

        public static void Quit() { Send("OnApplicationQuit", false); }
        public static void Focus(bool hasFocus) { foreach (var mb in Live()) mb.SendEngineMessage("OnApplicationFocus", hasFocus); }

        public static void Reset()
        {
            foreach (var go in GameObject.All().Where(g => g.transform.parent == null)) go.DestroyNow();
            GameObject.ClearRegistry();
            coroutines.Clear();
            destroys.Clear();
            pendingOperations.Clear();
            SceneBuilders.Clear();
            BuildScenes.Clear();
            QuitRequested = false;
            Time.Reset();
            Resources.ClearCache();
            SceneManagement.SceneManager.ResetState();
            PlayerPrefs.ResetState();
            NavMesh.Triangulation = NavMesh.Empty();
        }

        internal static void ScheduleDestroy(Object obj, float delay) { destroys.Add(new KeyValuePair<Object, float>(obj, Time.timeValue + delay)); }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var c in coroutines.ToArray())
                if (c.owner == (object)owner) Finish(c);
        }

        static void Finish(Coroutine c) { c.done = true; coroutines.Remove(c); }

        static bool Ready(Coroutine c)
        {
            switch (c.wait)
            {
                case WaitForSeconds w: return Time.timeValue >= c.resumeAt;
                case WaitForEndOfFrame _: return false;
                case CustomYieldInstruction custom: return !custom.keepWaiting;
                case AsyncOperation op: return op.isDone;
                // Any other yielded value, a Coroutine included, resumes on the next frame here,
                // whereas Unity waits for a yielded Coroutine to finish.
                default: return Time.frames > c.waitFrame;
            }
        }

        static void RunCoroutines(Func<Coroutine, bool> ready)
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { Finish(c); continue; }
                if (ready(c)) Step(c);
            }
        }

        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                var top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(c); return; }
                if (c.done) return;
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { Finish(c); return; }
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { c.stack.Push(nested); continue; }
                c.wait = y;
                c.waitFrame = Time.frames;
                if (y is WaitForSeconds w) c.resumeAt = Time.timeValue + w.seconds;
                return;
            }
        }
    }
}
