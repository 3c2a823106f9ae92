/*
 * Two-component float vector for positions and velocities on the ground plane, with arithmetic,
 * comparison and conversion back to 3D. Its y field holds world z, so ToPlane and ToWorld undo
 * each other apart from the height passed in.
 */
using System;
using UnityEngine;

// Despite the name, this represents a point or vector on an xz-plane.
// A better name may be XZVector or something like that.

public struct PlaneVector 
{
    public float x;
    public float y;

    public PlaneVector(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public static readonly PlaneVector zero = new PlaneVector(0f, 0f);
    public static readonly PlaneVector one = new PlaneVector(1f, 1f);

    /// <summary>
    /// The parameter y is the world height, and the struct's own y (this.y) becomes world z, so (3,
    /// 4).ToWorld(1) gives (3, 1, 4).
    /// </summary>
    public Vector3 ToWorld(float y)
    {
        return new Vector3(x, y, this.y);
    }

    public static float Dot(PlaneVector lhs, PlaneVector rhs) { return lhs.x * rhs.x + lhs.y * rhs.y; }
    public float Dot(PlaneVector rhs) { return x * rhs.x + y * rhs.y; }

    /// <summary>
    /// k is not clamped: 0 gives lhs, 1 gives rhs, and values outside 0..1 extrapolate, so
    /// Lerp((0,0), (10,0), 1.5) is (15,0).
    /// </summary>
    public static PlaneVector Lerp(PlaneVector lhs, PlaneVector rhs, float k)
    {
        return (1f - k) * lhs + k * rhs;
    }

    public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
    public float sqrMagnitude { get { return x * x + y * y; } }
    /// <summary>
    /// Scales a copy by the inverse length. For the zero vector, 1/0 is infinity and 0 times
    /// infinity yields NaN components, which IsNaN detects.
    /// </summary>
    public PlaneVector normalized
    {
        get
        {
            PlaneVector result = new PlaneVector(x, y);
            float invMagnitude = 1f / magnitude;
            result.x *= invMagnitude;
            result.y *= invMagnitude;
            return result;
        }
    }

    public static PlaneVector Min(PlaneVector lhs, PlaneVector rhs)
    {
        PlaneVector result;
        result.x = lhs.x < rhs.x ? lhs.x : rhs.x;
        result.y = lhs.y < rhs.y ? lhs.y : rhs.y;
        return result;
    }

    public static PlaneVector Max(PlaneVector lhs, PlaneVector rhs)
    {
        PlaneVector result;
        result.x = lhs.x > rhs.x ? lhs.x : rhs.x;
        result.y = lhs.y > rhs.y ? lhs.y : rhs.y;
        return result;
    }

    public override bool Equals(object obj)
    {
        if (obj == null || !(obj is PlaneVector)) { return false; }
        PlaneVector other = (PlaneVector)obj;
        return x == other.x && y == other.y;
    }

    /// <summary>
    /// Mixes both components with a multiply-add, so (1,2) and (2,1) usually hash differently.
    /// </summary>
    public override int GetHashCode()
    {
        int hash = 17;
        hash = hash * 23 + x.GetHashCode();
        hash = hash * 23 + y.GetHashCode();
        return hash;
    }

    public override string ToString()
    {
        return String.Format("[{0:F2}, {1:F2}]", x, y);
    }

    public bool IsNaN()
    {
        return Single.IsNaN(x) || Single.IsNaN(y);
    }

    //
    // Operators
    //
    public static PlaneVector operator *(float scalar, PlaneVector vec)
    {
        // The struct arrives as a copy, so scaling its fields changes only the returned value, not
        // the caller's vector.
        vec.x *= scalar; vec.y *= scalar;
        return vec;
    }
    public static PlaneVector operator *(PlaneVector vec, float scalar)
    {
        vec.x *= scalar; vec.y *= scalar;
        return vec;
    }
    public static PlaneVector operator +(PlaneVector lhs, PlaneVector rhs)
    {
        lhs.x += rhs.x; lhs.y += rhs.y;
        return lhs;
    }
    public static PlaneVector operator -(PlaneVector lhs, PlaneVector rhs)
    {
        lhs.x -= rhs.x; lhs.y -= rhs.y;
        return lhs;
    }
    public static PlaneVector operator -(PlaneVector vec)
    {
        return new PlaneVector(-vec.x, -vec.y);
    }
    /// <summary>
    /// Uses exact float comparison with no tolerance; a NaN component makes a vector unequal even
    /// to itself.
    /// </summary>
    public static bool operator ==(PlaneVector lhs, PlaneVector rhs)
    {
        return lhs.x == rhs.x && lhs.y == rhs.y;
    }

    public static bool operator !=(PlaneVector lhs, PlaneVector rhs)
    {
        return lhs.x != rhs.x || lhs.y != rhs.y;
    }
}
