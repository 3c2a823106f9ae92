using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// Adds and removes a callback for one event type of an EventTrigger, creating the entry when missing.
/// </summary>
public static class EventTriggerExtensions
{
    public static void AddListener(this EventTrigger trigger, EventTriggerType type, UnityAction<BaseEventData> call)
    {
        EventTrigger.Entry entry = trigger.triggers.Find(e => e.eventID == type);
        if (entry == null)
        {
            entry = new EventTrigger.Entry { eventID = type };
            trigger.triggers.Add(entry);
        }
        entry.callback.AddListener(call);
    }

    public static void RemoveListener(this EventTrigger trigger, EventTriggerType type, UnityAction<BaseEventData> call)
    {
        foreach (EventTrigger.Entry entry in trigger.triggers)
        {
            if (entry.eventID == type)
                entry.callback.RemoveListener(call);
        }
    }
}
