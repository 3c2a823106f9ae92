/*
 * Pressing Escape clicks this object's Button, unless a dialog is showing.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackButton : MonoBehaviour
{	
	public virtual void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (!SingletonBehaviour<DialogManager>.Instance.IsShowingDialog())
			{
				GetComponent<Button>().onClick.Invoke();
			}
		}
	}
}
