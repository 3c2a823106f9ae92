// Stand-in for the engine (UnityEngine): Rect.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Rect : IEquatable<Rect>
    {
        float xValue, yValue, widthValue, heightValue;

        public Rect(float x, float y, float width, float height) { xValue = x; yValue = y; widthValue = width; heightValue = height; }
        public Rect(Vector2 position, Vector2 size) : this(position.x, position.y, size.x, size.y) { }
        public Rect(Rect source) : this(source.x, source.y, source.width, source.height) { }

        public static Rect zero { get { return new Rect(0, 0, 0, 0); } }
        public static Rect MinMaxRect(float xmin, float ymin, float xmax, float ymax) { return new Rect(xmin, ymin, xmax - xmin, ymax - ymin); }

        public float x { get { return xValue; } set { xValue = value; } }
        public float y { get { return yValue; } set { yValue = value; } }
        public float width { get { return widthValue; } set { widthValue = value; } }
        public float height { get { return heightValue; } set { heightValue = value; } }
        public Vector2 position { get { return new Vector2(xValue, yValue); } set { xValue = value.x; yValue = value.y; } }
        public Vector2 size { get { return new Vector2(widthValue, heightValue); } set { widthValue = value.x; heightValue = value.y; } }
        public Vector2 center { get { return new Vector2(xValue + widthValue / 2f, yValue + heightValue / 2f); } set { xValue = value.x - widthValue / 2f; yValue = value.y - heightValue / 2f; } }
        public Vector2 min { get { return new Vector2(xMin, yMin); } set { xMin = value.x; yMin = value.y; } }
        public Vector2 max { get { return new Vector2(xMax, yMax); } set { xMax = value.x; yMax = value.y; } }
        public float xMin { get { return Math.Min(xValue, xValue + widthValue); } set { float m = xMax; xValue = value; widthValue = m - value; } }
        public float yMin { get { return Math.Min(yValue, yValue + heightValue); } set { float m = yMax; yValue = value; heightValue = m - value; } }
        public float xMax { get { return Math.Max(xValue, xValue + widthValue); } set { widthValue = value - xValue; } }
        public float yMax { get { return Math.Max(yValue, yValue + heightValue); } set { heightValue = value - yValue; } }

        public bool Contains(Vector2 p) { return p.x >= xMin && p.x < xMax && p.y >= yMin && p.y < yMax; }
        public bool Contains(Vector3 p) { return Contains((Vector2)p); }
        public bool Overlaps(Rect o) { return o.xMax > xMin && o.xMin < xMax && o.yMax > yMin && o.yMin < yMax; }
        public static Vector2 NormalizedToPoint(Rect r, Vector2 n) { return new Vector2(Mathf.Lerp(r.x, r.xMax, n.x), Mathf.Lerp(r.y, r.yMax, n.y)); }
        public static Vector2 PointToNormalized(Rect r, Vector2 p) { return new Vector2(Mathf.InverseLerp(r.x, r.xMax, p.x), Mathf.InverseLerp(r.y, r.yMax, p.y)); }

        public static bool operator ==(Rect a, Rect b) { return a.Equals(b); }
        public static bool operator !=(Rect a, Rect b) { return !a.Equals(b); }
        public bool Equals(Rect o) { return xValue.Equals(o.xValue) && yValue.Equals(o.yValue) && widthValue.Equals(o.widthValue) && heightValue.Equals(o.heightValue); }
        public override bool Equals(object o) { return o is Rect r && Equals(r); }
        public override int GetHashCode() { return xValue.GetHashCode() ^ (widthValue.GetHashCode() << 2) ^ (yValue.GetHashCode() >> 2) ^ (heightValue.GetHashCode() >> 1); }
        public override string ToString() { return string.Format("(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", xValue, yValue, widthValue, heightValue); }
    }
}
