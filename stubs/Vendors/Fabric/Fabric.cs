// Stand-in for the audio middleware (Fabric): events and parameters are accepted and kept, nothing is played.
using System.Collections.Generic;
using UnityEngine;

namespace Fabric
{
    public enum EventAction
    {
        PlaySound,
        StopSound
    }

    public class EventManager : MonoBehaviour
    {
        public static EventManager Instance { get; private set; }

        public readonly List<(string Name, EventAction Action, GameObject Source)> Posted = new List<(string, EventAction, GameObject)>();
        public readonly Dictionary<(string Name, string Parameter, GameObject Source), float> Parameters = new Dictionary<(string, string, GameObject), float>();

        void Awake()
        {
            Instance = this;
        }

        void OnDestroy()
        {
            if (ReferenceEquals(Instance, this))
            {
                Instance = null;
            }
        }

        public bool PostEvent(string eventName, GameObject source)
        {
            return PostEvent(eventName, EventAction.PlaySound, source);
        }

        public bool PostEvent(string eventName, EventAction action = EventAction.PlaySound, GameObject source = null)
        {
            Posted.Add((eventName, action, source));
            return true;
        }

        public void SetParameter(string eventName, string parameterName, float value, GameObject source)
        {
            Parameters[(eventName, parameterName, source)] = value;
        }
    }

    /// <summary>
    /// A mixer group such as "Audio_Music" or "Audio_SFX"; made on first use, holds its volume and mute.
    /// </summary>
    public class GroupComponent
    {
        public float Volume { get; set; } = 1f;
        public bool Mute { get; set; }
    }

    public class FabricManager : MonoBehaviour
    {
        public static FabricManager Instance { get; private set; }

        readonly Dictionary<string, GroupComponent> m_components = new Dictionary<string, GroupComponent>();

        void Awake()
        {
            Instance = this;
        }

        void OnDestroy()
        {
            if (ReferenceEquals(Instance, this))
            {
                Instance = null;
            }
        }

        public GroupComponent GetComponentByName(string name)
        {
            GroupComponent component;
            if (!m_components.TryGetValue(name, out component))
            {
                m_components[name] = component = new GroupComponent();
            }
            return component;
        }
    }

    /// <summary>
    /// Names the sound event that the object posts.
    /// </summary>
    public class EventTrigger : MonoBehaviour
    {
        public string _eventName;
    }
}
