/*
 * Builds a ribbon mesh trailing this object as a strip of quads whose vertex pairs lie across its
 * path. Each frame the head pair is moved to the object, every vertex follows the water height,
 * and once the object has moved more than SegmentSpacing all pairs shift back one slot. Per-vertex
 * age and distance go to uv2. The component removes itself on maps with no data or type None, and
 * does nothing without a "Water" object carrying SubdivisionWater.
 */
using UnityEngine;
using UnityEngine.Assertions;
using System;

public class ShipWake : MonoBehaviour 
{
	private const int SEGMENTS = 20;
	/// <summary>
	/// 20 segments need 21 vertex pairs, 42 vertices, so the head pair sits at 40 and 41.
	/// </summary>
	private const int VERTICES = 2 * (SEGMENTS + 1);
	private const int HEAD_LEFT = VERTICES - 2;
	private const int HEAD_RIGHT = VERTICES - 1;

	public GameObject Prefab;
	public float Altitude;

	private Mesh 	m_mesh;
	private GameObject m_obj;

	private Vector3[] m_vertices;
	private Vector3[] m_normals;
	private Vector2[] m_uvs;
	private Vector2[] m_param;	// x: age (seconds), y: distance since last bend
	private int[] 	m_indices;
	private Vector3 m_lastBpos;
	private const float SegmentSpacing = 0.3f;
	private SubdivisionWater m_water;

	// ------------------------------------------------------------------------

	// Rotate back segments one segment "forward", prepare for new segment
	void Rotate()
	{
		// Copies 40 entries from index 2 down to 0, dropping the oldest pair; the head pair keeps
		// its values until Update overwrites its position.
		System.Array.Copy(m_vertices, 2, m_vertices, 0, HEAD_LEFT);	// vertices
		System.Array.Copy(m_uvs, 2, m_uvs, 0, HEAD_LEFT);		// uvs
		System.Array.Copy(m_normals, 2, m_normals, 0, HEAD_LEFT);	// normals
		System.Array.Copy(m_param, 2, m_param, 0, HEAD_LEFT);	// dvars
		m_param[HEAD_LEFT].x = 0;
		m_param[HEAD_RIGHT].x = 0;
	}

	// ------------------------------------------------------------------------

	void Awake()
	{
		if (InstanceController.MapData == null ||
			InstanceController.MapData.Type == Ocean.Data.MapType.Type.None)
		{
			// Removes only this component, not the game object.
			Destroy(this);
		}
	}

	// ------------------------------------------------------------------------

	void Start()
	{
		GameObject water = GameObject.Find("Water");
		if (water == null)
			return;

		m_water = water.GetComponent<SubdivisionWater>();
		if (m_water == null)
			return;

		m_mesh = new Mesh();

		// Instantiate the wake gameobject 
		m_obj = UnityEngine.Object.Instantiate(Prefab, Vector3.zero, Quaternion.identity);

		m_vertices = new Vector3[VERTICES];
		m_uvs = new Vector2[VERTICES];
		m_normals = new Vector3[VERTICES];
		m_param = new Vector2[VERTICES];
		// 120 = 20 segments × 6 indices.
		m_indices = new int[120];
		for(int i = 0; i < SEGMENTS; ++i)
		{
			int v = 2 * i;
			// Two triangles per quad, joining pair i (v, v+1) to pair i+1 (v+2, v+3).
			m_indices[i * 6 + 0] = v;
			m_indices[i * 6 + 1] = v + 2;
			m_indices[i * 6 + 2] = v + 1;
			m_indices[i * 6 + 3] = v + 1;
			m_indices[i * 6 + 4] = v + 2;
			m_indices[i * 6 + 5] = v + 3;
		}

		// initial shape
		float uvScale = 0.05f;
		for(int i = 0; i <= SEGMENTS; ++i)
		{
			// Initial straight strip one unit wide, running along z from -20 to 0.
			m_vertices[2 * i] =	new Vector3(-0.5f, 1, -20 + i);
			m_vertices[2 * i + 1] = new Vector3(0.5f, 1, -20 + i);
			m_uvs[2 * i] = new Vector2(0, i * uvScale);
			m_uvs[2 * i + 1] = new Vector2(1, i * uvScale);
			m_normals[2 * i] = new Vector3(-1, 0, 0);
			m_normals[2 * i + 1] = new Vector3(1, 0, 0);
			// Every vertex starts 100 seconds old.
			m_param[2 * i].x = 100;
			m_param[2 * i + 1].x = 100;
		}

		m_mesh.vertices = m_vertices;
		m_mesh.uv = m_uvs;
		m_mesh.uv2 = m_param;
		m_mesh.normals = m_normals;
		m_mesh.triangles = m_indices;
		m_mesh.MarkDynamic();

		MeshFilter mf = m_obj.GetComponent<MeshFilter>();
		mf.mesh = m_mesh;
		m_obj.SetActive(true);
	}

