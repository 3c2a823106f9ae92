/*
 * Keeps a Decal on this object's mesh sized to m_radius, and draws a matching circle in the
 * editor.
 */
using UnityEngine;
using Ocean;

public class Shockwave : MonoBehaviour {
	
	public float m_radius;

	Decal m_decal;
	
	
	void Awake()
	{
		m_decal = gameObject.AddComponent<Decal>();
		m_decal.SetMesh(GetComponent<MeshFilter>().mesh);
		m_decal.SetRadius(m_radius);
	}
	
	void LateUpdate()
	{
		// Radius is reapplied and the decal rebuilt every frame, so changes to m_radius show up at
		// once.
		m_decal.SetRadius(m_radius);
		
		m_decal.Generate();
	}
	
	void OnDrawGizmos()
	{
		// Runs for i from 0 to 32, giving 33 segments of 1/32 turn each, so the last segment
		// repeats the first.
		for (int i=0; i<=32; i++) {
			float angle0 = (float)i / 32f * Mathf.PI * 2f;
			float angle1 = (float)(i+1) / 32f * Mathf.PI * 2f;
			
			Debug.DrawLine(transform.position + Maths.QuatAngleAxis(angle0, Vector3.up) * Vector3.forward * m_radius,
						   transform.position + Maths.QuatAngleAxis(angle1, Vector3.up) * Vector3.forward * m_radius,
			               Color.yellow,
			               0, false);
		}
	}
}
