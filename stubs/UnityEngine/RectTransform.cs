// Stand-in for the engine (UnityEngine): RectTransform (anchors, pivot, size; the rect follows the parent's rect).
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public enum Edge { Left, Right, Top, Bottom }

        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

        Vector2 ParentSize() { return parent is RectTransform p ? p.rect.size : Vector2.zero; }

        Vector2 AnchorReference()
        {
            var a = anchorMin + Vector2.Scale(anchorMax - anchorMin, pivot);
            var parentPivot = parent is RectTransform p ? Vector2.Scale(p.pivot, p.rect.size) : Vector2.zero;
            return Vector2.Scale(a, ParentSize()) - parentPivot;
        }

        /// <summary>
        /// Only localPosition is stored, so a later change to the parent's rect or to these anchors
        /// shifts anchoredPosition and leaves the object where it was. Unity keeps anchoredPosition
        /// and moves the object.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { var p = localPosition - (Vector3)AnchorReference(); return new Vector2(p.x, p.y); }
            set { var r = AnchorReference(); localPosition = new Vector3(value.x + r.x, value.y + r.y, localPosition.z); }
        }

        public Rect rect
        {
            get
            {
                var size = Vector2.Scale(anchorMax - anchorMin, ParentSize()) + sizeDelta;
                return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
            }
        }

        public Vector2 offsetMin
        {
            get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
            set { var d = value - offsetMin; sizeDelta -= d; anchoredPosition += Vector2.Scale(d, Vector2.one - pivot); }
        }
        public Vector2 offsetMax
        {
            get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); }
            set { var d = value - offsetMax; sizeDelta += d; anchoredPosition += Vector2.Scale(d, pivot); }
        }

        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            int axis = edge == Edge.Top || edge == Edge.Bottom ? 1 : 0;
            bool end = edge == Edge.Top || edge == Edge.Right;
            Vector2 amin = anchorMin, amax = anchorMax, sd = sizeDelta;
            amin[axis] = amax[axis] = end ? 1 : 0;
            sd[axis] = size;
            anchorMin = amin; anchorMax = amax; sizeDelta = sd;
            var ap = anchoredPosition;
            ap[axis] = end ? -inset - size * (1 - pivot[axis]) : inset + size * pivot[axis];
            anchoredPosition = ap;
        }
    }
}
