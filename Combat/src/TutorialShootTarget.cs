using UnityEngine;
using UnityEngine.UI;
using Ocean;

/// <summary>
/// Tutorial shooting target. The first trigger entry by any collider turns the icon green, raises
/// the static OnHit event and deactivates the object, so later hits are ignored until it is
/// reactivated.
/// </summary>
public class TutorialShootTarget : MonoBehaviour
{
	public Image			m_icon;
	
	public static event System.Action OnHit;

	void OnTriggerEnter(Collider other)
	{
		m_icon.color = new Color32(0x00, 0xCA, 0x00, 0xFF);

		if (OnHit != null)
		{
			OnHit();
		}
		
		gameObject.SetActive(false);
	}
}
