// Stand-in for the engine (UnityEngine): Bounds, Ray, Plane, Random and LayerMask.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Serializable]
    public struct Bounds
    {
        Vector3 centerValue, extentsValue;

        public Bounds(Vector3 center, Vector3 size) { centerValue = center; extentsValue = size * 0.5f; }

        public Vector3 center { get { return centerValue; } set { centerValue = value; } }
        public Vector3 extents { get { return extentsValue; } set { extentsValue = value; } }
        public Vector3 size { get { return extentsValue * 2f; } set { extentsValue = value * 0.5f; } }
        public Vector3 min { get { return centerValue - extentsValue; } set { SetMinMax(value, max); } }
        public Vector3 max { get { return centerValue + extentsValue; } set { SetMinMax(min, value); } }

        public void SetMinMax(Vector3 min, Vector3 max) { extentsValue = (max - min) * 0.5f; centerValue = min + extentsValue; }
        public void Encapsulate(Vector3 point) { SetMinMax(Vector3.Min(min, point), Vector3.Max(max, point)); }
        public void Encapsulate(Bounds b) { Encapsulate(b.min); Encapsulate(b.max); }
        public void Expand(float amount) { extentsValue += Vector3.one * (amount * 0.5f); }
        public bool Contains(Vector3 p)
        {
            Vector3 lo = min, hi = max;
            return p.x >= lo.x && p.x <= hi.x && p.y >= lo.y && p.y <= hi.y && p.z >= lo.z && p.z <= hi.z;
        }
        public bool Intersects(Bounds b)
        {
            return min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z;
        }
        public float SqrDistance(Vector3 p) { return (ClosestPoint(p) - p).sqrMagnitude; }
        public Vector3 ClosestPoint(Vector3 p) { return Vector3.Max(min, Vector3.Min(max, p)); }
        public bool IntersectRay(Ray ray) { return IntersectRay(ray, out _); }
        public bool IntersectRay(Ray ray, out float distance)
        {
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            Vector3 lo = min, hi = max, o = ray.origin, d = ray.direction;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-12f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) { distance = 0f; return false; }
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                if (t1 > t2) { var t = t1; t1 = t2; t2 = t; }
                tmin = Math.Max(tmin, t1);
                tmax = Math.Min(tmax, t2);
            }
            if (tmax < 0f || tmin > tmax) { distance = 0f; return false; }
            distance = tmin < 0f ? 0f : tmin;
            return true;
        }
        public override string ToString() { return "Center: " + centerValue + ", Extents: " + extentsValue; }
    }

    public struct Ray
    {
        Vector3 originValue, directionValue;
        public Ray(Vector3 origin, Vector3 direction) { originValue = origin; directionValue = direction.normalized; }
        public Vector3 origin { get { return originValue; } set { originValue = value; } }
        public Vector3 direction { get { return directionValue; } set { directionValue = value.normalized; } }
        public Vector3 GetPoint(float distance) { return originValue + directionValue * distance; }
        public override string ToString() { return "Origin: " + originValue + ", Dir: " + directionValue; }
    }

    public struct Plane
    {
        Vector3 normalValue;
        float distanceValue;

        public Plane(Vector3 inNormal, Vector3 inPoint) { normalValue = inNormal.normalized; distanceValue = -Vector3.Dot(normalValue, inPoint); }
        public Plane(Vector3 inNormal, float d) { normalValue = inNormal.normalized; distanceValue = d; }
        public Plane(Vector3 a, Vector3 b, Vector3 c) : this(Vector3.Cross(b - a, c - a), a) { }

        public Vector3 normal { get { return normalValue; } set { normalValue = value; } }
        public float distance { get { return distanceValue; } set { distanceValue = value; } }
        public float GetDistanceToPoint(Vector3 p) { return Vector3.Dot(normalValue, p) + distanceValue; }
        public bool GetSide(Vector3 p) { return GetDistanceToPoint(p) > 0f; }
        public Vector3 ClosestPointOnPlane(Vector3 p) { return p - normalValue * GetDistanceToPoint(p); }
        public bool Raycast(Ray ray, out float enter)
        {
            float vdot = Vector3.Dot(ray.direction, normalValue), ndot = -Vector3.Dot(ray.origin, normalValue) - distanceValue;
            if (Mathf.Approximately(vdot, 0f)) { enter = 0f; return false; }
            enter = ndot / vdot;
            return enter > 0f;
        }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) { rng = new System.Random(seed); }
        public static float value { get { return (float)rng.NextDouble(); } }
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        public static Vector2 insideUnitCircle { get { float a = Range(0f, Mathf.PI * 2f), r = Mathf.Sqrt(value); return new Vector2(Mathf.Cos(a) * r, Mathf.Sin(a) * r); } }
        public static Vector3 onUnitSphere { get { var v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); return v.sqrMagnitude < 1e-6f ? Vector3.up : v.normalized; } }
        public static Vector3 insideUnitSphere { get { return onUnitSphere * Mathf.Pow(value, 1f / 3f); } }
        public static Quaternion rotation { get { return Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f)); } }
    }

    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null };
        int mask;

        public int value { get { return mask; } set { mask = value; } }
        public static implicit operator int(LayerMask m) { return m.mask; }
        public static implicit operator LayerMask(int i) { return new LayerMask { mask = i }; }

        public static int NameToLayer(string layerName)
        {
            lock (names)
            {
                int i = names.IndexOf(layerName);
                if (i >= 0) return i;
                if (names.Count >= 32) return -1;
                names.Add(layerName);
                return names.Count - 1;
            }
        }
        public static string LayerToName(int layer) { lock (names) return layer >= 0 && layer < names.Count ? names[layer] ?? "" : ""; }
        public static int GetMask(params string[] layerNames)
        {
            int m = 0;
            foreach (var n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
            return m;
        }
    }
}
