/*
 * Resets the object's rotation when it wakes so the effect stays world-aligned.
 */
using UnityEngine;

public class VerticalEffect : MonoBehaviour {

	void Awake () {
        transform.rotation = Quaternion.identity;
	}
}
