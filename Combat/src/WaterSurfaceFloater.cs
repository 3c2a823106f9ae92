using UnityEngine;

public class WaterSurfaceFloater : MonoBehaviour {

    public bool m_useWaterNormal;   
    float m_waterOffset = 0.0f;
    Quaternion m_originalOrientation;

	void Awake() {
        // The starting height is kept as an offset from the wave surface.
        m_waterOffset = transform.position.y;       // Offset in relation to the water at scene load.
        m_originalOrientation = transform.rotation;
	}
	
	/// <summary>
	/// Runs per camera before rendering, so the prop follows the same water time as the drawn mesh.
	/// </summary>
	void OnWillRenderObject() {
        Vector3 pos = transform.position;
        pos.y = SingletonBehaviour<SubdivisionWater>.Instance.SampleHeight(pos.x, pos.z) + m_waterOffset;

        transform.position = pos;

        // Orient this object's up-vector towards the water's normals
        if(m_useWaterNormal) {
            Vector3 normal = SingletonBehaviour<SubdivisionWater>.Instance.Normal(pos.x, pos.z);
            // Tilt is applied on top of the original rotation, so the model's own heading is kept.
            transform.rotation = Quaternion.FromToRotation(Vector3.up, normal) * m_originalOrientation;
        }
	}
}
