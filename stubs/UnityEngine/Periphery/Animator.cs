// Stand-in for the engine (UnityEngine): Animator (holds its parameters; its one state plays for a second, in time
// from when the animator was made), AnimatorStateInfo, RuntimeAnimatorController and StateMachineBehaviour.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }
    }

    public class RuntimeAnimatorController : Object
    {
    }

    public sealed class Animator : Behaviour
    {
        const float StateLength = 1f;
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly float startTime = Time.time;

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out var v) && (bool)v; }
        /// <summary>
        /// The trigger stays set in this stub, whereas Unity resets a trigger once a transition
        /// consumes it.
        /// </summary>
        public void SetTrigger(string name) { parameters[name] = true; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            // layerIndex is ignored in this stub.
            return new AnimatorStateInfo { normalizedTime = (Time.time - startTime) / StateLength, length = StateLength };
        }
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }
}
