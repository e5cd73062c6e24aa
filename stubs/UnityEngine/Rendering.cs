// Stands in for the Unity engine (the host, not rebuilt here): renderers, materials, textures and audio
// only keep what a script sets; nothing is drawn or played.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum FilterMode { Point, Bilinear }

    public enum TextureWrapMode { Repeat, Clamp }

    public class Texture : Object
    {
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Clamp;
    }

    public class Texture2D : Texture
    {
        Color[] pixels;

        public Texture2D(int width, int height) { pixels = new Color[width * height]; }

        public void SetPixels(Color[] colors) { SetPixels(colors, 0); }

        public void SetPixels(Color[] colors, int miplevel) { pixels = (Color[])colors.Clone(); }

        public Color[] GetPixels() { return (Color[])pixels.Clone(); }

        public void Apply(bool updateMipmaps) { }
    }

    public sealed class Shader : Object
    {
        /// <summary>
        /// Returns a new shader for any name, unlike Unity, which returns null for a shader it
        /// cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public Material(Shader shader) { }

        public Color color { get; set; } = Color.white;

        public void SetTexture(string name, Texture value) { textures[name] = value; }

        public Texture GetTexture(string name) { return textures.TryGetValue(name, out Texture t) ? t : null; }

        public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }

        public Vector2 GetTextureOffset(string name) { return offsets.TryGetValue(name, out Vector2 v) ? v : new Vector2(0f, 0f); }
    }

    public class Renderer : Component
    {
        [SerializeField] Material m_Material;

        /// <summary>
        /// This stub hands back the stored material itself, so renderers given the same one share
        /// it. Unity's getter instead makes a per-renderer copy on first use.
        /// </summary>
        public Material material { get { return m_Material; } set { m_Material = value; } }
    }

    public class SpriteRenderer : Renderer
    {
        [SerializeField] Color m_Color = Color.white;

        public Color color { get { return m_Color; } set { m_Color = value; } }
    }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[0];

        public int positionCount { get { return points.Length; } }

        public void SetWidth(float start, float end) { }

        public void SetVertexCount(int count) { System.Array.Resize(ref points, count); }

        public void SetPositions(Vector3[] positions) { System.Array.Copy(positions, points, System.Math.Min(positions.Length, points.Length)); }

        public Vector3 GetPosition(int index) { return points[index]; }
    }

    public class AudioSource : Behaviour
    {
        [SerializeField] float m_Volume = 1f;

        public float volume { get { return m_Volume; } set { m_Volume = value; } }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            // Returns true for any name, unlike Unity, which returns false when the mixer exposes
            // no such parameter.
            return true;
        }

        public bool GetFloat(string name, out float value) { return values.TryGetValue(name, out value); }
    }
}
