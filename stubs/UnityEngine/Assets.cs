// Stand-in for the engine (UnityEngine): the asset classes (text, sprite, texture, material, shader, audio clip, font, mesh) as plain placeholders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        internal TextAsset(string text) { this.text = text; }
        public string text { get; }
        public override string ToString() { return text; }
    }

    public class Texture : Object
    {
        public int width { get; protected set; } = 2;
        public int height { get; protected set; } = 2;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        /// <summary>
        /// This returns true for any non-empty data without decoding it or resizing the texture,
        /// whereas Unity decodes PNG or JPG bytes, resizes the texture to the image and returns
        /// false for data it cannot read.
        /// </summary>
        public bool LoadImage(byte[] data, bool markNonReadable = false) { return data != null && data.Length > 0; }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture() { }
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
        public static RenderTexture active { get; set; }
    }

    public class Sprite : Object
    {
        public Rect rect { get; } = new Rect(0, 0, 2, 2);
        public Vector2 pivot { get; } = new Vector2(1, 1);
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        /// <summary>
        /// Any name gives a new shader here, whereas Unity's Shader.Find returns null when no
        /// shader of that name exists.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
        public static int PropertyToID(string name) { lock (ids) { if (!ids.TryGetValue(name, out var id)) ids[name] = id = ids.Count + 1; return id; } }
        public static void SetGlobalFloat(string name, float value) { }
    }

    public class Material : Object
    {
        public Material(Shader shader) { name = shader?.name; }
        /// <summary>
        /// These setters do nothing here, so nothing is stored on the material, unlike Unity, which
        /// keeps each value for rendering.
        /// </summary>
        public void SetColor(string name, Color value) { }
        public void SetFloat(string name, float value) { }
        public void SetVector(int nameID, Vector4 value) { }
    }

    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public class Font : Object
    {
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Vector2[] uv2 { get; set; } = new Vector2[0];
        public Color[] colors { get; set; } = new Color[0];
        public int[] triangles { get; set; } = new int[0];
        public Bounds bounds { get; set; }
        public void Clear() { vertices = new Vector3[0]; normals = new Vector3[0]; uv = new Vector2[0]; uv2 = new Vector2[0]; colors = new Color[0]; triangles = new int[0]; bounds = new Bounds(); }
        public void MarkDynamic() { }
        public void SetVertices(List<Vector3> inVertices) { vertices = inVertices.ToArray(); }
        public void SetTriangles(List<int> triangles, int submesh) { this.triangles = triangles.ToArray(); }
        /// <summary>
        /// Only channel 0 is kept here and other channels are dropped, whereas Unity stores channel
        /// 1 in uv2 and further channels in their own sets.
        /// </summary>
        public void SetUVs(int channel, List<Vector2> uvs) { if (channel == 0) uv = uvs.ToArray(); }
        public void SetColors(List<Color32> inColors) { colors = inColors.ConvertAll(c => (Color)c).ToArray(); }
        public void RecalculateNormals()
        {
            var n = new Vector3[vertices.Length];
            for (int i = 0; i + 2 < triangles.Length; i += 3)
            {
                var f = Vector3.Cross(vertices[triangles[i + 1]] - vertices[triangles[i]], vertices[triangles[i + 2]] - vertices[triangles[i]]);
                n[triangles[i]] += f; n[triangles[i + 1]] += f; n[triangles[i + 2]] += f;
            }
            normals = Array.ConvertAll(n, v => v.normalized);
        }
        public void RecalculateBounds()
        {
            if (vertices.Length == 0) { bounds = new Bounds(); return; }
            var b = new Bounds(vertices[0], Vector3.zero);
            foreach (var v in vertices) b.Encapsulate(v);
            bounds = b;
        }
    }
}
