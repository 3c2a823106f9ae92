/*
 * Base class for dialogs that passes show, pop and close requests to the DialogManager singleton
 * and keeps an optional handler that CloseCurrent runs before popping.
 */
using UnityEngine;

public class Dialog : MonoBehaviour
{
	public delegate void EventHandler();
	public bool DestroyOnDismiss { get; private set; }
	public bool Modal = true;
	private EventHandler m_closeHandler;

	/// <summary>
	/// If this object is already on the manager's stack, a clone is shown and marked
	/// DestroyOnDismiss, so popping destroys the copy; otherwise the object itself is reused and
	/// only deactivated when dismissed.
	/// </summary>
	public static T GetInstance<T>(GameObject instance)
		where T : Dialog
	{
		GameObject obj = SingletonBehaviour<DialogManager>.Instance.HasDialog(instance)
			? Instantiate(instance) : instance;
		T dialog = obj.GetComponent<T>();
		dialog.DestroyOnDismiss = obj != instance;
		return dialog;
	}

	public void Show()
	{
		SingletonBehaviour<DialogManager>.Instance.PushDialog(this);
	}

	public void ShowAlone()
	{
		SingletonBehaviour<DialogManager>.Instance.SetDialog(this);
	}

	public void Pop()
	{
		SingletonBehaviour<DialogManager>.Instance.PopDialog();
	}

	public void PopAll()
	{
		SingletonBehaviour<DialogManager>.Instance.PopAllDialogs();
	}

	public void Close()
	{
		SingletonBehaviour<DialogManager>.Instance.CloseCurrent();
	}

	public void SetClose(EventHandler handler)
	{
		m_closeHandler = handler;
	}

	public void CloseClicked()
	{
		if (m_closeHandler != null)
			m_closeHandler();
	}

	public virtual void Popped()
	{
	}
}
