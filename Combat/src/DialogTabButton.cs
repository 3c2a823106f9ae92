/*
 * Swaps the Image sprite between the active and inactive sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogTabButton : MonoBehaviour
{
	public Sprite m_active;
	public Sprite m_inactive;

	public void SetActive(bool active)
	{
		GetComponent<Image>().sprite = active ? m_active : m_inactive;
	}
}
