/*
 * Runs a free-fly camera from two on-screen virtual sticks fed by backplane pointer events. A
 * press on the left half starts the move stick and one on the right half starts the rotate stick.
 * Drags store the offset from each press point and a release zeroes it, so a finger held still
 * keeps the camera moving. Update turns these offsets, past a dead zone, into motion of the camera
 * targets. With no target this is free flight; with a boat picked via a screen corner, the camera
 * follows and looks at that boat. OnEnable starts from the main camera's current pose, and
 * OnDisable removes the listeners.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FlightMode : CameraController
{
	private EventTrigger m_eventTrigger;

	private Vector3 m_lookAt = Vector3.forward;
	private Vector3 m_position = Vector3.zero;
	private Vector3 m_forward = Vector3.forward;
	private Vector3 m_oldPos;

	private Vector2 m_moveStartPos;
	private Vector2 m_rotateStartPos;
	private Vector2 m_movePos;
	private Vector2 m_rotatePos;
	/// <summary>
	/// Set to -2 until the first press and to -1 after a release.
	/// </summary>
	private int m_moveIndex = -2;
	private int m_rotateIndex = -2;
	private float m_sensitivity = 0.02f;
	private float m_deadZoneRadius = 5.0f;

	private Boat m_currentTarget = null;
	private bool m_useMeshroot = false;

	private void OnEnable()
	{
		Enable();

		GameObject backplane = GameObject.FindGameObjectWithTag("Backplane");
		if (backplane != null)
		{
			m_eventTrigger = backplane.GetComponent<EventTrigger>();
			if (m_eventTrigger != null)
			{
				m_eventTrigger.AddListener(EventTriggerType.PointerDown, OnPointerDown);
				m_eventTrigger.AddListener(EventTriggerType.PointerUp, OnPointerUp);
				m_eventTrigger.AddListener(EventTriggerType.Drag, OnDrag);
			}
		}

		if(SingletonBehaviour<SimpleCamera>.Instance != null)
		{
			// Copying the main camera's current pose keeps the view from jumping when flight mode
			// takes over.
			m_position = SingletonBehaviour<SimpleCamera>.Instance.PositionCurrent;
			m_lookAt = SingletonBehaviour<SimpleCamera>.Instance.LookAtCurrent;
			PositionTarget = m_position;
			LookAtTarget = m_lookAt;
			m_forward = m_lookAt - m_position;
		}
	}

	private void OnDisable()
	{
		Disable();
		if (m_eventTrigger != null)
		{
			m_eventTrigger.RemoveListener(EventTriggerType.PointerDown, OnPointerDown);
			m_eventTrigger.RemoveListener(EventTriggerType.PointerUp, OnPointerUp);
			m_eventTrigger.RemoveListener(EventTriggerType.Drag, OnDrag);
		}
	}

	public void OnPointerDown(BaseEventData ev)
	{
		PointerEventData eventData = ev as PointerEventData;
		if (eventData.position.x < Screen.width * 0.5f)
		{
			m_moveStartPos = eventData.position;
			m_moveIndex = eventData.pointerId;
		}
		else
		{
			m_rotateStartPos = eventData.position;
			m_rotateIndex = eventData.pointerId;
		}

		// Corner hot spots are 1/15 of screen width by 1/10 of height; at 1920x1080 that is 128 by
		// 108 pixels. Bottom-left picks the next target, top-left returns to free flight and
		// top-right toggles tracking the mesh root.
		const int cornerWidthDivisor = 15;
		const int cornerHeightDivisor = 10;

		int sizeW = Screen.width / cornerWidthDivisor;
		int sizeH = Screen.height / cornerHeightDivisor;

		// Bottom left
		if(eventData.position.x < sizeW)
		{
			if (eventData.position.y < sizeH)
			{
				Targeting targeting = SingletonBehaviour<AimingSelector>.Instance.SelectedAiming.GetTargeting();
				m_currentTarget = targeting.FindTarget(Targeting.Direction.Right, m_currentTarget, false);
			}
		}

		// Top left
		if (eventData.position.x < sizeW)
		{
			if (eventData.position.y > Screen.height - sizeH)
			{
				m_currentTarget = null;
			}
		}

		// Top right
		if (eventData.position.x > Screen.width - sizeW)
		{
			if (eventData.position.y > Screen.height - sizeH)
			{
				m_useMeshroot = !m_useMeshroot;
			}
		}
	}

	public void OnPointerUp(BaseEventData ev)
	{
		PointerEventData eventData = ev as PointerEventData;
		if (IsMovePointer(eventData))
		{
			m_movePos = Vector2.zero;
			m_moveIndex = -1;
		}
		else
		{
			m_rotatePos = Vector2.zero;
			m_rotateIndex = -1;
		}
	}

	// The pointer id tells the move finger from the rotate finger wherever it is now; the screen
	// half is used only when the ids do not tell them apart.
	private bool IsMovePointer(PointerEventData eventData)
	{
		return (eventData.pointerId == m_moveIndex) != (eventData.pointerId == m_rotateIndex)
			? eventData.pointerId == m_moveIndex
			: eventData.position.x < Screen.width * 0.5f;
	}

	public void OnDrag(BaseEventData ev)
	{
		PointerEventData eventData = ev as PointerEventData;
		if (IsMovePointer(eventData))
		{
			m_movePos = eventData.position - m_moveStartPos;
		}
		else
		{
			m_rotatePos = eventData.position - m_rotateStartPos;
		}
	}
	
	public void Update()
	{
		if (m_currentTarget == null)
		{
			// Move Mouse Position Ready
			if (Mathf.Abs(m_movePos.y) > m_deadZoneRadius)
			{
				// Speed grows with stick distance past the dead zone; e.g. offset 25, dead zone 5,
				// sensitivity 0.02 and a 0.016 s frame move (25 - 5) * 0.02 * 0.016 = 0.0064
				// units. Position and look-at shift together so the view direction is kept.
				float dist = (Mathf.Abs(m_movePos.y) - m_deadZoneRadius) * m_sensitivity * Mathf.Sign(m_movePos.y) * Time.deltaTime;
				PositionTarget += SingletonBehaviour<SimpleCamera>.Instance.transform.forward * dist;
				LookAtTarget += SingletonBehaviour<SimpleCamera>.Instance.transform.forward * dist;
			}
			if (Mathf.Abs(m_movePos.x) > m_deadZoneRadius)
			{
				float dist = (Mathf.Abs(m_movePos.x) - m_deadZoneRadius) * m_sensitivity * Mathf.Sign(m_movePos.x) * Time.deltaTime;
				PositionTarget += SingletonBehaviour<SimpleCamera>.Instance.transform.right * dist;
				LookAtTarget += SingletonBehaviour<SimpleCamera>.Instance.transform.right * dist;
			}

			// Rotate Mouse Position Ready
			Vector3 lookDir = LookAtTarget - PositionTarget;
			bool rotated = false;
			if (Mathf.Abs(m_rotatePos.y) > m_deadZoneRadius)
			{
				// Rotation uses the same scaling times 10 as degrees: pitch about the camera's
				// right axis here and yaw about world up below, both applied to the look direction
				// only.
				float angle = (Mathf.Abs(m_rotatePos.y) - m_deadZoneRadius) * m_sensitivity * Mathf.Sign(m_rotatePos.y) * 10.0f * Time.deltaTime;
				Quaternion q = Quaternion.AngleAxis(-angle, SingletonBehaviour<SimpleCamera>.Instance.transform.right);
				lookDir = q * lookDir;
				rotated = true;
			}
			if (Mathf.Abs(m_rotatePos.x) > m_deadZoneRadius)
			{
				float angle = (Mathf.Abs(m_rotatePos.x) - m_deadZoneRadius) * m_sensitivity * Mathf.Sign(m_rotatePos.x) * 10.0f * Time.deltaTime;
				Quaternion q = Quaternion.AngleAxis(angle, Vector3.up);
				lookDir = q * lookDir;
				rotated = true;
			}
			if (rotated)
			{
				// Only rewritten when rotated, so the moves above are not undone.
				LookAtTarget = PositionTarget + lookDir;
			}
		}
		else
		{
			// Move Mouse Position Ready
			if (Mathf.Abs(m_movePos.y) > m_deadZoneRadius)
			{
				Vector3 forward = SingletonBehaviour<SimpleCamera>.Instance.transform.forward;
				// Flattening forward keeps the move stick's forward motion horizontal while
				// following a target; the rotate stick's y raises or lowers the camera instead.
				forward.y = 0;
				forward.Normalize();
				float dist = (Mathf.Abs(m_movePos.y) - m_deadZoneRadius) * m_sensitivity * Mathf.Sign(m_movePos.y) * Time.deltaTime;
				PositionTarget += forward * dist;
			}
			if (Mathf.Abs(m_movePos.x) > m_deadZoneRadius)
			{
				float dist = (Mathf.Abs(m_movePos.x) - m_deadZoneRadius) * m_sensitivity * Mathf.Sign(m_movePos.x) * Time.deltaTime;
				PositionTarget += SingletonBehaviour<SimpleCamera>.Instance.transform.right * dist;
			}
			if (Mathf.Abs(m_rotatePos.y) > m_deadZoneRadius)
			{
				float dist = (Mathf.Abs(m_rotatePos.y) - m_deadZoneRadius) * m_sensitivity * Mathf.Sign(m_rotatePos.y) * Time.deltaTime;
				PositionTarget += Vector3.up * dist;
			}

			Vector3 pos = m_currentTarget.transform.position;
			if (m_useMeshroot)
			{
				pos = m_currentTarget.MeshRoot.transform.position;
			}

			// The camera is carried along by the target's displacement only when that displacement
			// is small; at 0.02 s frames, for example, the squared move must be under 0.1 (about
			// 0.32 units). Larger jumps are not carried, such as on the first frame after changing
			// target, when m_oldPos still holds an earlier position.
			if((pos - m_oldPos).sqrMagnitude < 5.0f * Time.deltaTime)
			{
				PositionTarget += pos - m_oldPos;
			}

			// The look-at always uses the mesh root raised by 0.8, whichever position is followed.
			LookAtTarget = m_currentTarget.MeshRoot.transform.position + Vector3.up * 0.8f;
			m_oldPos = pos;
		}
	}
}
