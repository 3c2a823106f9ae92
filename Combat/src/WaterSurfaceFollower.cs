/*
 * Makes a boat ride the water surface. Each LateUpdate it samples the water height and normal
 * under the boat's mesh root, moves that root vertically, and tilts it toward a smoothed surface
 * normal. Buoyancy grows with immersion, gravity always pulls down, and downward speed is damped.
 * A time accumulator splits each frame into steps of at most 1/30 s. Part of the wave's vertical
 * speed is added, and the hull is kept from sinking more than a set depth below the surface.
 */
using UnityEngine;

public class WaterSurfaceFollower : MonoBehaviour
{
    private const float HULL_FRACTION = .75f;
    
    public float m_normalDampening = .15f;
    public float m_gravity = -4f;
    public float m_buoyancy = 4f;
    
    Vector3 m_normal = Vector3.up;
    Vector3 m_normalTarget = Vector3.up;
    Vector3 m_normalVelocity = Vector3.zero;
    float   m_verticalSpeedBoat = 0;
    float   DEFAULT_TIMESTEP = 1f / 30f;
    float   m_deltaResidual = 0;
    private float m_verticalSpeedWave;
    private float m_oldWaterHeight = 0;

    private BoatPivots m_pivots;
    private SubdivisionWater m_water;
    private Boat m_boat;
    
    /// <summary>
    /// Returns the normal sampled this frame, not the smoothed one used for rotation.
    /// </summary>
    public Vector3 Normal
    {
        get { return m_normalTarget; }
    }
    
    void Start()
    {
        m_boat = GetComponent<Boat>();
        m_water = SingletonBehaviour<SubdivisionWater>.Instance;
        m_pivots = m_boat.GetComponentInChildren<BoatPivots>();
    }
    
    void LateUpdate()
    {
        if (m_water == null)
            return;
        
        if (Time.deltaTime <= 0f)
            return;
        
        Transform trans = m_boat.MeshRoot.transform;
        float waterHeight = m_water.SampleHeight( trans.position.x, trans.position.z );
        // Rate of change of the water height since the last frame. A quarter of it is dropped when
        // it is added to the boat's motion.
        m_verticalSpeedWave = (waterHeight - m_oldWaterHeight) / Time.deltaTime;

        m_normalTarget = m_water.Normal( trans.position.x, trans.position.z );

        float hullHeight = Mathf.Abs(m_boat.Bottom * HULL_FRACTION);
        float depthDelta = hullHeight * 0.1f;
        // With a high pivot, the hull height comes from the pivot's local height and the deepest
        // allowed point below the surface is that height. Without one, it falls back to 10% of the
        // hull height.
        if (m_pivots.m_high != null)
        {
          hullHeight = m_pivots.m_high.localPosition.y + m_boat.Bottom * HULL_FRACTION;
          depthDelta = m_pivots.m_high.localPosition.y;
        }
        float shipHullDepth = m_boat.Bottom * HULL_FRACTION;
        float pivotScaler = hullHeight;
        
        //----------------------------------------------------------------------------------------
        // physics::::

        float velocity = m_boat.Canonical.Velocity.magnitude;
        // Frame time is used up in steps of at most DEFAULT_TIMESTEP. For example, 0.05 s runs a
        // 1/30 s step and then a 1/60 s step.
        m_deltaResidual += Time.deltaTime;
        float timeStep = DEFAULT_TIMESTEP;
        if (m_deltaResidual < timeStep )
            timeStep = m_deltaResidual;
        float delta = (waterHeight - m_oldWaterHeight) * (timeStep / m_deltaResidual);
        float waterStep = m_oldWaterHeight + delta;
        while (m_deltaResidual > 0f)
        {
            if (m_deltaResidual < timeStep)
            {
                timeStep = m_deltaResidual;
                waterStep = waterHeight;
            }
            float currentBottom = trans.position.y - (m_boat.Bottom * HULL_FRACTION);
            float d = waterHeight - currentBottom;
            // Moving faster deepens the effective immersion by up to 10% of hullHeight.
            d += Mathf.Clamp(velocity * 0.5f, 0f, 0.1f) * hullHeight;
            float immersion = d / shipHullDepth;
            if (immersion < 0)
            {
                immersion = 0;
            }
            // Up and down motion.
            if ( m_verticalSpeedBoat < 0.0 )
            {
                // Only downward speed is damped. Faster and deeper motion damps more, and the
                // clamp keeps the factor above zero.
                m_verticalSpeedBoat *= Mathf.Pow( 1.0f - Mathf.Clamp( Mathf.Abs(m_verticalSpeedBoat) * immersion, 0.0f, 0.99995f ), timeStep * 50f * immersion );
            }
            m_verticalSpeedBoat += m_buoyancy * immersion * timeStep;
            m_verticalSpeedBoat += m_gravity * timeStep;
            
            // Normal smoothing time ranges from 0.1 s when fully immersed to 5 s at minimal
            // immersion. For example, immersion 0.5 gives 0.2 s.
            m_normalDampening = .10f / Mathf.Clamp(immersion, 0.02f, 1f);
           
            //----------------------------------------------------------------------------------------
            float verticalSpeed = m_verticalSpeedWave * HULL_FRACTION;
            
            float result = trans.position.y + (m_verticalSpeedBoat + verticalSpeed) * timeStep;
            
            // The boat is clamped at depthDelta below the surface, and its downward speed is
            // limited to half of gravity there.
            if (waterHeight - result > depthDelta)
            {
              result = waterHeight - depthDelta;
              
              if (m_verticalSpeedBoat < m_gravity * 0.5f)
                m_verticalSpeedBoat = m_gravity * 0.5f;
            }
            
            trans.position = new Vector3(trans.position.x, result, trans.position.z);
            
            m_deltaResidual -= timeStep;
            waterStep += delta;
        }
        
        m_normal = Vector3.SmoothDamp( m_normal, m_normalTarget, ref m_normalVelocity, m_normalDampening );
        // The normal is converted into the parent's space so that the local rotation matches the
        // world surface tilt.
        trans.localRotation = Quaternion.FromToRotation( Vector3.up, Quaternion.Inverse( trans.parent.transform.rotation ) * m_normal );

        m_oldWaterHeight = waterHeight;

        return;
    }
}
