// Stand-in for the engine (UnityEngine): Gizmos and Profiler (draw and sample nothing), NavMesh (no baked nav mesh:
// an empty triangulation), AssetBundle (no bundle content) and ISerializationCallbackReceiver.
namespace UnityEngine
{
    public static class Gizmos
    {
        public static void DrawSphere(Vector3 center, float radius) { }
    }

    public static class Profiler
    {
        public static int maxNumberOfSamplesPerFrame { get; set; }
    }

    public struct NavMeshTriangulation
    {
        public Vector3[] vertices;
        public int[] indices;
    }

    public static class NavMesh
    {
        public static NavMeshTriangulation CalculateTriangulation()
        {
            return new NavMeshTriangulation { vertices = new Vector3[0], indices = new int[0] };
        }
    }

    public sealed class AssetBundle : Object
    {
        public Object mainAsset { get { return null; } }

        public static AssetBundle LoadFromMemory(byte[] binary) { return new AssetBundle(); }
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }
}

namespace UnityEngine.Assertions
{
    public static class Assert
    {
    }
}
