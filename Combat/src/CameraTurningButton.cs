/*
 * Turns the sail camera by pointer drags on the object tagged "Backplane". Start hooks
 * pointer-down, pointer-up and drag handlers on its EventTrigger, and OnDestroy unhooks them. A
 * press locks the camera's world orientation, and a quick second left press resets the camera and
 * clears the target. A drag turns pointer movement since the last event into yaw and pitch, scaled
 * down by zoom. Release unlocks the camera and refocuses on the targeted boat. Presses can also
 * cancel manual fire.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using System;
using Ocean.Proto;
using Vector2 = UnityEngine.Vector2;

public class CameraTurningButton : MonoBehaviour {
    public bool m_useTimedReset = true;
    public float m_timedResetTime = 1.25f;

    private SailCameraController m_camera;
    private Targeting m_targeting;
    private EventTrigger m_eventTrigger;
    private bool m_dragOngoing;
    private float m_lastDownTime;

    private Vector2 m_lastPointerPos;
    /// <summary>
    /// Degrees of turn for a drag across the full screen height.
    /// </summary>
    private float m_dragTurnAngle = 300.0f;
    /// <summary>
    /// Set when a drag starts; only events from that pointer turn the camera.
    /// </summary>
    private int m_dragOngoingPointerId = -1;

    public static event Action OnTurn;

    void Start() {
        var backplane = GameObject.FindGameObjectWithTag("Backplane");
        if (backplane != null) {
            m_eventTrigger = backplane.GetComponent<EventTrigger>();
            if (m_eventTrigger != null) {
                m_eventTrigger.AddListener(EventTriggerType.PointerDown, OnPointerDown);
                m_eventTrigger.AddListener(EventTriggerType.PointerUp, OnPointerUp);
                m_eventTrigger.AddListener(EventTriggerType.Drag, OnDrag);
            }
        }
    }

    void OnDestroy() {
        if (m_eventTrigger != null) {
            m_eventTrigger.RemoveListener(EventTriggerType.PointerDown, OnPointerDown);
            m_eventTrigger.RemoveListener(EventTriggerType.PointerUp, OnPointerUp);
            m_eventTrigger.RemoveListener(EventTriggerType.Drag, OnDrag);
        }
    }

    public void OnPointerDown(BaseEventData ev) {  
        if (!isActiveAndEnabled || AimingSelector.Instance == null)
            return;

        var pev = (PointerEventData)ev;
        Aiming currentAiming = AimingSelector.Instance.SelectedAiming;
        m_targeting = currentAiming.GetTargeting();

        // With offset aiming, any press cancels manual fire.
        if (currentAiming.GetAimingType() == Aiming.AimingType.AIMING_OFFSET)
        {
            CancelFire();
        }

        // A press during a drag, e.g. a second finger, only cancels fire for other aiming types
        // and is otherwise ignored.
        if (m_dragOngoing) {

            if (currentAiming.GetAimingType() != Aiming.AimingType.AIMING_OFFSET)
            {
                CancelFire();
            }

            return;
        }

        if (m_camera == null) {
            // Found lazily on the first press; drag and release check for null because they may
            // arrive before it is set.
            m_camera = FindObjectOfType<SailCameraController>();
        }

        m_camera.LockWorldOrientation = true;
        m_lastPointerPos = pev.position;

        if (!currentAiming.ManualAimingActive) {
            // A second left press within 0.5 s counts as a double tap; zeroing the time stops a
            // third press counting again.
            if (Time.time - m_lastDownTime <= 0.5f && pev.button == PointerEventData.InputButton.Left) {
                m_lastDownTime = 0.0f;

                m_camera.ResetDirection();
                m_targeting.CurrentTarget = null;
            } else {
                m_lastDownTime = Time.time;
            }
        }
    }

    public void OnPointerUp(BaseEventData ev) {
        if (!isActiveAndEnabled)
            return;

        var pev = (PointerEventData)ev;

        if (m_camera != null) {
            m_camera.LockWorldOrientation = false;

            // if a boat is targeted, refocus on it
            if (m_targeting.CurrentTarget != null) {
                m_camera.LookAtTargetBoat(m_targeting.CurrentTarget);
            }
        }
        
        // Cleared on any release, so the next drag event starts a new drag and records its
        // pointer.
        m_dragOngoing = false;
    }

    public void OnDrag(BaseEventData ev) {
        if (!isActiveAndEnabled)
            return;

        var pev = (PointerEventData)ev;
        Aiming currentAiming = AimingSelector.Instance.SelectedAiming;

        if (!m_dragOngoing) {
            m_dragOngoing = true;
            m_lastPointerPos = pev.position;
            m_dragOngoingPointerId = pev.pointerId;
        }

        if (pev.pointerId == m_dragOngoingPointerId && m_camera != null) {
            float zoomLevelDivider = currentAiming.ZoomLevel;
            // rotate horizontally according to drag
            float scrDiff = pev.position.x - m_lastPointerPos.x;
            // Width cancels out, leaving diff / height * 300; e.g. 108 px on a 1080 px tall screen
            // is 30°, or 15° at zoom 2.
            float angle = scrDiff / Screen.width * m_dragTurnAngle * Screen.width / Screen.height;
                angle /= zoomLevelDivider;
            m_camera.RotateYaw(angle);

            // rotate vertically according to drag
            scrDiff = pev.position.y - m_lastPointerPos.y;
            // Negated, so dragging upward gives a negative pitch change on the same
            // degrees-per-pixel scale.
            angle = -scrDiff / Screen.height * m_dragTurnAngle;
                angle /= zoomLevelDivider;
            m_camera.RotatePitch(angle);

            // A drag clears the double-tap timer so a press after dragging is not taken as a
            // double tap.
            m_lastDownTime = 0.0f;
            m_lastPointerPos = pev.position;

            if (OnTurn != null) {
                OnTurn();
            }
        }
    }

    private void CancelFire() {
        if (AimingSelector.Instance != null && AimingSelector.Instance.SelectedAiming.ManualAimingActive && FireButton.Instance != null) {
            FireButton.Instance.CancelFire();

            // Resets the zoom timer only when a cancel was actually issued.
            AimingSelector.Instance.SelectedAiming.ZoomDisableTimer = 0;
        }
    }
} // CameraTurningButton
