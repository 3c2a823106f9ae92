/*
 * Stretches a mesh between the predicted positions of a rope's two ends every frame. It destroys
 * itself once the rope is null or the frame reaches EndFrame or DestroyedFrame.
 */
using UnityEngine;

public class RopeVisual : MonoBehaviour {
	public Rope Rope;

	public MeshRenderer Mesh;
	public float Thickness;

	private Vector3 m_meshSize;

	private void Awake()
	{
		// Full mesh size, measured once, used to turn the desired world size into a scale.
		m_meshSize = Mesh.bounds.extents*2;
	}

	// Update is called once per frame
	void Update () {
		Frame frame = RealtimeConnection.Instance.Frame;
		if (Rope == null || frame >= Rope.EndFrame || (Rope.DestroyedFrame != null && frame >= Rope.DestroyedFrame.Value)) {
			GameObject.Destroy(gameObject);
			return;
		}

		if(Mesh != null) {

			Vector3 sourcePos = Rope.Source.PredictPosition(Rope.Source.Object, frame);
			Vector3 targetPos = Rope.Target.PredictPosition(Rope.Target.Object, frame);

			// A Thickness of 0 falls back to 0.1.
			float thickness = Thickness == 0 ? 0.1f : Thickness;
			var size = new Vector3(thickness, (targetPos-sourcePos).magnitude, thickness);
			transform.localScale = new Vector3(size.x / m_meshSize.x, size.y / m_meshSize.y, size.z / m_meshSize.z);
			// LookRotation aligns z with the rope, then a quarter turn about the left axis lays
			// the mesh's y axis, which carries the length, along the rope.
			transform.localRotation = Quaternion.LookRotation((targetPos-sourcePos).normalized) * Maths.QuatAngleAxis(Mathf.PI * 0.5f, Vector3.left);
			transform.localPosition = Vector3.Lerp(sourcePos, targetPos, 0.5f);
		}
	}
}
