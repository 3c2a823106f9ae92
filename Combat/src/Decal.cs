using UnityEngine;

/// <summary>
/// A disc of the set radius around the object, laid onto the water surface and written into the
/// set mesh by Generate (aiming target areas, capture areas, shockwaves, tutorial targets).
/// </summary>
public class Decal : MonoBehaviour
{
    const int SEGMENTS = 32;
    const int RINGS = 4;
    // Kept this far above the waves so they do not cover the disc.
    const float LIFT = 0.05f;

    Mesh m_mesh;
    float m_radius;
    Vector3[] m_vertices;
    Vector2[] m_uvs;
    int[] m_indices;

    public void SetMesh(Mesh mesh)
    {
        m_mesh = mesh;
    }

    public void SetRadius(float radius)
    {
        m_radius = radius;
    }

    /// <summary>
    /// Rings of vertices from the centre outwards, each sampled at the water height under it (at
    /// the object's height with no water), in the object's local space.
    /// </summary>
    public void Generate()
    {
        if (m_mesh == null)
        {
            return;
        }
        if (m_vertices == null)
        {
            CreateTopology();
        }

        Vector3 centre = transform.position;
        for (int r = 0; r <= RINGS; ++r)
        {
            float k = (float)r / RINGS;
            for (int s = 0; s < (r == 0 ? 1 : SEGMENTS); ++s)
            {
                float angle = s * Maths.TAU / SEGMENTS;
                float x = Mathf.Sin(angle) * k;
                float z = Mathf.Cos(angle) * k;
                int i = r == 0 ? 0 : 1 + (r - 1) * SEGMENTS + s;
                m_vertices[i] = transform.InverseTransformPoint(OnWater(centre.x + x * m_radius, centre.z + z * m_radius, centre.y));
                m_uvs[i] = new Vector2(0.5f + 0.5f * x, 0.5f + 0.5f * z);
            }
        }

        m_mesh.vertices = m_vertices;
        m_mesh.uv = m_uvs;
        m_mesh.triangles = m_indices;
        m_mesh.RecalculateBounds();
    }

    static Vector3 OnWater(float x, float z, float y)
    {
        SubdivisionWater water = SubdivisionWater.Instance;
        return new Vector3(x, water != null ? water.SampleHeight(x, z) + LIFT : y, z);
    }

    /// <summary>
    /// A fan around the centre and quads between the rings, wound clockwise seen from above.
    /// </summary>
    void CreateTopology()
    {
        m_vertices = new Vector3[1 + RINGS * SEGMENTS];
        m_uvs = new Vector2[m_vertices.Length];
        m_indices = new int[3 * SEGMENTS * (2 * RINGS - 1)];
        int n = 0;
        for (int s = 0; s < SEGMENTS; ++s)
        {
            int s1 = (s + 1) % SEGMENTS;
            m_indices[n++] = 0;
            m_indices[n++] = 1 + s;
            m_indices[n++] = 1 + s1;
            for (int r = 1; r < RINGS; ++r)
            {
                int a = 1 + (r - 1) * SEGMENTS + s, b = 1 + (r - 1) * SEGMENTS + s1;
                m_indices[n++] = a;
                m_indices[n++] = a + SEGMENTS;
                m_indices[n++] = b + SEGMENTS;
                m_indices[n++] = a;
                m_indices[n++] = b + SEGMENTS;
                m_indices[n++] = b;
            }
        }
    }
}
