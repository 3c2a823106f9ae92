/*
 * Animates a square grid of ocean mesh that follows the parent transform, and answers height,
 * normal and above-water queries at any point. Generate builds the flat grid and its index buffer.
 * Each Update moves and snaps the mesh, then wakes a worker thread that fills in vertex heights
 * from simplex noise times an amplitude and estimates normals. OnWillRenderObject blocks until
 * that pass is done and uploads the shared position and normal arrays. The query methods use the
 * same noise and amplitude formula as the worker, so they need no mesh.
 */
using System;
using System.Threading;
using Unity.IL2CPP.CompilerServices;
using Ocean.Proto;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;
using Quaternion = UnityEngine.Quaternion;

[ExecuteInEditMode()]
public class SubdivisionWater : SingletonBehaviour<SubdivisionWater> {
    /* Size of the plane, in vertex count in each direction */
    [Range(2, 255)]
    public int m_resolution = 100;
    /* Size of the plane in Unity coordinates */
    public float m_sizeX = 200;
    public float m_sizeZ = 200;
    public Transform m_parent;

    public Vector2 m_waveScale = new Vector3(1, 1);
    public Vector2 m_waveVelocity = new Vector2(1, 1);

    // multiplier applied to border vertiex distances from center
    public float m_borderExtentFactor = 3;

    public float m_maxScale = 1.1f;   // the compensation for choppy waves

    public static bool AnimateInEditor = false;
    /// <summary>
    /// When set, OnEnable keeps the inspector wave settings instead of taking them from
    /// InstanceController in play mode.
    /// </summary>
    [HideInInspector]
    public static bool DisableServerWater = false;

    /// <summary>
    /// Amplitude is the map sample times m_waveAmpMult plus m_waveAmpShift, so the defaults of 0
    /// and 1 leave the map value unchanged.
    /// </summary>
    private float m_waveAmpShift = 0;
    private float m_waveAmpMult = 1;

    private Mesh m_mesh;
    private SimplexNoise2D m_noise;
    /// <summary>
    /// Shared with the worker thread. Generate fills x and z once, the worker rewrites only y, and
    /// OnWillRenderObject uploads the array after the worker signals done.
    /// </summary>
    private Vector3[] m_positions;
    private Vector3[] m_normals;
    private AmplitudeMap m_amplitudeMap;
    /// <summary>
    /// Spacing between adjacent grid vertices, used for snapping the plane and for the finite
    /// differences in Normal.
    /// </summary>
    private float m_stepX, m_stepZ;
    private float m_currentTime;
    /// <summary>
    /// Snapped world offset of the mesh. It is written in Update and read by the worker to turn
    /// local vertex x and z into world sample points.
    /// </summary>
    private Vector3 m_position;

    /* Threading stuff */
    private Thread m_thread;
    /// <summary>
    /// Volatile so that clearing it in OnDisable is seen by the worker loop and by
    /// OnWillRenderObject.
    /// </summary>
    private volatile bool m_threadRunning = false;
    /// <summary>
    /// Auto-reset, so each Set releases exactly one worker pass.
    /// </summary>
    private EventWaitHandle m_startProcessing = new EventWaitHandle(false, EventResetMode.AutoReset);
    private EventWaitHandle m_processingDone = new EventWaitHandle(false, EventResetMode.AutoReset);
    /// <summary>
    /// Milliseconds OnWillRenderObject waits for the worker. Update sets it to int.MaxValue so the
    /// first render of a frame blocks; it drops to 0 once that render has uploaded.
    /// </summary>
    private int m_waitTime;

    private bool m_updateWater = true;
    private bool m_uploadWater = true;

    /// <summary>
    /// Static and set once when the class is initialized; edit-mode time counts from it.
    /// </summary>
    static DateTime m_initialTime = DateTime.UtcNow;

