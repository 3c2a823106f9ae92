/*
 * Posts the configured Fabric event whenever the sibling Button is clicked. Nothing is posted if
 * the event name is empty or no EventManager exists.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using Fabric;

[RequireComponent(typeof(Button))]
public class ButtonSound : MonoBehaviour
{
	[SerializeField, HideInInspector]
	private string m_event;
	
	public string Event
	{
		get { return m_event; }
		set { m_event = value; }
	}
	
	void Start()
	{
		GetComponent<Button>().onClick.AddListener(PlaySound);
	}
	
	void PlaySound()
	{
		if (!string.IsNullOrEmpty(m_event) && EventManager.Instance != null)
		{
			EventManager.Instance.PostEvent(m_event);
		}
	}
}
