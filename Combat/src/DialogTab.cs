/*
 * Makes tabs of one type T mutually exclusive. Enabling a tab deactivates the previous current tab
 * of the same T, swaps both tab buttons' sprites and raises OnSelect. Current is static, so it is
 * shared per closed generic type.
 */
using UnityEngine;
using System;

public class DialogTab<T> : MonoBehaviour
	where T : DialogTab<T>
{
	public DialogTabButton m_tabButton;
	public Action<DialogTab<T>> OnSelect;

	private static T Current { get; set; }

	protected virtual void OnEnable()
	{
		if (Current != null && Current != this)
		{
			Current.gameObject.SetActive(false);
			if (Current.m_tabButton != null)
				Current.m_tabButton.SetActive(false);
		}
		Current = this as T;
		if (Current.m_tabButton != null)
			Current.m_tabButton.SetActive(true);
		if (OnSelect != null)
			OnSelect(this);
	}

	void OnDestroy()
	{
		if (object.ReferenceEquals(Current, this))
			Current = null;
	}
}