    /// <summary>
    /// Without a map the scale is 1, so the amplitude is m_waveAmpMult + m_waveAmpShift (1 with the
    /// defaults).
    /// </summary>
    private float SampleAmplitude(float x, float z) {
        float scale = m_amplitudeMap == null ? 1.0f : m_amplitudeMap.Sample(x, z);
        return scale * m_waveAmpMult + m_waveAmpShift;
    }

    void Start() {
        DebugMenu.AddToggle(this, "Update water", true, delegate(bool enable) {
            m_updateWater = enable;
        });
        DebugMenu.AddToggle(this, "Upload water", true, delegate(bool enable) {
            m_uploadWater = enable;
        });
        DebugMenu.AddToggle(this, "Render water", true, delegate(bool enable) {
            GetComponent<Renderer>().enabled = enable;
        });

        // The amplitude map is optional; when it is null every point gets the same amplitude.
        m_amplitudeMap = GetComponent<AmplitudeMap>();

        // updateForTime adds local vertex x and z to m_position as world coordinates, which
        // matches the rendered mesh only while it is unrotated.
        transform.rotation = Quaternion.identity;
    }

    public override void OnDestroy() {
        base.OnDestroy();
        DebugMenu.Remove(this);
        // The mesh uses HideAndDontSave, so Unity does not unload it on its own.
        if (m_mesh != null) {
            DestroyImmediate(m_mesh);
        }
    }

    private void OnValidate() {
        // Rebuilds the grid after inspector edits so that changes to resolution or size take
        // effect at once.
        Generate();
    }

    private void OnEnable() {
        // Server wave settings replace the inspector values only in play mode.
        if (!DisableServerWater && Application.isPlaying) {
            m_waveScale = InstanceController.WaveScale;
            m_waveVelocity = InstanceController.WaveSpeed;
            m_waveAmpShift = InstanceController.WaveAmpShift;
            m_waveAmpMult = InstanceController.WaveAmpMult;
        }
        Generate();

        // The worker starts after Generate, so the position and normal arrays exist before its
        // first pass.
        m_threadRunning = true;
        m_thread = new Thread(WorkerThreadProc);
        m_thread.Start();
    }
    
    private void OnDisable() {
        // Both events are set so the worker wakes up and exits its loop, and any render still
        // waiting returns. Join then waits for the thread to end.
        m_threadRunning = false;
        m_startProcessing.Set();
        m_processingDone.Set();
        m_thread.Join();
    }
    
    private void Update() {
        m_currentTime = CurrentTime();

        /* Cleverly position the water mesh so that the center of the plane is forward
         * from the player (extents go from forward+size/2 to forward-size/2)
         * to make the important area of sea visible
         */
        m_position = new Vector3(m_parent.position.x, 0, m_parent.position.z);
        // The flattened forward direction is scaled by half the plane size minus 5. With a size of
        // 200, the centre sits 95 units ahead of the parent. If the parent faces straight up,
        // normalizing gives zero and there is no offset.
        Vector3 forward = new Vector3(m_parent.forward.x, 0, m_parent.forward.z).normalized;
        forward.x *= (m_sizeX / 2 - 5);
        forward.z *= (m_sizeZ / 2 - 5);

        m_position += forward;

        // snap plane to grid
        m_position.x = (int)(m_position.x / m_stepX) * m_stepX;
        m_position.z = (int)(m_position.z / m_stepZ) * m_stepZ;

        transform.position = m_position;

        /* Indicate that a new round of calculations should start */
        m_waitTime = int.MaxValue;
        // A pass that no render waited for leaves its done signal set; it is cleared so the next
        // render waits for this pass.
        m_processingDone.Reset();
        m_startProcessing.Set();
    }

    private void WorkerThreadProc() {
        while (m_threadRunning) {
            // m_threadRunning is checked again because OnDisable sets the start event only to wake
            // the loop so it can exit.
            if (m_startProcessing.WaitOne() && m_threadRunning) {
                try {
                    UpdateWater();
                } catch (Exception) {
                    // ignore
                }
                // Done is signalled even when the pass was skipped or threw, so a waiting render
                // does not block.
                m_processingDone.Set();
            }
        }
    }

