/*
 * Toggles aiming zoom on each pointer release, starting with zoom on, and tints its Image to
 * match.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

using UnityEngine.UI;

public class ZoomButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
	public Color m_zoomOn;
	public Color m_zoomOff;
	
	private bool m_toggle = true;
	
	// Use this for initialization
	void Start ()
	{
		GetComponent<Image>().color = m_toggle ? m_zoomOn : m_zoomOff;
	}
	
	/// <summary>
	/// The empty pointer-down handler lets the event system route the pointer-up to this object.
	/// </summary>
	public void OnPointerDown(PointerEventData eventData)
    {
    }
    
    public void OnPointerUp(PointerEventData eventData)
    {
    		m_toggle = !m_toggle;
        SetZoom(m_toggle);
    }
    
    public void OnDrag(PointerEventData eventData)
    {
    }
    
    private void SetZoom(bool toggle)
    {
    	// Writes to whichever aiming is selected now; an aiming selected later is not changed.
    	SingletonBehaviour<AimingSelector>.Instance.SelectedAiming.ZoomAllowed = toggle;
    	GetComponent<Image>().color = toggle ? m_zoomOn : m_zoomOff;
    }
}
