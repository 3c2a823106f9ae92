/*
 * Turns a touch joystick into throttle and turning for the player's current boat. Pointer down
 * fires the static OnMove event and then handles the touch like a drag. Each drag measures the
 * knob offset against half the background width, snaps throttle to -1, 0 or 1, and gives turning a
 * small dead zone. On release the knob drops onto the vertical axis and keeps its throttle while
 * turning is zeroed; Stop and disabling zero both.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Joystick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler {
	public Image m_joystick;
	public Image m_background;

	public delegate void MoveAction();
	public static event MoveAction OnMove;
	/// <summary>
	/// Dead zones are fractions of the knob range: x applies to turning, y to throttle.
	/// </summary>
	Vector2 m_deadZone = new Vector2(0.1f, 0.5f);
	float   m_maxDistance;

	void Start() {
		m_maxDistance = m_background.rectTransform.rect.width * 0.5f;
	}

	void OnDisable() {
		if (SingletonBehaviour<InstanceController>.Instance != null
		&& SingletonBehaviour<InstanceController>.Instance.CurrentPlayerBoat != null) {
			SingletonBehaviour<InstanceController>.Instance.CurrentPlayerBoat.SetThrottle(0);
			SingletonBehaviour<InstanceController>.Instance.CurrentPlayerBoat.SetTurning(0);
		}
	}

	public void OnPointerDown(PointerEventData eventData) {
		if (OnMove != null) {
			OnMove();
		}
		OnDrag(eventData);
	}

	public void OnPointerUp(PointerEventData eventData) {
		Vector2 pos;
		RectTransformUtility.ScreenPointToLocalPointInRectangle(m_background.rectTransform, eventData.position, null, out pos);

		pos.x = 0;
		pos.y = DeadZone(pos.y, m_deadZone.y * m_maxDistance);

		m_joystick.transform.localPosition = Vector2.ClampMagnitude(pos, m_maxDistance);
		
		// Releasing beyond half the range keeps full throttle, so the boat keeps moving after the
		// finger lifts.
		var throttle = ClampToFull(Mathf.Clamp(pos.y, -m_maxDistance, m_maxDistance) / m_maxDistance, m_deadZone.y);
		
		SingletonBehaviour<InstanceController>.Instance.CurrentPlayerBoat.SetThrottle(throttle);
		SingletonBehaviour<InstanceController>.Instance.CurrentPlayerBoat.SetTurning(0f);
	}

	float DeadZone(float value, float threshold) {
		if (value >= threshold) {
			return value;
		} else if (value <= -threshold) {
			return value;
		} else {
			return 0;
		}
	}

	float ClampToFull(float value, float threshold) {
		if (value >= threshold) {
			return 1;
		} else if (value <= -threshold) {
			return -1;
		} else {
			return 0;
		}
	}

	public void OnDrag(PointerEventData eventData) {
		Vector2 pos;
		RectTransformUtility.ScreenPointToLocalPointInRectangle(m_background.rectTransform, eventData.position, null, out pos);
		
		m_joystick.transform.localPosition = new Vector3(
			Mathf.Clamp(pos.x, -m_maxDistance, m_maxDistance), 
			Mathf.Clamp(pos.y, -m_maxDistance, m_maxDistance));
		
		var throttle = ClampToFull(Mathf.Clamp(pos.y, -m_maxDistance, m_maxDistance) / m_maxDistance, m_deadZone.y);
		var turning  = DeadZone(Mathf.Clamp(pos.x, -m_maxDistance, m_maxDistance)    / m_maxDistance, m_deadZone.x);
		
		SingletonBehaviour<InstanceController>.Instance.CurrentPlayerBoat.SetThrottle(throttle);
		// Turning is flipped when reversing, and Mathf.Sign returns 1 for zero. With a range of
		// 100 and the knob at (40, -80), throttle is -1, turning is 0.4, and the boat is sent
		// -0.4.
		SingletonBehaviour<InstanceController>.Instance.CurrentPlayerBoat.SetTurning(turning * Mathf.Sign(throttle));
	}

	public void Stop() {
		SingletonBehaviour<InstanceController>.Instance.CurrentPlayerBoat.SetThrottle(0);
		SingletonBehaviour<InstanceController>.Instance.CurrentPlayerBoat.SetTurning(0f);
		m_joystick.transform.localPosition = Vector2.zero;
	}
}