    private void Generate() {
        // A fixed seed means each regeneration gives the same noise field.
        m_noise = new SimplexNoise2D(24301);

        // A mesh is created only when none exists, which happens on the first call or after
        // StealMesh.
        if (m_mesh == null) {
            m_mesh = new Mesh();
            m_mesh.hideFlags = HideFlags.HideAndDontSave;
            m_mesh.name = "Water plane";
            // Marked dynamic because the vertices are uploaded again on most frames.
            m_mesh.MarkDynamic();

            GetComponent<MeshFilter>().mesh = m_mesh;
        }
        m_mesh.Clear();

        int count = m_resolution * m_resolution;
        m_positions = new Vector3[count];
        // Step is size / (resolution - 1). For example, 200 / 99 gives about 2.02, so the first
        // and last vertex are exactly size apart.
        m_stepX = m_sizeX / (m_resolution - 1);
        m_stepZ = m_sizeZ / (m_resolution - 1);

        for (int z = 0; z < m_resolution; ++z) {
            for (int x = 0; x < m_resolution; ++x) {
                // Border vertices are pushed outward. With a factor of 3 and size 200, the edge at
                // -100 lands at -300, which stretches the outer ring of quads.
                float factor = (z == 0 || x == 0 || x == m_resolution - 1 || z == m_resolution - 1) ? m_borderExtentFactor : 1.0f;

                m_positions[z * m_resolution + x] = new Vector3((x * m_stepX - m_sizeX * 0.5f) * factor,
                                                                0,
                                                                (z * m_stepZ - m_sizeZ * 0.5f) * factor);
            }
        }

        // There are two triangles of three indices for each quad. A resolution of 100 gives 99 *
        // 99 * 6 = 58806 indices.
        int[] indices = new int[(m_resolution - 1) * (m_resolution - 1) * 2 * 3];

        int v = 0;
        for (int z = 0; z < m_resolution - 1; ++z) {
            for (int x = 0; x < m_resolution - 1; ++x) {
                // The first triangle joins a vertex, the one in the next row and its right
                // neighbour. The second fills the rest of the quad with the same winding.
                indices[v++] = z * m_resolution + x;
                indices[v++] = z * m_resolution + x + m_resolution;
                indices[v++] = z * m_resolution + x + 1;

                indices[v++] = z * m_resolution + x + 1;
                indices[v++] = z * m_resolution + x + m_resolution;
                indices[v++] = z * m_resolution + x + m_resolution + 1;
            }
        }

        m_mesh.vertices = m_positions;
        m_mesh.triangles = indices;
        // On the flat plane every normal points up. The copy also gives RecalculateNormals an
        // array of the right length.
        m_mesh.RecalculateNormals();

        m_normals = m_mesh.normals;
    }

    private void OnWillRenderObject() {
        /* This method is called for the top-level camera. Use it to block execution until
         * the water is updated, guaranteeing that:
         *  - the water is updated exactly once when this object becomes visible in any camera
         *  - the next update arrives only when this object is next rendered
         */
        if (m_threadRunning && m_processingDone.WaitOne(m_waitTime)) {
            // Auto-reset means this wait used up the done signal. Later renders in the same frame
            // wait 0 ms, fail, and skip the upload.
            m_waitTime = 0;

            if (m_threadRunning && m_uploadWater) {
                // Uploads whatever y values and normals the worker just finished. Turning off the
                // "Upload water" toggle leaves the mesh frozen.
                m_mesh.vertices = m_positions;
                m_mesh.normals = m_normals;
            }
        }
    }

    private void UpdateWater() {
        // With the "Update water" toggle off, heights keep the values of the last pass.
        if (!m_updateWater) {
            return;
        }
        updateForTime(m_currentTime);
    }

