/*
 * Scales the EventSystem drag threshold by screen DPI relative to 96, never lowering it. For
 * example, 5 pixels at 288 DPI becomes 15.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(EventSystem))]
[DisallowMultipleComponent]
public class DragThresholdManager : MonoBehaviour
{
	private float m_currentDPI = 96;

	private void Start()
	{
		if (Screen.dpi > 0)
		{
			var es = GetComponent<EventSystem>();
			es.pixelDragThreshold = Mathf.Max(es.pixelDragThreshold,
				(int) (Screen.dpi / m_currentDPI * es.pixelDragThreshold));
			m_currentDPI = Screen.dpi;
		}
	}
}
