/*
 * Removes itself on every enable unless the map type is KOTH.
 */
using UnityEngine;

public class CombatStatusBar : MonoBehaviour
{
	void OnEnable()
	{
		if (InstanceController.MapData.Type != Ocean.Data.MapType.Type.KOTH)
			Destroy(gameObject);
	}
}