    /// <summary>
    /// Sets each vertex y to the noise at its world point for the given time, times the amplitude,
    /// then re-estimates normals. It runs on the worker thread from UpdateWater, and x and z are
    /// never changed.
    /// </summary>
    [Il2CppSetOption (Option.ArrayBoundsChecks, false)]
    [Il2CppSetOption (Option.NullChecks, false)]
    public void updateForTime(float time) {
        int count = m_positions.Length;

        if (m_amplitudeMap != null) {
            for (int i = 0; i < count; ++i) {
                var orig = m_positions[i];
                float x = orig.x + m_position.x;
                float z = orig.z + m_position.z;

                float noise = SampleNoise(x, z, time);
                // Same result as SampleHeight at this world point: noise times (map * mult +
                // shift).
                m_positions[i].y = noise * (m_amplitudeMap.Sample(x, z) * m_waveAmpMult + m_waveAmpShift);
            }
        } else {
            for (int i = 0; i < count; ++i) {
                var orig = m_positions[i];
                // Without a map the amplitude is m_waveAmpMult + m_waveAmpShift, matching
                // SampleAmplitude with a scale of 1.
                float height = SampleNoise(orig.x + m_position.x, orig.z + m_position.z, time) * (m_waveAmpMult + m_waveAmpShift);

                m_positions[i].y = height;
            }
        }

        RecalculateNormals(m_positions, ref m_normals);
    }

    /// <summary>
    /// Writes an unnormalized central-difference normal into the existing array, so its length must
    /// be resolution squared.
    /// </summary>
    [Il2CppSetOption (Option.ArrayBoundsChecks, false)]
    [Il2CppSetOption (Option.NullChecks, false)]
    private void RecalculateNormals(Vector3[] positions, ref Vector3[] normals) {
        /* Estimate normals:
         * http://stackoverflow.com/questions/6656358/calculating-normals-in-a-triangle-mesh
         * http://physics.stackexchange.com/questions/20809/what-normal-and-binormal-to-use-to-deform-a-plane-like-a-deep-sea-wave
         */
        float stepSize = (2.0f * m_sizeX) / m_resolution;
        // End at resolution - one point because that index is end of triangle at last vertex in resolution - 1
        int resMinusOne = m_resolution - 1;

        // For each inner point, look at left, right, up and down y delta.
        for (int z = 1; z < resMinusOne; ++z) {
            for (int x = 1; x < resMinusOne; ++x) {
                // The y part is stepSize = 2 * sizeX / resolution, for example 4 for 200 and 100.
                // A steeper height difference between neighbours tilts the normal further from
                // vertical.
                int index = (z * m_resolution + x);
                // Left minus right height. The x part is positive when the surface drops toward
                // +x.
                float deltaX = positions[index - 1].y - positions[index + 1].y;
                float deltaZ = positions[index - m_resolution].y - positions[index + m_resolution].y;

                normals[index] = new Vector3(deltaX, stepSize, deltaZ);
            }
        }
        // Edges must be set to straight up to prevent a cliff between the plane border and the sea
        for (int i = 1; i < resMinusOne; ++i) {
            // bottom & top
            normals[1 * m_resolution + i] = Vector3.up;
            // These overwrite the second row, the last row, the second column and the last column
            // with straight up; row 0 and column 0 keep the normals from Generate.
            normals[resMinusOne * m_resolution + i] = Vector3.up;

            // left & right
            normals[i * m_resolution + 1] = Vector3.up;
            normals[i * m_resolution + resMinusOne] = Vector3.up;
        }
    }

    /// <summary>
    /// Noise coordinates are (position + time * speed) * scale on each axis. For example, time 10,
    /// speed 1, scale 0.05 and x 20 give 0.5 + 1.0 = 1.5.
    /// </summary>
    public float SampleNoise(float x, float z, float time) {
        Vector2 waveSpeed = m_waveVelocity;
        Vector2 scale = m_waveScale;

        float noiseY = time * waveSpeed.y * scale.y + (z * scale.y);
        float noiseX = time * waveSpeed.x * scale.x + (x * scale.x);
        return m_noise.Generate(noiseX, noiseY);
    }

