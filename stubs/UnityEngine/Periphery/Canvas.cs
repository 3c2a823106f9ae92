// Stand-in for the engine (UnityEngine): Canvas, CanvasGroup, CanvasRenderer and RectTransformUtility (nothing is drawn).
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
        public float scaleFactor { get; set; } = 1f;
        public Rect pixelRect { get { return new Rect(0f, 0f, Screen.width, Screen.height); } }
        public bool isRootCanvas { get { return transform.parent == null || transform.parent.GetComponentInParent<Canvas>() == null; } }

        /// <summary>
        /// Empty body here, so pending layouts are never rebuilt by it, unlike Unity, where this
        /// call forces every canvas to update its layout first.
        /// </summary>
        public static void ForceUpdateCanvases() { }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool blocksRaycasts { get; set; } = true;
        public bool interactable { get; set; } = true;
    }

    public sealed class CanvasRenderer : Component
    {
        Color color = Color.white;

        public void SetAlpha(float alpha) { color.a = alpha; }
        public float GetAlpha() { return color.a; }
        public void SetColor(Color c) { color = c; }
    }

    public static class RectTransformUtility
    {
        // The rectangle's plane hit by the ray through the screen point; without a camera (overlay canvas) the
        // screen point is a world point.
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = screenPoint;
            if (cam == null) return true;
            Ray ray = cam.ScreenPointToRay(screenPoint);
            Plane plane = new Plane(rect.rotation * Vector3.back, rect.position);
            float enter;
            if (!plane.Raycast(ray, out enter)) return false;
            worldPoint = ray.GetPoint(enter);
            return true;
        }

        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            Vector3 world;
            if (!ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out world)) return false;
            localPoint = rect.InverseTransformPoint(world);
            return true;
        }
    }
}
