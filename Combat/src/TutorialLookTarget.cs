/*
 * Tutorial target that reports when its renderer becomes visible to a camera. While enabled, that
 * turns the icon green, sets HasBeenVisible and raises the static OnVisible event. Re-enabling
 * while still visible reports again; re-enabling while not visible clears HasBeenVisible.
 */
using UnityEngine;
using UnityEngine.UI;
using Ocean;

public class TutorialLookTarget : MonoBehaviour
{
	public Image			m_icon;
	
	public static event System.Action OnVisible;

	public bool		HasBeenVisible	{ get; set; }

	bool m_isVisible;
	
	void OnEnable()
	{
		if (m_isVisible)
		{
			SetVisible();
		}
		else
		{
	        HasBeenVisible = false;
		}
	}
	
	void OnBecameVisible()
	{
		m_isVisible = true;
		if (enabled)
		{
			SetVisible();
		}
	}

	void OnBecameInvisible()
	{
		m_isVisible = false;
	}
	
	void SetVisible()
	{
		m_icon.color = new Color32(0x00, 0xCA, 0x00, 0xFF);
		
		HasBeenVisible = true;
		if (OnVisible != null)
		{
			OnVisible();
		}
	}
}
