// Stand-in for the engine (UnityEngine): yield instructions, Coroutine and AsyncOperation.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int waitFrame;
        internal float resumeAt;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal Action onActivate;
        bool activated;
        public bool allowSceneActivation { get; set; } = true;
        public bool isDone { get { return activated; } }
        /// <summary>
        /// Progress reads 0.9 from the start until activation, unlike Unity, where it climbs from 0
        /// while loading.
        /// </summary>
        public float progress { get { return activated ? 1f : 0.9f; } }

        internal void TryComplete()
        {
            if (activated || !allowSceneActivation) return;
            activated = true;
            onActivate?.Invoke();
        }
    }
}
