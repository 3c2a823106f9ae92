using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Raises m_onDoubleClick when two pointer-down events land within 0.5 seconds of game time.
/// </summary>
public class DoubleClickButton : MonoBehaviour, IPointerDownHandler {

	private float m_lastDownTime;

	public void OnPointerDown (PointerEventData eventData)
	{
		if (Time.time - m_lastDownTime <= 0.5f)
		{
			// Resetting to 0 keeps a third quick press from counting as another double click. For
			// example, presses at 1.0, 1.3 and 1.6 fire once, at 1.3.
			m_lastDownTime = 0;
			DoubleClick();
		}
		else
			m_lastDownTime = Time.time;
	}

	[System.Serializable]
	public class DoubleClickedEvent : UnityEngine.Events.UnityEvent {}
	[SerializeField]
	private DoubleClickedEvent m_onDoubleClick = new DoubleClickedEvent();

	private void DoubleClick ()
	{
		if (!isActiveAndEnabled)
			return;
		m_onDoubleClick.Invoke();
	}
}
