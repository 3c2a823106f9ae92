/*
 * Counts the enabled HubView instances in one static counter shared by all of them. The first
 * enable hides the listed objects, and the last disable shows them again unless a level is
 * loading.
 */
using UnityEngine;
using System.Collections.Generic;

public class HubView : MonoBehaviour
{
	public List<GameObject> m_gameObjectsToDisable = new List<GameObject>();

	private static int sm_viewRefCount;

	private void OnEnable()
	{
		sm_viewRefCount++;

		if (sm_viewRefCount == 1)
		{
			SetHubVisibility(false);
		}
	}

	private void OnDisable()
	{
		sm_viewRefCount--;

		// The count is still lowered during a level load, but the hub is not shown again at that
		// point.
		if (sm_viewRefCount == 0 && !Application.isLoadingLevel)
		{
			SetHubVisibility(true);
		}
	}

	private void SetHubVisibility(bool enable)
	{
		for (int i = 0; i < m_gameObjectsToDisable.Count; i++)
        {
			// Null entries are skipped, so destroyed objects in the list do no harm.
			if (m_gameObjectsToDisable[i] != null)
            {
				m_gameObjectsToDisable[i].SetActive(enable);
            }
        }
	}
}
