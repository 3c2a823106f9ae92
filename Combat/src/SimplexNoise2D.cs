using System;

/// <summary>
/// Two-dimensional simplex noise: smooth values in about -1..1, the same for the same seed and
/// point on every machine (the water surface relies on that).
/// </summary>
public class SimplexNoise2D
{
    static readonly float[] GradX = { 1f, -1f, 1f, -1f, 1f, -1f, 0f, 0f };
    static readonly float[] GradY = { 1f, 1f, -1f, -1f, 0f, 0f, 1f, -1f };
    // Skew of the input grid onto the simplex grid and back: (sqrt(3)-1)/2 and (3-sqrt(3))/6.
    const float F2 = 0.36602540f;
    const float G2 = 0.21132487f;

    readonly byte[] m_perm = new byte[512];

    /// <summary>
    /// The permutation table is shuffled by a linear congruential sequence started at seed.
    /// </summary>
    public SimplexNoise2D(uint seed)
    {
        var p = new byte[256];
        for (int i = 0; i < 256; ++i)
        {
            p[i] = (byte)i;
        }
        uint s = seed;
        for (int i = 255; i > 0; --i)
        {
            s = s * 1664525u + 1013904223u;
            int j = (int)((s >> 8) % (uint)(i + 1));
            byte t = p[i];
            p[i] = p[j];
            p[j] = t;
        }
        for (int i = 0; i < 512; ++i)
        {
            m_perm[i] = p[i & 255];
        }
    }

    public float Generate(float x, float y)
    {
        float skew = (x + y) * F2;
        int i = (int)Math.Floor(x + skew);
        int j = (int)Math.Floor(y + skew);
        float unskew = (i + j) * G2;
        float x0 = x - (i - unskew);
        float y0 = y - (j - unskew);
        // The middle corner of the triangle the point lies in.
        int i1 = x0 > y0 ? 1 : 0;
        int j1 = 1 - i1;
        float x1 = x0 - i1 + G2;
        float y1 = y0 - j1 + G2;
        float x2 = x0 - 1f + 2f * G2;
        float y2 = y0 - 1f + 2f * G2;
        int ii = i & 255;
        int jj = j & 255;
        float n = Corner(m_perm[ii + m_perm[jj]], x0, y0)
                + Corner(m_perm[ii + i1 + m_perm[jj + j1]], x1, y1)
                + Corner(m_perm[ii + 1 + m_perm[jj + 1]], x2, y2);
        // Scales the sum of the three corners into about -1..1.
        return 70f * n;
    }

    static float Corner(int hash, float x, float y)
    {
        float t = 0.5f - x * x - y * y;
        if (t < 0f)
        {
            return 0f;
        }
        t *= t;
        int g = hash & 7;
        return t * t * (GradX[g] * x + GradY[g] * y);
    }
}
