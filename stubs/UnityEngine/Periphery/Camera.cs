// Stand-in for the engine (UnityEngine): Camera, a perspective projection onto the fixed Screen (renders nothing).
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        // The first enabled camera tagged MainCamera on an active object.
        public static Camera main
        {
            get
            {
                foreach (var c in FindObjectsOfType<Camera>()) if (c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public RenderTexture targetTexture { get; set; }
        public int pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
        public int pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }
        public float aspect { get { return (float)pixelWidth / pixelHeight; } }

        public void Render() { }
        public void SetReplacementShader(Shader shader, string replacementTag) { }

        float TanHalfFov { get { return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

        // x, y in pixels from the bottom left; z is the distance along the view direction.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float t = TanHalfFov, z = local.z;
            if (Mathf.Abs(z) < 1e-6f) z = 1e-6f;
            return new Vector3(0.5f + 0.5f * local.x / (z * t * aspect), 0.5f + 0.5f * local.y / (z * t), local.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z);
        }

        // The ray from the near plane through the viewport point.
        public Ray ViewportPointToRay(Vector3 position)
        {
            float t = TanHalfFov;
            Vector3 dir = transform.rotation * new Vector3((position.x * 2f - 1f) * t * aspect, (position.y * 2f - 1f) * t, 1f);
            return new Ray(transform.position + dir * nearClipPlane, dir.normalized);
        }

        public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }
    }
}