	// ------------------------------------------------------------------------

	void OnEnable()
	{
		if (m_obj != null)
		{
			m_obj.SetActive(true);
		}

		// Reset params or wake will initially be huge
		if (m_param != null)
		{
			for(int i = 0; i <= SEGMENTS; ++i)
			{
				m_param[2 * i].x = 100;
				m_param[2 * i + 1].x = 100;
			}
		}
	}

	// ------------------------------------------------------------------------

	void OnDisable()
	{
		if (m_obj != null)
		{
			m_obj.SetActive(false);
		}
	}

	// ------------------------------------------------------------------------

	void OnDestroy()
	{
		if (m_obj != null)
		{
			UnityEngine.Object.Destroy(m_obj);
		}
	}

	// ------------------------------------------------------------------------

	[Unity.IL2CPP.CompilerServices.Il2CppSetOption(Unity.IL2CPP.CompilerServices.Option.NullChecks, false)]
	[Unity.IL2CPP.CompilerServices.Il2CppSetOption(Unity.IL2CPP.CompilerServices.Option.ArrayBoundsChecks, false)]
	void Update()
	{
		if (m_water == null)
			return;

		Vector3 p = this.transform.position;
		p.y = 1;
		float h = Mathf.Deg2Rad * this.transform.eulerAngles.y;

		// The ship's right vector for yaw h, so the head pair lies 0.2 to either side, 0.4 wide.
		Vector3 xi = new Vector3(Mathf.Cos(h), 0, -Mathf.Sin(h));
		m_vertices[HEAD_LEFT] = p - 0.2f * xi;
		m_vertices[HEAD_RIGHT] = p + 0.2f * xi;
		m_normals[HEAD_LEFT] = -xi;
		m_normals[HEAD_RIGHT] = xi;

		float dist = (p - m_lastBpos).magnitude;
		Vector2 uv = new Vector2(0, 0.05f);
		// v grows 0.05 per SegmentSpacing travelled: moving 0.3 since the last shift adds 0.05.
		m_uvs[HEAD_LEFT] = m_uvs[HEAD_LEFT - 2] + new Vector2(0, uv.y * (dist / SegmentSpacing));
		m_uvs[HEAD_RIGHT] = m_uvs[HEAD_RIGHT - 2] + new Vector2(0, uv.y * (dist / SegmentSpacing));

		// Update heights to match ocean surface
		for(int i = 0; i < VERTICES; ++i)
		{
			// Overwrites the fixed y of 1 with the water height plus Altitude, for every vertex,
			// old ones included.
			m_vertices[i].y = m_water.SampleHeight(m_vertices[i].x, m_vertices[i].z) + Altitude;

			// Update ages
			m_param[i].x += Time.deltaTime;
		}

		// Have we moved?
		if (dist > SegmentSpacing)
		{
			// Distance is measured from this point until the next shift; dist becomes 0.001 so the
			// head is treated as just placed.
			m_lastBpos = p;
			Rotate();
			m_mesh.RecalculateBounds();
			dist = 0.001f;
		}

		// Update distances
		int j = HEAD_LEFT;
		float d = 0;
		m_param[j].y = d;
		m_param[j + 1].y = d;
		float speed = 6;
		// Head pair gets 0, the next pair dist / 6, and each older pair 0.05 more, e.g. dist 0.15
		// gives 0.025, 0.075, 0.125; the loop stops before j = 0, so the oldest pair keeps the
		// value Rotate copied into it.
		d += dist / speed; j -= 2;
		for(; j > 0; j-=2)
		{
			m_param[j].y = d;
			m_param[j + 1].y = d;
			d += uv.y;
		}

		// Triangles never change, so only the per-vertex arrays are assigned again each frame.
		m_mesh.vertices = m_vertices;
		m_mesh.uv = m_uvs;
		m_mesh.uv2 = m_param;
		m_mesh.normals = m_normals;
	}
}
