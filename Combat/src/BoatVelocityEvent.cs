/*
 * Plays a Fabric audio event on this object and feeds it the parent boat's canonical speed each
 * frame. The sound starts in Start except on IslandPvP maps and is stopped on destroy.
 */
using UnityEngine;

public class BoatVelocityEvent : MonoBehaviour {
    [SerializeField]
    private bool m_postPlayEventOnStart = true;

    public string m_event;
    public string m_parameter;

    private Boat m_boat;
    
    void Start() {
        m_boat = GetComponentInParent<Boat>();

        // Disabling stops Update from reading a missing boat, but the play event below can still
        // be posted.
        if(m_boat == null)
            enabled = false;

        if (m_postPlayEventOnStart && InstanceController.MapData.Type != Ocean.Data.MapType.Type.IslandPvP && Fabric.EventManager.Instance != null)
            Fabric.EventManager.Instance.PostEvent(m_event, Fabric.EventAction.PlaySound, this.gameObject);
    }

    void OnDestroy() {
        // The stop is posted whenever the flag is set, regardless of map type.
        if (m_postPlayEventOnStart && Fabric.EventManager.Instance != null)
            Fabric.EventManager.Instance.PostEvent(m_event, Fabric.EventAction.StopSound, this.gameObject);
    }

    void Update() {
        Fabric.EventManager.Instance.SetParameter(m_event, m_parameter, m_boat.Canonical.Velocity.magnitude, this.gameObject);
    }
} // BoatVelocityEvent
