// Stand-in for the engine (UnityEngine): RectTransform (anchors, pivot, size; the rect follows the parent's rect).
using System;

namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public enum Edge { Left, Right, Top, Bottom }
        public enum Axis { Horizontal, Vertical }

        Vector2 anchorMinValue = new Vector2(0.5f, 0.5f), anchorMaxValue = new Vector2(0.5f, 0.5f), sizeDeltaValue = new Vector2(100f, 100f), pivotValue = new Vector2(0.5f, 0.5f);

        public Vector2 anchorMin { get { return anchorMinValue; } set { anchorMinValue = value; } }
        public Vector2 anchorMax { get { return anchorMaxValue; } set { anchorMaxValue = value; } }
        public Vector2 sizeDelta { get { return sizeDeltaValue; } set { sizeDeltaValue = value; } }
        public Vector2 pivot { get { return pivotValue; } set { pivotValue = value; } }
        public Vector2 anchoredPosition
        {
            get { var p = localPosition - (Vector3)AnchorReference(); return new Vector2(p.x, p.y); }
            set { var r = AnchorReference(); localPosition = new Vector3(value.x + r.x, value.y + r.y, localPosition.z); }
        }
        public Vector3 anchoredPosition3D
        {
            get { var a = anchoredPosition; return new Vector3(a.x, a.y, localPosition.z); }
            set { anchoredPosition = value; localPosition = new Vector3(localPosition.x, localPosition.y, value.z); }
        }

        Vector2 ParentSize() { return parent is RectTransform p ? p.rect.size : Vector2.zero; }
        Vector2 ParentPivotOffset() { return parent is RectTransform p ? Vector2.Scale(p.pivot, p.rect.size) : Vector2.zero; }

        Vector2 AnchorReference()
        {
            var a = new Vector2(Mathf.LerpUnclamped(anchorMinValue.x, anchorMaxValue.x, pivotValue.x), Mathf.LerpUnclamped(anchorMinValue.y, anchorMaxValue.y, pivotValue.y));
            return Vector2.Scale(a, ParentSize()) - ParentPivotOffset();
        }

        public Rect rect
        {
            get
            {
                var size = Vector2.Scale(anchorMaxValue - anchorMinValue, ParentSize()) + sizeDeltaValue;
                return new Rect(-pivotValue.x * size.x, -pivotValue.y * size.y, size.x, size.y);
            }
        }

        public Vector2 offsetMin
        {
            get { return anchoredPosition - Vector2.Scale(sizeDeltaValue, pivotValue); }
            set { var d = value - offsetMin; sizeDeltaValue -= d; anchoredPosition += Vector2.Scale(d, Vector2.one - pivotValue); }
        }
        public Vector2 offsetMax
        {
            get { return anchoredPosition + Vector2.Scale(sizeDeltaValue, Vector2.one - pivotValue); }
            set { var d = value - offsetMax; sizeDeltaValue += d; anchoredPosition += Vector2.Scale(d, pivotValue); }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            var s = sizeDeltaValue;
            int i = (int)axis;
            s[i] = size - ParentSize()[i] * (anchorMaxValue[i] - anchorMinValue[i]);
            sizeDeltaValue = s;
        }

        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            int axis = edge == Edge.Top || edge == Edge.Bottom ? 1 : 0;
            bool end = edge == Edge.Top || edge == Edge.Right;
            var amin = anchorMinValue; var amax = anchorMaxValue;
            amin[axis] = amax[axis] = end ? 1 : 0;
            anchorMinValue = amin; anchorMaxValue = amax;
            var sd = sizeDeltaValue; sd[axis] = size; sizeDeltaValue = sd;
            var ap = anchoredPosition;
            ap[axis] = end ? -inset - size * (1 - pivotValue[axis]) : inset + size * pivotValue[axis];
            anchoredPosition = ap;
        }

        public void GetLocalCorners(Vector3[] corners)
        {
            var r = rect;
            corners[0] = new Vector3(r.xMin, r.yMin);
            corners[1] = new Vector3(r.xMin, r.yMax);
            corners[2] = new Vector3(r.xMax, r.yMax);
            corners[3] = new Vector3(r.xMax, r.yMin);
        }
        public void GetWorldCorners(Vector3[] corners)
        {
            GetLocalCorners(corners);
            for (int i = 0; i < 4; i++) corners[i] = TransformPoint(corners[i]);
        }

        public void ForceUpdateRectTransforms() { }
    }
}
