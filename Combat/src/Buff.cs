/*
 * Buff tracks one timed effect on a boat. The constructor looks up the effect and perk rows by
 * effect id, spawns the effect's visual on the boat's mesh root and, for the local player's boat
 * and non-Timer types, adds a HUD icon. Step is called with the current synced time; it recomputes
 * the time left and moves an ACTIVE buff to ENDED once that goes negative, which removes the
 * visual and icon. ExtendEndTime restarts the window from now, and Destroy removes visuals without
 * changing the state.
 */
using Ocean.Data;
using UnityEngine;

public class Buff {
    public enum State {
        INACTIVE,
        ACTIVE,
        ENDED
    }

    public int ID { get; set; }
    public int ProjectileId { get; set; }
    public int PlayerID { get; private set; }
    public string BuffName { get; private set; }
    public string BuffIconName { get; private set; }
    public PerksBuffType.BuffType Type { get; set; }
    public float Duration { get; private set; }
    public SyncedTime GetStartTime() { return m_startTime; }
    public SyncedTime GetEndTime() { return m_endTime; }


    private SyncedTime m_startTime;
    private SyncedTime m_endTime;
    private State m_state;
    private int m_effectId = -1;
    private GameObject Effect { get; set; }
    private Boat m_effectTarget;
    private BuffIcon m_buffIcon;

    public Buff(uint id, SyncedTime endTime, uint effectId, Boat effectTarget) {
        ID = (int)id;
        m_startTime = SyncedTime.Now;
        m_endTime = endTime;
        m_effectId = (int)effectId;
        m_effectTarget = effectTarget;
        // Starts as the full length; Step later overwrites it with the time left, so it does not
        // keep the total.
        Duration = m_endTime - m_startTime;
        PlayerID = (int)effectTarget.Player.ID;
        BuffName = StaticData.Effects.Data[(int)effectId].BuffPerk;
        var perkBuff = EffectPerksRow.Get(BuffName);
        Type = perkBuff.BuffType;
        BuffIconName = perkBuff.BuffIcon;
        // The state field starts as INACTIVE, so this transition always creates the visual.
        SetState(State.ACTIVE);

        var instanceController = SingletonBehaviour<InstanceController>.Instance;
        if (instanceController.CurrentPlayerBoat == effectTarget) {
            if (Type != PerksBuffType.BuffType.Timer) {
                m_buffIcon = BuffIcon.Create(perkBuff);
                m_buffIcon.StartFrame = m_startTime.Frame.Id;
                m_buffIcon.EndFrame = m_endTime.Frame.Id;
                SingletonBehaviour<CombatHUD>.Instance.AddBuffIcon(m_buffIcon, perkBuff.IsBuff);
            }
        }
    }

    public void ExtendEndTime(SyncedTime endTime) {
        // The start is moved to now, so the icon's cooldown fill restarts from full rather than
        // continuing.
        m_startTime = SyncedTime.Now;
        m_endTime = endTime;
        Duration = m_endTime - m_startTime;

        if (m_buffIcon != null) {
            m_buffIcon.StartFrame = m_startTime.Frame.Id;
            m_buffIcon.EndFrame = m_endTime.Frame.Id;
        }
    }

    public void SetState(State newState) {
        switch (newState) {
        case State.INACTIVE: {
            break;
        }
        case State.ACTIVE: {
            // Guards against a second visual when an already active buff is set ACTIVE again; an
            // ENDED buff set ACTIVE gets a new one.
            if (m_state != newState) {
                Effect = CreateVisual(m_effectId, m_effectTarget);
            }
            break;
        }
        case State.ENDED: {
            RemoveVisual();
                break;
        }
        }
        m_state = newState;
    }

    public bool Step(SyncedTime time) {
        // E.g. an end time of 10.0 stepped at 10.2 gives -0.2, which ends the buff and returns
        // false.
        Duration = m_endTime - time;
        if (m_state == State.ACTIVE) {
            if (Duration < 0.0f) {
                SetState(State.ENDED);
                return false;
            } else {
                return true;
            }
        }
        // INACTIVE and ENDED buffs report false and stay wherever their owner keeps them.
        return false;
        }

    private GameObject CreateVisual(int effectId, Boat effectTarget) {
        if(effectId < 0 || effectTarget == null)
            return null;

        string effectName = StaticData.Effects.Data[effectId].Visual;

        GameObject visual = null;
        if (effectName != null) {
            GameObject prefab = ResourcesCache.Load<GameObject>(effectName);
            if(prefab == null) {
                Debug.LogWarning("Effect visualization effects/"+effectName +" not found in assets!");
                return null;
            }
            // Spawned at the mesh root, aligned with the boat's up, then parented so it follows
            // the boat.
            visual = Object.Instantiate(prefab, effectTarget.MeshRoot.transform.position, Quaternion.FromToRotation(Vector3.up, effectTarget.transform.up));
            visual.AddComponent<EffectBehaviour>();
            visual.transform.SetParent(effectTarget.MeshRoot.transform);
        }
        return visual;
    }

    private void RemoveVisual() {
        if (Effect != null) {
            // The reference is cleared, so a later call does not stop the same visual twice.
            Effect.GetComponent<EffectBehaviour>().Stop();
            Effect = null;
        }
        if(m_buffIcon != null)
            SingletonBehaviour<CombatHUD>.Instance.RemoveBuffIcon(m_buffIcon);
    }

    public void Destroy() {
        RemoveVisual();
    }
}
