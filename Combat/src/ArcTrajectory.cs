/*
 * Draws a skill's projectile path as a flat ribbon mesh, rebuilt in LateUpdate every frame.
 * DoUpdate gets a firing direction from the turret's shooting position to Target and traces the
 * path in 1/30 s steps. It tints the material by whether the shot lands, then writes two vertices
 * per point and two triangles per segment into reusable buffers. PlayerBoat, Skill and a child
 * Turret are used directly each frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArcTrajectory : AimingVisualization
{
    // Components
    protected Mesh                 m_mesh;
    protected MeshRenderer         m_renderer;
    // Data
    protected bool                            m_moving;
    protected List< Vector3 >                 m_trajectory     = new List< Vector3 >();
    protected Vector3[]                       m_vertices       = new Vector3[0];
    protected Vector2[]                       m_uvs            = new Vector2[0];
    protected int[]                           m_indices        = new int[0];
    protected Projectile.CollisionType        m_collisionType;
    // Settings
    protected Color m_canHit      = new Color( 0.0f, 1.0f, 0.0f, 0.5f );
    protected Color m_cantHit     = new Color( 1.0f, 0.0f, 0.0f, 0.5f );
    protected Color m_arcMoving   = new Color( 1.0f, 1.0f, 0.0f, 0.5f );
    protected float m_arcHalfWidth = 0.03f;

    void Awake()
    {
        gameObject.name = "ArcTrajectory";
        m_mesh          = GetComponent< MeshFilter >().mesh;
        // Marks the mesh as frequently updated, since its vertices and triangles are replaced
        // every frame.
        m_mesh.MarkDynamic();
        m_renderer      = GetComponent< MeshRenderer >();
    }

    public void SetMoving( bool moving )
    {
        m_moving = moving;
    }

    protected void DoUpdate()
    {
        Vector3 src        = PlayerBoat.GetComponentInChildren< Turret >().ShootingPos.transform.position;
        bool    canAim     = Skill.CalculateProjectileFiringVector( src, Target, out Vector3 dir );
        bool    canHit     = Projectile.GetTrajectory( Skill, src, dir, 1f / 30f, ref m_trajectory, Projectile.CollisionMask, out Vector3 _, out m_collisionType );

        // Priority: green when both aiming and trajectory succeed, else yellow while moving, else
        // red.
        Color color = m_cantHit;
        if ( m_moving )
        {
            color = m_arcMoving;
        }
        if ( canAim && canHit )
        {
            color = m_canHit;
        }

        m_renderer.material.SetColor( "_Color", color );

        // Add padding to avoid reallocation
        if ( m_vertices.Length < 2 * m_trajectory.Count )
        {
            m_vertices = new Vector3[ 2 * m_trajectory.Count ];
            m_uvs      = new Vector2[ 2 * m_trajectory.Count ];
            m_indices  = new int  [ 6 * ( m_trajectory.Count - 1 ) ];
        }

        // Fewer than two points cannot form a ribbon; the renderer stays disabled until a valid path returns.
        if ( m_trajectory.Count < 2 )
        {
            m_renderer.enabled = false;
            return;
        }
        m_renderer.enabled = true;

        // One sideways offset, taken from the first segment's horizontal perpendicular, is used
        // for every point. The ribbon therefore keeps a constant 0.06-unit width and does not
        // twist along the arc.
        Vector3 endpointRightVector = Vector3.Cross( Vector3.up,
                                                     m_trajectory[ 1 ] - m_trajectory[ 0 ] ).normalized *
                                      m_arcHalfWidth;

        // Compute vertices
        for ( int i = 0; i < m_trajectory.Count; ++i )
        {
            m_vertices[ 2 * i + 0 ] = m_trajectory[ i ] - endpointRightVector;
            m_vertices[ 2 * i + 1 ] = m_trajectory[ i ] + endpointRightVector;

            // v runs from 0 at the first point to 1 at the last; u is 0 on one edge and 1 on the
            // other.
            float relativeDistance = (float)i / (float)( m_trajectory.Count - 1 );
            m_uvs[ 2 * i + 0 ] = new Vector2( 0, relativeDistance );
            m_uvs[ 2 * i + 1 ] = new Vector2( 1, relativeDistance );
        }

        // Compute indices
        for ( int i = 0; i < m_trajectory.Count - 1; ++i )
        {
            int j         = 6 * i;
            int baseIndex = 2 * i;
            // For segment i = 0 this gives triangles (0, 2, 1) and (1, 2, 3), joining both edge
            // vertices of point 0 to those of point 1.
            m_indices[ j + 0 ] = baseIndex + 0;
            m_indices[ j + 1 ] = baseIndex + 2;
            m_indices[ j + 2 ] = baseIndex + 1;
            m_indices[ j + 3 ] = baseIndex + 1;
            m_indices[ j + 4 ] = baseIndex + 2;
            m_indices[ j + 5 ] = baseIndex + 3;
        }

        // Clear reminder of previously used index array
        int endOfTrajectory = 6 * ( m_trajectory.Count - 1 );
        // Zeroed indices in the unused tail form degenerate triangles on vertex 0, so nothing left
        // from a longer previous path is drawn.
        System.Array.Clear( m_indices, endOfTrajectory, m_indices.Length - endOfTrajectory );

        // Assign to mesh
        m_mesh.Clear();
        m_mesh.vertices  = m_vertices;
        m_mesh.triangles = m_indices;
        m_mesh.uv        = m_uvs;
    }

    void LateUpdate()
    {
        DoUpdate();
    }
}
