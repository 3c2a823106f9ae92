/*
 * Keeps a stack of dialogs in which only the top one is active. Pushing hides the previous top;
 * popping destroys or hides the top and reactivates the one below. The dimming animators follow
 * the top dialog's Modal flag and turn off once the stack is empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DialogManager : SingletonBehaviour<DialogManager>
{
	public List<Animator> m_dimmings = new List<Animator>();
	private Stack<Dialog> m_stack = new Stack<Dialog>();

	public void PushDialog(Dialog dialog)
	{
		// Prevent duplicate instances
		if (HasDialog(dialog.gameObject))
			return;

		// Dimming is set from the new dialog's Modal flag, so a non-modal dialog pushed over a
		// modal one removes the dimming until it is popped.
		ShowDimming(dialog.Modal);
		if (m_stack.Count > 0)
			m_stack.Peek().gameObject.SetActive(false);
		m_stack.Push(dialog);
		dialog.gameObject.transform.SetParent(transform, false);
		dialog.gameObject.transform.SetAsLastSibling();
		dialog.gameObject.SetActive(true);
		Animator animator = dialog.GetComponent<Animator>();
		if (animator)
			animator.SetBool("show", true);
	}

	public void SetDialog(Dialog dialog)
	{
		PopAllDialogs();
		PushDialog(dialog);
	}

	public void PopDialog()
	{
		// Popped runs before CloseDialog, while the dialog still exists even if it is about to be
		// destroyed.
		if (m_stack.Count > 1)
		{
			m_stack.Peek().Popped();
			CloseDialog(m_stack.Pop());
			ShowDimming(m_stack.Peek().Modal);
			m_stack.Peek().gameObject.SetActive(true);
			Animator animator = m_stack.Peek().GetComponent<Animator>();
			if (animator)
				animator.SetBool("show", true);
		}
		else if (m_stack.Count == 1)
		{
			m_stack.Peek().Popped();
			CloseDialog(m_stack.Pop());
			ShowDimming(false);
		}
	}

	public void PopAllDialogs()
	{
		while (m_stack.Count > 0)
			PopDialog();
	}

	public void CloseCurrent()
	{
		if (m_stack.Count > 0)
		{
			// The close handler runs before the pop, while the dialog is still on top of the
			// stack.
			m_stack.Peek().CloseClicked();
			PopDialog();
		}
	}

	private void ShowDimming(bool show)
	{
		for (int i=0; i < m_dimmings.Count; ++i)
			m_dimmings[i].SetBool("show", show);
	}

	private void CloseDialog(Dialog dialog)
	{
		if (dialog.DestroyOnDismiss)
			Destroy(dialog.gameObject);
		else
			dialog.gameObject.SetActive(false);
	}

	public bool HasDialog(GameObject dialog)
	{
		foreach (Dialog d in m_stack)
			if (d.gameObject == dialog)
				return true;
		return false;
	}

	public bool IsShowingDialog()
	{
		return m_stack.Count > 0;
	}
}
