/*
 * Lets a UI element be dragged, including out of a scroll view. A drag mostly along the scroll
 * axis is passed to the parent ScrollRect. A drag further off that axis spawns a translucent copy
 * on the TopmostCanvas that follows the pointer. Static events and the CurrentlyDragging counter
 * report item drags, and the source is faded through a CanvasGroup while it is dragged.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Draggable : MonoBehaviour, IDragHandler, IInitializePotentialDragHandler, IBeginDragHandler, IEndDragHandler
{
	private GameObject m_draggingIcon;
	private RectTransform m_draggingPlane;
	private ScrollRect m_scrollRect;
	private Canvas m_canvas;

	public static OceanEvent<Draggable> OnDragBegin = new OceanEvent<Draggable>();
	public static OceanEvent<Draggable> OnDragEnd = new OceanEvent<Draggable>();

	/// <summary>
	/// AlphaOriginal is applied to the source object during a drag and AlphaDragged to the copy;
	/// both default to 0.5.
	/// </summary>
	private float m_alphaOriginal = 0.5f;
	public float AlphaOriginal
	{
		get {return m_alphaOriginal;}
		set {m_alphaOriginal = value;}
	}

	private float m_alphaDragged = 0.5f;
	public float AlphaDragged
	{
		get {return m_alphaDragged;}
		set {m_alphaDragged = value;}
	}

	public bool KeepAlphaAfterDrag {get;set;}
	public GameObject Ancestor {get; set;}

	public static int CurrentlyDragging {get; private set;}

	public void OnInitializePotentialDrag(PointerEventData eventData)
	{
		// The ScrollRect found here lets OnBeginDrag choose between scrolling and moving the item.
		// After an item drag starts it is set to null, which sends OnDrag and OnEndDrag to the
		// copy instead of the list.
		m_scrollRect = GetComponentInParent<ScrollRect>();
		if (m_scrollRect != null)
			ExecuteEvents.initializePotentialDrag(m_scrollRect, eventData);
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		Vector2 distance = eventData.position - eventData.pressPosition;
		// An item drag starts when there is no scroll rect, when the scroll rect scrolls neither
		// way, or when the motion is more than 20 degrees off a scroll axis. For example, in a
		// vertical list a move of (10, 20) is about 27 degrees off vertical and starts an item
		// drag.
		if (m_scrollRect == null || ((!m_scrollRect.vertical && !m_scrollRect.horizontal) ||
			(m_scrollRect.vertical && Mathf.Atan2(Mathf.Abs(distance.x), Mathf.Abs(distance.y)) * Mathf.Rad2Deg > 20) ||
			(m_scrollRect.horizontal && Mathf.Atan2(Mathf.Abs(distance.y), Mathf.Abs(distance.x)) * Mathf.Rad2Deg > 20)))
		{
			m_canvas = GameObject.FindGameObjectWithTag("TopmostCanvas").GetComponent<Canvas>();
			RectTransform iconTransform = GetComponent<RectTransform>();
			// The copy gets centre anchors and the source's size, so it keeps its size under the
			// canvas. Its CanvasGroup stops it from blocking raycasts, so targets under the
			// pointer still receive events.
			m_draggingIcon = Instantiate(gameObject);
			m_draggingIcon.transform.SetParent(m_canvas.transform, false);
			m_draggingIcon.transform.SetAsLastSibling();
			m_draggingIcon.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
			m_draggingIcon.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
			m_draggingIcon.GetComponent<RectTransform>().sizeDelta = new Vector2(iconTransform.rect.width, iconTransform.rect.height);

			CanvasGroup group = m_draggingIcon.AddComponent<CanvasGroup>();
			group.blocksRaycasts = false;
			group.alpha = AlphaDragged;
			AddAlpha();

			Destroy(m_draggingIcon.GetComponent<Draggable>());

			m_draggingPlane = m_canvas.transform as RectTransform;
			SetDraggedPosition(eventData);

			m_scrollRect = null;
			CurrentlyDragging++;

			OnDragBegin.Invoke(this);
		}
		if (m_scrollRect != null)
			ExecuteEvents.beginDragHandler(m_scrollRect, eventData);

		// Sending pointer-up and clearing the press cancels any click on the pressed object once a
		// drag begins, in either mode.
		ExecuteEvents.Execute(eventData.pointerPress, eventData, ExecuteEvents.pointerUpHandler);
		eventData.eligibleForClick = false;
		eventData.pointerPress = null;
		eventData.rawPointerPress = null;
	}

	public void OnDrag(PointerEventData eventData)
	{
		if (m_scrollRect == null)
			SetDraggedPosition(eventData);
		else
			ExecuteEvents.dragHandler(m_scrollRect, eventData);
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		if (m_scrollRect == null)
			EndDrag();
		else
			ExecuteEvents.endDragHandler(m_scrollRect, eventData);
	}

	private void OnDisable()
	{
		// Disabling mid-drag destroys the copy and keeps CurrentlyDragging and the begin/end
		// events balanced.
		EndDrag();
	}

	private void EndDrag()
	{
		if (IsDragging())
		{
			Destroy(m_draggingIcon);
			CurrentlyDragging--;
			OnDragEnd.Invoke(this);
			if (!KeepAlphaAfterDrag)
				RemoveAlpha();
			// KeepAlphaAfterDrag lasts for one drag only; it is reset after each drag and must be
			// set again for the next.
			KeepAlphaAfterDrag = false;
		}
	}

	private void SetDraggedPosition(PointerEventData eventData)
	{
		if (IsDragging())
		{
			RectTransform dragRect = m_draggingIcon.GetComponent<RectTransform>();
			Vector3 globalMousePos;
			if (RectTransformUtility.ScreenPointToWorldPointInRectangle(m_draggingPlane, eventData.position, m_canvas.worldCamera, out globalMousePos))
			{
				dragRect.position = globalMousePos;
				dragRect.rotation = m_draggingPlane.rotation;
			}
		}
	}

	public void ShowDragged(bool visible)
	{
		if (m_draggingIcon != null)
			m_draggingIcon.SetActive(visible);
	}

	public bool IsDragging()
	{
		return m_draggingIcon != null;
	}

	public void DestroyAncestor()
	{
		if (Ancestor != null)
			Destroy(Ancestor);
	}

	public void ResumeAncestor()
	{
		if (Ancestor != null)
		{
			CanvasGroup group = Ancestor.GetComponent<CanvasGroup>();
			if (group != null)
				Destroy(group);
		}
	}

	public void AddAlpha()
	{
		CanvasGroup group = gameObject.GetOrAddComponent<CanvasGroup>();
		group.alpha = AlphaOriginal;
		group.blocksRaycasts = false;
	}

	public void RemoveAlpha()
	{
		CanvasGroup group = GetComponent<CanvasGroup>();
		if (group != null)
			Destroy(group);
	}

	/// <summary>
	/// Returns the T component on the pointer's drag object only while that object's Draggable has
	/// a live copy; otherwise it returns null.
	/// </summary>
	public static T GetDragged<T>(PointerEventData data)
		where T : Component
	{
		if (data.pointerDrag == null)
			return null;

		Draggable draggable = data.pointerDrag.GetComponent<Draggable>();
		if (draggable == null)
			return null;

		if (!draggable.IsDragging())
			return null;

		return data.pointerDrag.GetComponent<T>();
	}
}
