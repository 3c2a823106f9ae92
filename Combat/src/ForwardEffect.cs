using UnityEngine;

public class ForwardEffect : MonoBehaviour {

	// Use this for initialization
	void Awake ()
    {
        // Turns the effect's forward axis to point up.
        transform.rotation *= Quaternion.FromToRotation(Vector3.forward, Vector3.up);
    }
}
