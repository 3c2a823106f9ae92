// Stand-in for the engine (UnityEngine): Gizmos and Profiler (draw and sample nothing), NavMesh (the loaded scene's
// baked triangulation, as the code building the scene sets it; empty without one), AssetBundle (no bundle content) and
// ISerializationCallbackReceiver.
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
        // The loaded scene's baked nav mesh: set by the code that builds the scene, emptied with the world.
        public static NavMeshTriangulation Triangulation = Empty();

        internal static NavMeshTriangulation Empty() { return new NavMeshTriangulation { vertices = new Vector3[0], indices = new int[0] }; }

        public static NavMeshTriangulation CalculateTriangulation()
        {
            return Triangulation;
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
