/*
 * Leaves the current instance through InstanceController when clicked.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InstanceExitButton : MonoBehaviour, IPointerClickHandler {
	public void OnPointerClick(PointerEventData eventData) {
		InstanceController.Exit();
	}
}
