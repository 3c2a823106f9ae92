/*
 * Float math helpers for the game: wrapping angles in radians and degrees, interpolating and
 * snapping angles, clamping, converting between the x-z ground plane and Vector2, 2D line
 * geometry, cubic easing curves, field-of-view conversion, wrapping indexes and truncating
 * decimals. The functions work in radians unless the name or an existing comment says degrees.
 * Unity angle APIs take degrees, so the wrappers here convert with Rad2Deg. Each method is a pure
 * static function, apart from the Clamp overloads, which write through ref.
 */
using System;
using System.Runtime.CompilerServices;

using UnityEngine;

public static class Maths
{
    /// <summary>
    /// Full turn in radians, stored as a float and used by the angle wrapping below.
    /// </summary>
    public const float TAU = (float)(Math.PI*2.0);
    public const float HALF_PI = (float)(Math.PI*0.5);

    /// <summary>
    /// Maps any radian angle into [-π, π]. Values already in range, including ±π, are returned
    /// untouched. C# % keeps the sign of the dividend, so negative results are shifted up by TAU.
    /// Example: 4 gives (4+π) % τ ≈ 0.858, and 0.858 − π ≈ −2.283.
    /// </summary>
    public static float WrapAngle(float angle)
    {
        if (angle < -(float)Math.PI || angle > (float)Math.PI)
        {
            angle = (angle + (float)Math.PI) % TAU;
            if (angle < 0f)
            {
                angle += TAU;
            }
            angle = angle - (float)Math.PI;
        }
        return angle;
    }

    public static Vector3 WrapAngle(Vector3 euler)
    {
        return new Vector3(
                    WrapAngle(euler.x),
                    WrapAngle(euler.y),
                    WrapAngle(euler.z));
    }

    /// <summary>
    /// Always wraps, so the result lies in [-180, 180). For 180 the modulo gives 0, so it becomes
    /// -180. For 190 it gives 370 % 360 = 10, so the result is -170.
    /// </summary>
    public static float WrapAngleDeg(float angle)
    {
        angle = (angle + 180f) % 360f;
        if (angle < 0f)
        {
            angle += 360f;
        }
        angle = angle - 180f;
        return angle;
    }

    public static Vector3 WrapAngleDeg(Vector3 euler)
    {
        return new Vector3(
                    WrapAngleDeg(euler.x),
                    WrapAngleDeg(euler.y),
                    WrapAngleDeg(euler.z));
    }

    /// <summary>
    /// Unlike Math.Sign it returns a float, and NaN falls through both comparisons to 0.
    /// </summary>
    public static float Sign(float v)
    {
        if (v < 0.0f)
            return -1.0f;
        else if (v > 0.0f)
            return 1.0f;
        else
            return 0.0f;
    }

    // Like Quaternion.AngleAxis, but takes the angle in radians.
    public static Quaternion QuatAngleAxis(float radians, Vector3 axis)
    {
        return Quaternion.AngleAxis(radians * Mathf.Rad2Deg, axis);
    }

    // Angles are in radians.
    public static Quaternion Euler(float x, float y, float z)
    {
        return Quaternion.Euler(x * Mathf.Rad2Deg,
                                y * Mathf.Rad2Deg,
                                z * Mathf.Rad2Deg);
    }

    /// <summary>
    /// Signed shortest rotation from current to target in radians. From 3 to -3 the raw delta is
    /// -6, which wraps to about 0.283, crossing π instead of going the long way.
    /// </summary>
    public static float DeltaAngle(float current, float target)
    {
        float delta = target - current;
        return WrapAngle(delta);
    }

    /// <summary>
    /// Both ends of the window are inclusive, so a value exactly threshold away still snaps to
    /// target.
    /// </summary>
    public static float Snap(float value, float target, float threshold)
    {
        if (value >= target - threshold && value <= target + threshold)
        {
            return target;
        }
        return value;
    }

    /// <summary>
    /// Mathf.Repeat puts b − a into [0, τ), and values above π become negative so the turn takes
    /// the shorter way. The result is not wrapped. Example: a = 0.1, b = 6.2 gives delta 6.1 − τ ≈
    /// −0.183, so t = 0.5 returns about 0.008.
    /// </summary>
    public static float LerpAngle(float a, float b, float t)
    {
        float delta = Mathf.Repeat(b - a, TAU);
        if (delta > Mathf.PI)
        {
            delta -= TAU;
        }
        return a + delta * Mathf.Clamp01(t);
    }

    /// <summary>
    /// Clamps in place and returns true only when the value was changed, so callers can detect
    /// hitting a limit.
    /// </summary>
    public static bool Clamp(ref float value, float min, float max)
    {
        if (value < min)
        {
            value = min;
            return true;
        }
        else if (value > max)
        {
            value = max;
            return true;
        }
        return false;
    }

    public static bool Clamp(ref int value, int min, int max)
    {
        if (value < min)
        {
            value = min;
            return true;
        }
        else if (value > max)
        {
            value = max;
            return true;
        }
        return false;
    }

    // Coordinate System Manipulation

    public static Vector2 ToVector2(this Vector3 v)
    {
        // Maps the x-z ground plane to 2D: world z becomes Vector2.y, and the height is dropped.
        // ToVector3 below reverses this, with y as the height.
        return new Vector2(v.x, v.z);
    }

    public static Vector3 ToVector3(this Vector2 v, float y = 0.0f)
    {
        return new Vector3(v.x, y, v.y);
    }

    // 2D Helpers
    // See http://en.wikipedia.org/wiki/Cramer%27s_rule

