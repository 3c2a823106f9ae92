/*
 * Keeps the camera behind and above a boat, tilting with its motion, and lets a drag on the
 * backplane swing it round. OnEnable snaps SimpleCamera to the starting pose and hooks the
 * backplane's pointer events. LateUpdate computes the position, look-at point and up vector each
 * frame and eases the main camera's field of view back to the default.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ObserverCameraController : CameraController {
	public static ObserverCameraController Current;

	internal float m_defaultCameraFov   = 60f;

	Boat  m_boat;

	float m_rotationOffset;
	float m_rotationOffsetInitial;

	float m_fovVelocity;
	float m_previousYawAngle;
	
	bool  m_userControlledCamera;

	public float m_distance = 3f;
	public float m_angle = 25;
	public float m_lookAtHeight = 0.75f;

	public float m_verticalMovementMultiplier   = 0.2f;
	public float m_horizontalMovementMultiplier = 0.2f;

	void OnEnable() {
		Enable();
		Current = this;
		m_boat = GetComponent<Boat>();

		var meshRoot = m_boat.MeshRoot.transform;

		Vector3 offset    = Quaternion.AngleAxis(m_angle, meshRoot.right) * -meshRoot.forward * m_distance;

		SimpleCamera.Instance.Reset(meshRoot.position + new Vector3(0, m_lookAtHeight, 0), meshRoot.position + offset);
	
		GameObject go = GameObject.FindGameObjectWithTag("Backplane");

		if(go != null) {
			EventTrigger trigger = go.GetComponent<EventTrigger>();
			if(trigger != null) {
				trigger.AddListener(EventTriggerType.PointerDown, OnPointerDown);
				trigger.AddListener(EventTriggerType.PointerUp,   OnPointerUp);
				trigger.AddListener(EventTriggerType.Drag,        OnDrag);
			}
		}
	}

	void OnDisable() {
		Disable();
		if (Current == this) {
			Current = null;
		}


		GameObject go = GameObject.FindGameObjectWithTag("Backplane");

		if(go != null) {
			EventTrigger trigger = go.GetComponent<EventTrigger>();
			if(trigger != null) {
				trigger.RemoveListener(EventTriggerType.PointerDown, OnPointerDown);
				trigger.RemoveListener(EventTriggerType.Drag,        OnDrag);
			}
		}
	}

	public void OnPointerDown(BaseEventData ev) {
		// Folds the finished drag into the base offset, since OnDrag measures only from the latest
		// press.
		m_rotationOffsetInitial += m_rotationOffset;
		m_rotationOffset = 0;
		
		m_userControlledCamera = true;
	}

	public void OnDrag(BaseEventData ev) {
		var eventData = ev as PointerEventData;
		float offset = eventData.position.x - eventData.pressPosition.x;
		// A drag across the full screen width turns the camera one full circle: 480 px right on a
		// 1920 px screen gives -90 degrees.
		m_rotationOffset = -(offset / (float) Screen.width) * 360.0f;
	}

	public void OnPointerUp(BaseEventData ev) {
		m_userControlledCamera = false;
	}

	void LateUpdate() {

		var meshRoot = m_boat.MeshRoot.transform;
		var boatRoot = m_boat.transform;
		
		var lookAt   = meshRoot.up;
		var position = Vector3.zero;

		// Blends world up toward the boat's up by the multiplier, so with 0.2 the camera rolls
		// about a fifth as far as the boat.
		lookAt = ((lookAt - Vector3.up) * m_horizontalMovementMultiplier + Vector3.up).normalized;

		Vector3 boatRootForward = new Vector3(boatRoot.forward.x, 0, boatRoot.forward.z);
		float currentYawAngle   = Vector3.Angle(Vector3.forward, boatRootForward) * Mathf.Sign(Vector3.Cross(Vector3.forward, boatRootForward).y);
		float deltaYawAngle     = currentYawAngle - m_previousYawAngle;
		m_previousYawAngle = currentYawAngle;

		// While a touch is held, the boat's yaw change is added back to cancel it, so the camera
		// holds its world heading instead of following the boat round.
		if (m_userControlledCamera)
			m_rotationOffsetInitial += deltaYawAngle;

		Quaternion quat = Quaternion.AngleAxis(-(m_rotationOffset + m_rotationOffsetInitial), Vector3.up);
		// The offset points behind the boat horizontally and follows its pitch at the vertical
		// multiplier. It is then raised by m_angle about the rotated right axis and scaled to
		// m_distance.
		Vector3 offsetDirection = new Vector3(-boatRoot.forward.x, -meshRoot.forward.y * m_verticalMovementMultiplier, -boatRoot.forward.z);
		position = Quaternion.AngleAxis(m_angle, quat * boatRoot.right) * (quat * offsetDirection) * m_distance;

		PositionTarget = meshRoot.position + position;
		LookAtTarget   = meshRoot.position + lookAt * m_lookAtHeight;
		CameraUp       = lookAt;

		if (Camera.main != null && Camera.main.fieldOfView != m_defaultCameraFov) {
			Camera.main.fieldOfView = Mathf.SmoothDamp(Camera.main.fieldOfView, m_defaultCameraFov, ref m_fovVelocity, 0.2f);
		}
		
	}
}
