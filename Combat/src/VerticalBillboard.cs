using UnityEngine;

//The Sprite will face the camera, but only rotate about the up axis
public class VerticalBillboard : MonoBehaviour
{
	void LateUpdate()
	{
		// The y component is not used by Atan2, so only the horizontal direction to the camera
		// sets the rotation.
		Vector3 flatDirection = transform.position - Camera.main.transform.position;
		float rotationY = Mathf.Atan2(flatDirection.z, flatDirection.x);
		transform.rotation = Maths.QuatAngleAxis(rotationY, Vector3.up);
	}
}
