/*
 * Draws the aiming line as a ribbon mesh lying on the water. It runs a fixed 10 units from the
 * player boat toward Target and is 0.2 units wide. Start builds the mesh once: its UVs, vertex
 * colours and triangles never change. LateUpdate rebuilds only the vertex positions each frame, in
 * world space, with each vertex's height sampled from the water. The line is divided into
 * length/width = 50 cross-sections of two vertices each.
 */
using Unity.IL2CPP.CompilerServices;
using UnityEngine;
using System.Collections.Generic;

public class WaterSurfaceLineVisualisation : AimingVisualization
{
    public Material m_material;
    
    Mesh m_mesh;
    readonly float AIMING_LINE_LENGTH = 10f;
    readonly float AIMING_LINE_WIDTH = 0.2f;
    Renderer m_renderer;
    List<Vector3> m_vertices = new List<Vector3>();

    void Start()
    {
        var root = new GameObject();
        // The mesh sits on a child with zero local offset and rotation, so resetting this object's
        // transform in LateUpdate places the vertices at world coordinates.
        root.transform.parent = gameObject.transform;
        root.transform.localPosition = Vector3.zero;
        root.transform.localRotation = Quaternion.identity;
        m_renderer = root.AddComponent<MeshRenderer>();
        m_renderer.material = m_material;
        m_mesh = root.AddComponent<MeshFilter>().mesh;
        m_mesh.MarkDynamic();
        
        var verts = new List<Vector2>();
        var colors = new List<Color32>();
        var triangles = new List<int>();
        // Positions are filled before the UVs, colours and triangles are set, so every triangle
        // index refers to an existing vertex.
        LateUpdate();
        int capsLen = (int)(AIMING_LINE_LENGTH / AIMING_LINE_WIDTH);
        float arming = Skill.Static.AimingData.Value + 1;
        
        for (int i = 0; i < capsLen; ++i)
        {
            float t = (float)i / (float)(capsLen - 1);
            // Opacity fades as 1 - t³ from the boat's end, which gives 255 at t 0, about 223 at t
            // 0.5 and 0 at the far end.
            byte alpha = (byte)((1f - t * t * t) * 255f);
            Color32 color = new Color32(0, 0, 0, alpha);
            // Cross-sections closer than the arming distance are red, and the rest are green.
            if (Skill.Static.ArmingDistance.HasValue && (t * AIMING_LINE_LENGTH) < Skill.Static.ArmingDistance.Value)
                color.r = 255;
            else
                color.g = 255;
            colors.Add(color);
            colors.Add(color);
            verts.Add(new Vector2(0, i));
            verts.Add(new Vector2(1, i));
        }
        
        for (int i = 0; i < (capsLen - 1); ++i)
        {
            // Each pair of neighbouring cross-sections forms a quad of two triangles: 49 quads, or
            // 98 triangles in all.
            int start = (i * 2);
            triangles.Add(start);
            triangles.Add(start + 2);
            triangles.Add(start + 1);
            triangles.Add(start + 3);
            triangles.Add(start + 1);
            triangles.Add(start + 2);
        }
        
        LateUpdate();
        m_mesh.SetUVs(0, verts);
        m_mesh.SetColors(colors);
        m_mesh.SetTriangles(triangles, 0);
        // The large fixed bounds keep the mesh from being culled, because its vertices move every
        // frame without recalculating bounds.
        m_mesh.bounds = new Bounds(Vector3.zero, Vector3.one * 1000f);
    }
    
    /// <summary>
    /// In IL2CPP builds these attributes drop array bounds and null checks from this method.
    /// </summary>
    [Il2CppSetOption(Option.ArrayBoundsChecks, false)]
    [Il2CppSetOption(Option.NullChecks, false)]
    void LateUpdate()
    {
        transform.position = Vector3.zero;
        transform.rotation = Quaternion.identity;
        Vector2 from = PlayerBoat.transform.position.ToVector2();
        // The line always has the full fixed length, whatever the distance to Target.
        Vector2 to = from + (Target.ToVector2() - from).normalized * AIMING_LINE_LENGTH;
        Vector2 normal = (to - from).Normal().normalized * AIMING_LINE_WIDTH * 0.5f;
        Vector2 direction = to - from;
        int capsLen = (int)(AIMING_LINE_LENGTH / AIMING_LINE_WIDTH);

        SubdivisionWater water = SingletonBehaviour<SubdivisionWater>.Instance;
        m_vertices.Clear();
        
        for (int i = 0; i < capsLen; ++i)
        {
            float t = (float)i / (float)(capsLen - 1);
            Vector2 capSource = from + direction * t;
            Vector2 capL = capSource - normal;
            Vector2 capR = capSource + normal;
            m_vertices.Add(new Vector3(capL.x, water.SampleHeight(capL.x, capL.y), capL.y));
            m_vertices.Add(new Vector3(capR.x, water.SampleHeight(capR.x, capR.y), capR.y));
        }

        m_mesh.SetVertices(m_vertices);
    }
}
