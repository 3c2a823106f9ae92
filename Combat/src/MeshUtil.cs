/*
 * Welds near-identical mesh vertices in place. It spreads the vertex positions over a 256×256 grid
 * of buckets across their bounding rectangle in the plane, then compares vertices only within the
 * same bucket. A vertex lying close to a bucket edge is also added to the neighbouring bucket, or
 * buckets, so close pairs split by an edge still meet in one bucket. Each close pair found is set
 * to one shared position, rounded to three decimals.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class MeshUtil
{
    const int BUCKETS = 256;
    private const float DUPLICATE_VERTEX_THRESHOLD = 0.001f; // 1mm
    private const int DUPLICATE_VERTEX_ROUND_DIGITS = 3;

    public MeshUtil()
    {
    }

    // Buckets the vertices on the x-z plane and merges vertices within the threshold of each other.
    public static void FixDuplicates(Vector3[] vertices)
    {
        int countMerges = 0;
        
        PlaneVector min = new PlaneVector(Mathf.Infinity,Mathf.Infinity);
        PlaneVector max = new PlaneVector(Mathf.NegativeInfinity,Mathf.NegativeInfinity);
        for(int i=0;i<vertices.Length;i++)
        {
            min = PlaneVector.Min(min, PlaneUtil.ToPlane(vertices[i]));
            max = PlaneVector.Max(max, PlaneUtil.ToPlane(vertices[i]));
        }
        // Stores the reciprocal of the bounds' size per axis, so each position maps into 0..1 by
        // multiplication. If the points are 10 units wide, range.x becomes 0.1.
        PlaneVector range = max - min;
        range = new PlaneVector(1/range.x, 1/range.y);
        
        var buckets = new List<int>[BUCKETS,BUCKETS];
        int max_bucket_size = 0;

        for(int i=0;i<vertices.Length;i++)
        {
            PlaneVector p = PlaneUtil.ToPlane(vertices[i]) - min;
            // Bucket coordinate as a float: 0 at the minimum, BUCKETS at the maximum. Its integer
            // part selects the bucket.
            float bx = BUCKETS*p.x*range.x;
            float by = BUCKETS*p.y*range.y;

            int xdiff = 0;
            int ydiff = 0;
            // Fractional position inside the bucket, in bucket units from 0 to 1, used to tell
            // whether the vertex sits near an edge.
            PlaneVector d = new PlaneVector(bx - (int)bx, by - (int)by);
            
            // The weld threshold measured in bucket units. For a 10-unit width, 256 × 0.001 × 0.1
            // ≈ 0.0256 of a bucket.
            float tx = BUCKETS*DUPLICATE_VERTEX_THRESHOLD*range.x;
            float ty = BUCKETS*DUPLICATE_VERTEX_THRESHOLD*range.y;
            // Near the low edge (fraction below tx), the vertex also goes into the previous
            // bucket; near the high edge, into the next one. The diagonal case at 725 covers
            // corners.
            if (d.x >= 0 && d.x < tx) xdiff = -1;
            else if(d.x > 1 - tx) xdiff = 1;
            
            if (d.y >= 0 && d.y < ty) ydiff = -1;
            else if(d.y > 1 - ty) ydiff = 1;

            int bxf = (int)bx;
            int byf = (int)by;

            // Each call appends index i to a bucket, so one vertex can appear in up to four
            // buckets. A close pair may then be matched more than once.
            max_bucket_size = Math.Max(max_bucket_size, DupAddBucket(buckets, i, bxf, byf));
            if(xdiff != 0)  max_bucket_size = Math.Max(max_bucket_size, DupAddBucket(buckets, i, bxf+xdiff, byf));
            if(ydiff != 0)  max_bucket_size = Math.Max(max_bucket_size, DupAddBucket(buckets, i, bxf, byf+ydiff));
            if(xdiff != 0 && ydiff != 0)  max_bucket_size = Math.Max(max_bucket_size, DupAddBucket(buckets, i, bxf+xdiff, byf+ydiff));
        }
        
        for(int i=0;i<BUCKETS;i++)
        {
            for(int j=0;j<BUCKETS;j++)
            {
                var b = buckets[i,j];
                if(b == null) continue;
                
                for(int x=0;x<b.Count;x++)
                { 
                    // Because the condition ends the loop when y reaches x, only indices below x
                    // are compared. Each unordered pair is therefore checked once per bucket.
                    for (int y = 0; y < b.Count && y != x; ++y)
                    {
                        var vxp = PlaneUtil.ToPlane(vertices[b[x]]);
                        var vyp = PlaneUtil.ToPlane(vertices[b[y]]);
                        var diff = vxp - vyp;
                        // Pairs at exactly the same plane position are left alone. Only near
                        // misses within the threshold on both axes are merged.
                        if(diff.x == 0.0f && diff.y == 0.0f)
                        {
                        } 
                        else if(Mathf.Abs(diff.x) < DUPLICATE_VERTEX_THRESHOLD && Mathf.Abs(diff.y) < DUPLICATE_VERTEX_THRESHOLD)
                        {
                            // Both vertices receive a full copy of vertex b[x], with x and z
                            // rounded to 3 digits. This also copies b[x]'s y onto b[y].
                            var val = vertices[b[x]];
                            val.x = (float)Math.Round(val.x, DUPLICATE_VERTEX_ROUND_DIGITS);
                            val.z = (float)Math.Round(val.z, DUPLICATE_VERTEX_ROUND_DIGITS);
                            vertices[b[x]] = val;
                            vertices[b[y]] = val;
                            
                            ++countMerges;
                        }
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Adds vertex index i to bucket (p, q), creating the list the first time it is needed, and
    /// returns that bucket's new size. Coordinates outside the grid, such as the -1 neighbour of
    /// bucket 0, are ignored and return 0.
    /// </summary>
    static int DupAddBucket(List<int>[,] buckets /*[BUCKETS,BUCKETS]*/, int i, int p, int q)
    {
        if(p<0 || p>=BUCKETS || q<0 || q>=BUCKETS)    return 0;
        if(buckets[p,q] == null)    buckets[p,q] = new List<int>();
        buckets[p,q].Add(i);
        return buckets[p,q].Count;
    }
}
