/*
 * Lets a horizontal drag spin m_shipRoot about Y, and springs it back to its starting angle on
 * release. Only the first pointer to begin a drag is followed. The drag adds to m_currentOffset,
 * and Update applies it; when no drag is active, SmoothDampAngle eases it toward zero over about a
 * second, starting from the last drag velocity.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ShipyardShipRotate : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler {
	public Transform m_shipRoot;

	int? m_id = null;
	float m_originalAngle;
	float m_currentOffset = 0f;	// |m_originalAngle-m_currentOffset| should be equal to m_shipRoot's rotation
	float m_currentVelocity = 0f;
	float m_previousX = 0f;

	public void Start() {
		m_originalAngle = m_shipRoot.localEulerAngles.y;
	}

	public void OnBeginDrag(PointerEventData eventData) {
		if (m_id == null) {
			m_id = eventData.pointerId;
			m_currentVelocity = 0f;
			m_previousX = eventData.position.x;
		}
	}

	public void OnDrag(PointerEventData eventData) {
		if (m_id == eventData.pointerId && m_id != null) {
			// A full screen width maps to 360 degrees, so a 96 px move on a 1920 px screen adds 18
			// degrees.
			float deltaAngle = Maths.WrapAngleDeg((eventData.position.x - m_previousX) / Screen.width * 360f);
			m_currentVelocity = deltaAngle / Time.deltaTime;
			m_currentOffset += deltaAngle;
			
			m_previousX = eventData.position.x;
		}
	}

	public void OnEndDrag(PointerEventData eventData) {
		if (m_id == eventData.pointerId && m_id != null) {
			m_id = null;
		}
	}

	public void Update() {
		// Once the offset is within 0.01 degrees, the rotation is no longer written.
		if (Mathf.Abs(m_currentOffset) > 0.01f) {
			if (m_id == null) {
				m_currentOffset = Mathf.SmoothDampAngle(m_currentOffset, 0f, ref m_currentVelocity, 1f);
			}
			m_shipRoot.localEulerAngles = new Vector3(0f, m_originalAngle - m_currentOffset, 0f);
		}
	}
}