    public static Vector2 Intersect(Vector2 a1, Vector2 a2, Vector2 b1, Vector2 b2)
    {
        // Writes each line through its two points as ax + by = c, then solves the 2x2 system. The
        // lines are infinite, not segments, so the point may lie outside both pairs of points.
        float a = a2.y - a1.y;
        float b = a1.x - a2.x;
        float c = a * a1.x + b * a1.y;

        float d = b2.y - b1.y;
        float e = b1.x - b2.x;
        float f = d * b1.x + e * b1.y;

        // When the lines are parallel, det is 0, so callers need non-parallel lines to get a
        // finite point.
        float det = a * e - d * b;
        return new Vector2((e * c - b * f) / det,
                           (a * f - d * c) / det);
    }

    /// <summary>
    /// Positive when rhs turns counterclockwise from lhs, negative when it turns clockwise, and
    /// zero when the two are parallel.
    /// </summary>
    public static float Cross(Vector2 lhs, Vector2 rhs)
    {
        // AKA perp dot product
        return lhs.x * rhs.y - lhs.y * rhs.x;
    }

    /// <summary>
    /// Cubic easing from a to b, where t is the elapsed time and d is the duration. At t = 0 it
    /// returns a, at t = d it returns b, and at t = d/2 it returns a + (b−a)/8.
    /// </summary>
    public static float tweenCubicIn(float a, float b, float t, float d)
    {
        float c = b-a;
        t /= d;
        return c*t*t*t + a;
    }

    /// <summary>
    /// Mirror of the ease-in: t becomes t/d − 1, so the curve starts fast and settles on b when t =
    /// d.
    /// </summary>
    public static float tweenCubicOut(float a, float b, float t, float d)
    {
        float c = b-a;
        t /= d; t--;
        return c*(t*t*t + 1) + a;
    }

    public static float tweenCubicInOut(float a, float b, float t, float d)
    {
        float c = b-a;
        // t is scaled so the first half of the duration maps to 0..1 and the second half to 1..2.
        // The second branch shifts t to -1..0, so both halves meet at the midpoint (a+b)/2.
        t /= 0.5f * d;
        if (t < 1) {
            return c/2*t*t*t + a;
        }
        t -= 2;
        return c/2*(t*t*t + 2) + a;
    }

    // See http://graphics.stanford.edu/~seander/bithacks.html#IntegerLog
    public static int Log2i(int /*unsigned int*/ v)
    {
        // Expects v to be a power of two. Each mask picks out one bit of the exponent. For 8 (bit
        // 3), the 0xAA and 0xCC masks both hit, giving 1|2 = 3.
        return (((v & 0xAAAAAAAA) != 0) ? 1 : 0) |
               (((v & 0xCCCCCCCC) != 0) ? 2 : 0) |
               (((v & 0xF0F0F0F0) != 0) ? 4 : 0) |
               (((v & 0xFF00FF00) != 0) ? 8 : 0) |
               (((v & 0xFFFF0000) != 0) ? 16 : 0);
    }

    /// <summary>
    /// Takes and returns degrees, using tan(h/2) = tan(v/2) × aspect. A vertical 60° at 16:9 gives
    /// 2·atan(0.577 × 1.778) ≈ 91.5° horizontal.
    /// </summary>
    public static float FovVerticalToHorizontal(float vertical, float aspect)
    {
        return 2.0f * Mathf.Atan(Mathf.Tan(vertical * Mathf.Deg2Rad / 2.0f) * aspect) * Mathf.Rad2Deg;
    }

    /// <summary>
    /// Inverse of the conversion above: it divides the half-angle tangent by the aspect instead of
    /// multiplying by it.
    /// </summary>
    public static float FovHorizontalToVertical(float horizontal, float aspect)
    {
        return 2.0f * Mathf.Atan(Mathf.Tan(horizontal * Mathf.Deg2Rad / 2.0f) * (1.0f/aspect)) * Mathf.Rad2Deg;
    }


    /// <summary>
    /// Adding length before the second modulo makes negative indexes wrap. -1 with length 5 gives
    /// (-1 + 5) % 5 = 4. length must be positive.
    /// </summary>
    public static int WrapIndex(int index, int length)
    {
        return (index % length + length) % length;
    }

    /// <summary>
    /// Rotates counterclockwise about the origin by angle in radians. (1,0) rotated by HALF_PI
    /// gives about (0,1).
    /// </summary>
    public static Vector2 RotatePoint2D(Vector2 p, float angle) {
        float sin = Mathf.Sin(angle);
        float cos = Mathf.Cos(angle);

        float x_ = p.x * cos - p.y * sin;
        float y_ = p.x * sin + p.y * cos;
        return new Vector2(x_,y_);
    }

    /// <summary>
    /// Perpendicular turned 90° clockwise: (1,0) becomes (0,-1). The length is unchanged, and the
    /// result is not normalized.
    /// </summary>
    public static Vector2 Normal(this Vector2 vec) {
        return new Vector2(vec.y, -vec.x);
    }

    // Truncate() cuts the value down to the given number of decimal digits,
    // dropping stray float precision error such as 0.49999994 or 4.000001.
    public static float Truncate(float value, uint decimals) {
        // The cast to int cuts toward zero: 2.567 with 2 decimals gives 256.7 → 256 → 2.56, and
        // -2.567 gives -2.56, not -2.57.
        float precision = decimals==0 ? 1.0f : Mathf.Pow(10.0f, (float)decimals);
        return ((int)(value * precision)) / precision;
    }
}
