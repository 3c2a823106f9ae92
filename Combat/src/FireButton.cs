/*
 * Turns the on-screen fire button into a drag knob for the selected aiming mode. A press starts
 * manual aiming and raises OnAim. A drag moves the knob and, in offset aiming, sets the aim
 * offset. A release fires unless it ends near the canvas edge. For other aiming types each pointer
 * event is also forwarded to the backplane's EventTrigger, and Update tints the button green and
 * makes it interactable only when the selected skill's cooldown is zero.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class FireButton : SingletonBehaviour<FireButton>, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
	public static event Action OnAim;
	public static event Action OnFire;

	private float m_maxDistance;
	private float m_distOnScreen;
	
	private EventTrigger m_trigger;
	public Button m_button;
	public Image m_fireButton;
	public Image m_redBackground;
	public Image m_greenBackground;
	
	private Canvas m_canvas;

	Vector2 previousPosition;

    private void Start()
    {
        m_canvas = GetComponentInParent<Canvas>();
    }

	void Update()
	{
		if (SingletonBehaviour<AimingSelector>.Instance == null)
		{
			return;
		}

		if (SingletonBehaviour<AimingSelector>.Instance.SelectedAiming.GetAimingType() != Aiming.AimingType.AIMING_OFFSET)
		{
			// The backplane trigger is looked up each frame so that forwarding has a target
			// whenever aiming is not offset-based.
			m_trigger = GameObject.FindGameObjectWithTag("Backplane").GetComponent<EventTrigger>();
		}

		Skill skill = SingletonBehaviour<AimingSelector>.Instance.SelectedAiming.GetSelectedSkill();
		if(skill != null)
		{
			if (skill.TotalCooldown() == 0)
			{
				m_greenBackground.enabled = true;
				m_redBackground.enabled = false;
			}
			else
			{
				m_greenBackground.enabled = false;
				m_redBackground.enabled = true;
			}

			if(m_button.interactable != (skill.TotalCooldown() == 0))
			{
				m_button.interactable = (skill.TotalCooldown() == 0);
			}
		}

	}

	public void OnPointerDown(PointerEventData eventData)
	{
		// Knob travel is half the background width in local units; m_distOnScreen is that length
		// after the button's transform and is used to scale drags into offsets.
		m_maxDistance = m_greenBackground.rectTransform.sizeDelta.x * 0.5f;
		m_distOnScreen = transform.TransformVector(m_maxDistance, 0.0f, 0.0f).x;
		previousPosition = eventData.position;

		Aiming aiming = SingletonBehaviour<AimingSelector>.Instance.SelectedAiming;
		if (aiming != null)
		{
			aiming.ManualAimingActive = true;
			if (aiming.AimVizObj != null)
			{
				aiming.AimVizObj.SetActive(true);
			}

			if (aiming.GetAimingType() != Aiming.AimingType.AIMING_OFFSET)
			{
				ExecuteEvents.pointerDownHandler(m_trigger, eventData);
			}
		}

		if(OnAim != null)
			OnAim();
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		Aiming aiming = SingletonBehaviour<AimingSelector>.Instance.SelectedAiming;
		// A release within the 2% border cancels first, which clears ManualAimingActive so the
		// fire step below is skipped.
		if (ShouldCancelFire(eventData))
		{
			CancelFire();
			aiming.ZoomDisableTimer = 0.0f;
		}
		if (aiming.ManualAimingActive)
		{
			// OnFire is raised only when Fire reports success.
			if(aiming.Fire() && OnFire != null)
				OnFire();
			CancelFire();
		}
		if (aiming != null && aiming.GetAimingType() != Aiming.AimingType.AIMING_OFFSET)
		{
			ExecuteEvents.pointerUpHandler(m_trigger, eventData);
		}
	}

	public void OnDrag(PointerEventData eventData)
	{
		Aiming aiming = SingletonBehaviour<AimingSelector>.Instance.SelectedAiming;
		if (aiming.ManualAimingActive)
		{
			float xDiff = eventData.position.x - eventData.pressPosition.x;
			float yDiff = eventData.position.y - eventData.pressPosition.y;
			Vector3 posFromCenter = transform.InverseTransformVector(xDiff, yDiff, 0.0f);
			float dist = posFromCenter.magnitude;
			// Clamps knob travel; with a 200-wide background (max 100), dragging 150 to the right
			// places the knob at (100, 0).
			m_fireButton.transform.localPosition = posFromCenter.normalized * Mathf.Clamp(dist, 0.0f, m_maxDistance);
			if (aiming.GetAimingType() == Aiming.AimingType.AIMING_OFFSET)
			{
				// Construct offset vector
				Vector3 offset = Vector3.zero;
				float zoomLevel = aiming.ZoomLevel;
				// The drag is measured from the press point and scaled by screen distance and
				// zoom; e.g. m_distOnScreen 100, zoom 2 and xDiff 50 give x 0.25 and z 200.
				offset.x = xDiff / (m_distOnScreen * zoomLevel);
				offset.y = yDiff / (m_distOnScreen * zoomLevel);
				offset.z = m_distOnScreen * zoomLevel;
				aiming.Offset = offset;
			}

			previousPosition = eventData.position;
		}

		if (aiming.GetAimingType() != Aiming.AimingType.AIMING_OFFSET)
		{
			ExecuteEvents.dragHandler(m_trigger, eventData);
		}
	}

	private bool ShouldCancelFire(PointerEventData eventData)
	{
		Rect rect = m_canvas.pixelRect;
		// Each side moves by 2% of the current size, and width shrinks once xMin moves; on a
		// 1920-wide canvas x must stay between 38.4 and about 1882.37.
		rect.xMin += rect.width * 0.02f;
		rect.yMin += rect.height * 0.02f;
		rect.xMax -= rect.width * 0.02f;
		rect.yMax -= rect.height * 0.02f;
        return !rect.Contains(eventData.position);
	}
	
	public void CancelFire()
	{
		Aiming aiming = SingletonBehaviour<AimingSelector>.Instance.SelectedAiming;
		aiming.ManualAimingActive = false;
		m_fireButton.transform.localPosition = Vector3.zero;

		if (aiming.AimVizObj != null)
		{
			aiming.AimVizObj.SetActive(false);
		}
	}
}
