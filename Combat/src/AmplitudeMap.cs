/*
 * Looks up a scalar from a square grid of Resolution × Resolution values covering Size world units
 * centred on the origin, interpolating between the surrounding samples. An empty map, or a
 * position whose cell falls outside the array, returns 1. IL2CPP bounds and null checks are turned
 * off here, so the explicit checks in Sample are what keep array reads in range.
 */
using UnityEngine;
using Unity.IL2CPP.CompilerServices;    // Disable array index checking

public class AmplitudeMap : MonoBehaviour
{
    [SerializeField]
    public float[]             Map;
    [SerializeField]
    public int                 Resolution = 75;
    [SerializeField]
    public float               Size = 200f;

    public float Sample( Vector2 worldPosition )
    {
        return Sample( worldPosition.x, worldPosition.y );
    }

    [Il2CppSetOption( Option.ArrayBoundsChecks, false )]
    [Il2CppSetOption( Option.NullChecks,        false )]
    public float Sample( float x, float z )
    {
        // Avoid access violations
        if( Map == null || Map.Length == 0 )
        {
            return 1f;
        }

        // Determine samples used for interpolation
        float sampleSizeX = Size / (Resolution - 1);
        float sampleSizeZ = Size / (Resolution - 1);

        // Example with Size 200 and Resolution 75: the cell size is 200/74 ≈ 2.70, so x = 0 maps
        // to index 37.0, and any negative index clamps to 0.
        float indexX = Mathf.Max( (x + Size * 0.5f) / sampleSizeX, 0f );
        float indexZ = Mathf.Max( (z + Size * 0.5f) / sampleSizeZ, 0f );

        float alphaX = indexX - (int)indexX;
        float alphaZ = indexZ - (int)indexZ;

        // Clamp values at boundaries
        if( indexX >= Resolution - 1 )
        {
            // Positions on or past the far edge use the last cell with alpha 1, which lands on
            // that cell's far sample.
            indexX = Resolution - 2;
            alphaX = 1f;
        }

        if( indexZ >= Resolution - 1 )
        {
            indexZ = Resolution - 2;
            alphaZ = 1f;
        }

        // Retrieve samples from map
        int sample0 = (int)indexZ * Resolution + (int)indexX;
        int sample1 = (int)indexZ * Resolution + (int)indexX + 1;
        int sample2 = ((int)indexZ + 1) * Resolution + (int)indexX;
        int sample3 = ((int)indexZ + 1) * Resolution + (int)indexX + 1;

        if ( ( uint )sample0 >= Map.Length
          || ( uint )sample1 >= Map.Length
          || ( uint )sample2 >= Map.Length
          || ( uint )sample3 >= Map.Length )
        {
            return 1;
        }

        float amp0 = Map[ sample0 ];
        float amp1 = Map[ sample1 ];
        float amp2 = Map[ sample2 ];
        float amp3 = Map[ sample3 ];

        // Linearly interpolate between samples to produce value
        if( 1 - alphaX < alphaZ )
        {
            return amp3 + (amp2 - amp3) * (1 - alphaX) + (amp1 - amp3) * (1 - alphaZ);
        }
        else
        {
            return amp0 + (amp1 - amp0) * alphaX + (amp2 - amp0) * alphaZ;
        }
    }
}
