/*
 * Tutorial touch target that fires its done event when enough pointers are held at once: two on a
 * mobile device, one in the editor or on desktop. The counter is static and shared by all
 * instances, and OnEnable resets it to zero. The image turns green on press and white on release.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using Ocean;

public class TutorialFingerprint : MonoBehaviour,
	IPointerDownHandler, IPointerUpHandler
{
	public static int		m_currentCount;
	
	[System.Serializable]
	public class DoneEvent : UnityEvent {}
	
	[SerializeField]
	private DoneEvent m_onDone = new DoneEvent();
	
	void	OnEnable()
	{
		m_currentCount = 0;
	}

	#region IPointerDownHandler implementation
	public void OnPointerDown (PointerEventData eventData)
	{
		int needed = (Application.isMobilePlatform && !Application.isEditor) ? 2 : 1;

		m_currentCount++;
		// The event fires only when the count reaches exactly the needed number. On a phone the
		// first finger gives 1 and the second gives 2, which fires it; a third finger gives 3 and
		// does not fire it again.
		if (m_currentCount == needed)
		{
			m_onDone.Invoke();
		}
		
		GetComponent<Image>().color = new Color32(0x00, 0xCA, 0x00, 0xFF);
	}
	#endregion

	#region IPointerUpHandler implementation
	public void OnPointerUp (PointerEventData eventData)
	{
		m_currentCount--;
		
		GetComponent<Image>().color = Color.white;
	}
	#endregion
}
