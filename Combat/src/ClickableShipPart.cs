/*
 * Routes a pointer click to the nearest ClickableShip above it, or else to the ClickableShip on
 * the boat of a parent PlayerIndicator; a click that finds neither is dropped.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickableShipPart : MonoBehaviour, IPointerClickHandler
{
	public void OnPointerClick(PointerEventData eventData)
	{
		ClickableShip clickableShip = GetComponentInParent<ClickableShip>();
		if (clickableShip == null)
		{
			PlayerIndicator playerIndicator = GetComponentInParent<PlayerIndicator>();
			if (playerIndicator != null)
			{
				clickableShip = playerIndicator.Boat.GetComponent<ClickableShip>();
			}
		}
		if (clickableShip != null)
		{
			clickableShip.NotifyShipClicked();
		}
	}
}
