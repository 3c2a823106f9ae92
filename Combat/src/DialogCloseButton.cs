/*
 * Closes the top dialog through DialogManager on a click on this object, or on an Escape press in
 * any frame while this component is enabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DialogCloseButton : MonoBehaviour, IPointerClickHandler
{
	public void OnPointerClick(PointerEventData eventData)
	{
		SingletonBehaviour<DialogManager>.Instance.CloseCurrent();
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			SingletonBehaviour<DialogManager>.Instance.CloseCurrent();
		}
	}
}
