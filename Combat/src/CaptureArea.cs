/*
 * Marks a circular capture zone. Start moves the indicator to this object, builds its decal mesh
 * with the configured radius and adds a debug-menu toggle to show or hide it. OnDestroy removes
 * the toggle. In the editor, gizmos trace the same radius as a yellow circle.
 */
using UnityEngine;

public class CaptureArea : MonoBehaviour {
    public GameObject m_indicator;
    public float m_radius = 3.0f;

    public float Radius { get { return m_radius; } }

    void Start() {
        DebugMenu.AddToggle(this, "Show capture area", true, (enable) => {
            m_indicator.SetActive(enable);
        });

        m_indicator.transform.position = transform.position;
        var decal = m_indicator.GetComponent<Decal>();
        var mesh = m_indicator.GetComponent<MeshFilter>().mesh;

        decal.SetMesh(mesh);
        decal.SetRadius(m_radius);
        decal.Generate();
    }

    void OnDestroy() {
        DebugMenu.Remove(this);
    }

    void OnDrawGizmos() {
        // Runs i from 0 to 32, so the 33rd segment, from a full turn onward, retraces the first.
        int segmentCount = 32 + 1;
        for (int i = 0; i < segmentCount; ++i) {
            // Each step is one 32nd of a full turn.
            float angle = (float)i / 32 * 2.0f * Mathf.PI;
            float nextAngle = (float)(i+1) / 32 * 2.0f * Mathf.PI;

            // Zero duration draws for one frame, and disabled depth testing keeps the circle
            // visible through geometry.
            Debug.DrawLine(transform.position + Maths.QuatAngleAxis(angle, Vector3.up) * Vector3.forward * m_radius, transform.position + Maths.QuatAngleAxis(nextAngle, Vector3.up) * Vector3.forward * m_radius, Color.yellow, 0.0f, false);
        }
    }
} // CaptureArea
