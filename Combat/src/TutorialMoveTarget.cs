/*
 * Tutorial destination circle of radius m_radius. Awake adds a Decal and a trigger sphere collider
 * of that radius. The decal is regenerated every LateUpdate with the current radius, while the
 * collider keeps the radius it had in Awake. Any collider entering the trigger raises the static
 * OnEnter event.
 */
using UnityEngine;
using Ocean;

public class TutorialMoveTarget : MonoBehaviour
{
	public float	m_radius;
	
	Decal		m_decal;
	
	public static event System.Action OnEnter;
	
	void Awake()
	{
		m_decal = gameObject.AddComponent<Decal>();
		m_decal.SetMesh(GetComponent<MeshFilter>().mesh);
		m_decal.SetRadius(m_radius);
		
		SphereCollider collider = gameObject.AddComponent<SphereCollider>();
		collider.isTrigger = true;
		collider.radius = m_radius;
	}

	void	LateUpdate()
	{
		m_decal.SetRadius(m_radius);
		m_decal.Generate();
	}
	
	void	OnDrawGizmos()
	{
		const int steps = 32;

		// Draws the circle outline in the editor as line segments of 1/32 of a turn, each from
		// angle i to i + 1 around the up axis.
		for (int i = 0; i <= steps; ++i)
		{
			float fi = ((float)i / (float)steps) * (Mathf.PI * 2);
			float fi2 = ((float)(i + 1) / (float)steps) * (Mathf.PI * 2);

			Debug.DrawLine(
				transform.position +
				Maths.QuatAngleAxis(fi, Vector3.up) * Vector3.forward * m_radius,
				transform.position +
				Maths.QuatAngleAxis(fi2, Vector3.up) * Vector3.forward * m_radius,
				Color.yellow);
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (OnEnter != null)
		{
			OnEnter();
		}
	}
}