    /// <summary>
    /// Uses the time last sampled in Update.
    /// </summary>
    public float SampleHeight(float x, float z) {
        return SampleNoise(x, z, m_currentTime) * SampleAmplitude(x, z);
    }

    public float SampleHeight(float x, float z, float time) {
        return SampleNoise(x, z, time) * SampleAmplitude(x, z);
    }

    public float SampleHeight(float x, float z, SyncedTime time) {
        return SampleNoise(x, z, time.SecondsWrapped) * SampleAmplitude(x, z);
    }

    public float SampleHeight(float x, float z, Frame frame) {
        return SampleNoise(x, z, frame.Time.SecondsWrapped) * SampleAmplitude(x, z);
    }

    public Vector3 Normal(float x, float z) {
        return Normal(x, z, SyncedTime.FrameFixedNow);
    }

    /// <summary>
    /// The frame id is wrapped by a fixed count before it is multiplied by the frame length, so
    /// this time differs from frame.Time.SecondsWrapped.
    /// </summary>
    public Vector3 Normal(float x, float z, Frame frame) {
        float time = ((frame.Id % 2592000u) * Frame.FRAME_LENGTH);

        var p0 = new Vector3(x, SampleHeight(x, z, time), z);
        var p1 = new Vector3(x + m_stepX, SampleHeight(x + m_stepX, z, time), z);
        var p2 = new Vector3(x, SampleHeight(x, z + m_stepZ, time), z + m_stepZ);

        // The point samples are one grid step apart along x and z. On flat water, cross((0,0,dz),
        // (dx,0,0)) is (0, dz*dx, 0), which is straight up.
        return Vector3.Cross(p2 - p0, p1 - p0).normalized;
    }

    public Vector3 Normal(float x, float z, SyncedTime time) {
        var t = time.SecondsWrapped;
        var p0 = new Vector3(x, SampleHeight(x, z, t), z);
        var p1 = new Vector3(x + m_stepX, SampleHeight(x + m_stepX, z, t), z);
        var p2 = new Vector3(x, SampleHeight(x, z + m_stepZ, t), z + m_stepZ);

        return Vector3.Cross(p2 - p0, p1 - p0).normalized;
    }

    public bool isOverWater(Vector3 pos) {
        return isOverWater(pos, m_currentTime);
    }

    public bool isOverWater(Vector3 pos, SyncedTime now) {
        return isOverWater(pos, now.SecondsWrapped);
    }

    /// <summary>
    /// A point exactly on the surface counts as not over water.
    /// </summary>
    private bool isOverWater(Vector3 pos, float now) {
        return pos.y > SampleHeight(pos.x, pos.z, now);
    }

    /// <summary>
    /// Play mode uses the synced frame time. In the editor it uses seconds since m_initialTime was
    /// set.
    /// </summary>
    float CurrentTime() {
        if (Application.isPlaying) {
            return SyncedTime.FrameFixedNow.SecondsWrapped;
        } else {
            return (float)(DateTime.UtcNow - m_initialTime).TotalSeconds;
        }
    }

    /// <summary>
    /// Returns the live array that the worker thread rewrites.
    /// </summary>
    public Vector3[] GetPositions() {
        return m_positions;
    }

    public Vector2 GridSize() {
        return new Vector2(m_stepX, m_stepZ);
    }

    /// <summary>
    /// The caller receives the current mesh and becomes its owner; OnDestroy will not destroy it.
    /// Generate then builds a fresh mesh and assigns it to the MeshFilter.
    /// </summary>
    public Mesh StealMesh() {
        Mesh stolen = m_mesh;
        m_mesh = null;
        Generate();
        return stolen;
    }
}
