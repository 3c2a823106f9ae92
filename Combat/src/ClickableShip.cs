/*
 * Gives a boat a pointer-clickable trigger area and raises an event carrying that boat when a
 * click reaches it. Start builds a child "Click area" whose box matches the mesh root's box
 * collider, and its ClickableShipPart forwards clicks to NotifyShipClicked.
 */
using UnityEngine;

// Makes a ship clickable
public class ClickableShip : MonoBehaviour
{
	public delegate void ShipClicked(Boat boat);
    public event ShipClicked OnShipClicked;

    void Start()
	{
		Boat boat = GetComponent<Boat>();
		GameObject meshRoot = boat.MeshRoot;
		
		// Boats on the local player's team get no click area unless the map is free-for-all.
		if (boat.Player.Team == SingletonBehaviour<InstanceController>.Instance.PlayerTeam &&
			InstanceController.MapData.Type != Ocean.Data.MapType.Type.FREE_FOR_ALL)
			return;

		GameObject go = new GameObject();
		go.name = "Click area";
		go.layer = LayerMask.NameToLayer("Input");
		go.AddComponent<ClickableShipPart>();
		go.transform.SetParent(meshRoot.transform, false);
		BoxCollider collider = go.AddComponent<BoxCollider>();
		BoxCollider meshRootCollider = meshRoot.GetComponent<BoxCollider>();
		collider.center = meshRootCollider.center;
		collider.size = meshRootCollider.size;
		collider.isTrigger = true;
	}

	public void NotifyShipClicked()
	{
		if (OnShipClicked != null)
		{
			OnShipClicked(GetComponent<Boat>());
		}
	}
}
