/*
 * A button that toggles a target for the Targeting component found in the scene. A click clears
 * the current target, or picks one in the centre direction when there is none, and swaps the
 * selected and unselected graphics to match. TargetState lets other code set the graphics, and
 * SetEnabled switches the CanvasGroup's interactivity.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class NextTargetButton : SingletonBehaviour<NextTargetButton>, IPointerDownHandler, IPointerUpHandler, IDragHandler {
	public Targeting.Direction direction = Targeting.Direction.Left;

	Targeting m_targeting;

	public GameObject m_targetSelected;
	public GameObject m_targetNotSelected;

	bool m_buttonState = false;

	void Start() {
		m_targetNotSelected.SetActive(true);
		m_targetSelected.SetActive(false);
		
		
		GetComponent<Button>().onClick.AddListener(()=>{ ToggleTarget(Targeting.Direction.Center); });

		// m_buttonState starts false, so unless SetEnabled ran earlier, this call reaches the
		// CanvasGroup.
		SetEnabled(true);
	}

	public void TargetState(bool targetSelected) {
		if (targetSelected) {
			m_targetNotSelected.SetActive(false);
			m_targetSelected.SetActive(true);
		} else {
			m_targetNotSelected.SetActive(true);
			m_targetSelected.SetActive(false);
		}
	}
    

	void ToggleTarget(Targeting.Direction direction) {

		if (m_targeting == null) {
			m_targeting = FindObjectOfType<Targeting>();
		}

		if (m_targeting.CurrentTarget != null) {
			m_targeting.CurrentTarget = null;
			
			m_targetNotSelected.SetActive(true);
			m_targetSelected.SetActive(false);
		} else {
			var target = m_targeting.FindTarget(direction, m_targeting.CurrentTarget, true);
			
			// The graphics switch only when a different target comes back; a null result leaves
			// the unselected graphic showing.
			if (target != m_targeting.CurrentTarget) {
				m_targeting.CurrentTarget = target;

				m_targetNotSelected.SetActive(false);
				m_targetSelected.SetActive(true);
			}
		}
	}

	public void OnPointerDown(PointerEventData eventData) {
	}

	public void OnPointerUp(PointerEventData eventData) {
	}

	public void OnDrag(PointerEventData eventData) {
	}
	
	void MoveToNext(Targeting.Direction direction) {
		if (m_targeting == null) {
			m_targeting = FindObjectOfType<Targeting>();
		}
		Targeting.Direction currentDirection = direction;
		// With no target yet there is nothing to step from, so the search starts from the centre.
		if (m_targeting.CurrentTarget == null) {
			currentDirection = Targeting.Direction.Center;
		}

		var target = m_targeting.FindTarget(currentDirection, m_targeting.CurrentTarget, true);

		if (target != m_targeting.CurrentTarget) {
			m_targeting.CurrentTarget = target;
		}
	}

	public void SetEnabled(bool state) {
		if (state != m_buttonState) {
			GetComponent<CanvasGroup>().SetInteractable(state);
			m_buttonState = state;
		}
	}
}
