// Stand-in for the Unity engine (UnityEngine): renderers, materials, shaders, textures and meshes.
// Written from the game's callers. Nothing is drawn; each object keeps the values the game sets and
// reads back. Texture2D.EncodeToPNG writes a real, blank PNG of the texture's size.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Renderer : Component
    {
        bool m_Enabled = true;
        Material m_Shared = new Material(Shader.Find("Diffuse"));
        bool m_OwnMaterial;

        public bool enabled { get => m_Enabled; set => m_Enabled = value; }

        public Material sharedMaterial { get => m_Shared; set { m_Shared = value; m_OwnMaterial = false; } }
        // The first read of material gives this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                // The copy keeps the shared material's name, where Unity's copy adds " (Instance)"
                // to it.
                if (!m_OwnMaterial && m_Shared != null) { m_Shared = new Material(m_Shared); m_OwnMaterial = true; }
                return m_Shared;
            }
            set => sharedMaterial = value;
        }
    }

    public class LineRenderer : Renderer
    {
        public bool useWorldSpace = true;
        public Color startColor = Color.white, endColor = Color.white;
        public float startWidth = 1f, endWidth = 1f;
        Vector3[] m_Positions = new Vector3[0];

        public int positionCount { get => m_Positions.Length; set => Array.Resize(ref m_Positions, value); }
        public void SetVertexCount(int count) => positionCount = count;
        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetPosition(int index, Vector3 position) => m_Positions[index] = position;
        public Vector3 GetPosition(int index) => m_Positions[index];
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();
        /// <summary>
        /// Gives a shader for any name, made on first request and reused after, so it never returns
        /// null as Unity does for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name)
        {
            if (!found.TryGetValue(name, out Shader s)) found[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Shader shader;
        public int renderQueue = 2000;

        public Material(Shader shader) { this.shader = shader; name = ""; }
        public Material(Material source)
        {
            shader = source.shader; renderQueue = source.renderQueue; name = source.name;
            foreach (var kv in source.props) props[kv.Key] = kv.Value;
        }
        internal override Object CloneAsset() => new Material(this);

        T Get<T>(string n, T def) => props.TryGetValue(n, out object v) && v is T t ? t : def;
        public void SetFloat(string n, float v) => props[n] = v;
        public void SetColor(string n, Color v) => props[n] = v;
        public void SetVector(string n, Vector4 v) => props[n] = v;
        public Color GetColor(string n) => Get(n, Color.white);
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
    }

    public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7 }

    public class Texture : Object
    {
        internal int m_Width, m_Height;
        public virtual int width { get => m_Width; set => m_Width = value; }
    }

    public class Texture2D : Texture
    {
        public TextureFormat format { get; private set; }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            m_Width = width; m_Height = height; this.format = format; name = "";
        }

        // There is no frame buffer to read, so the pixels stay blank.
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }

        // Takes the size from a PNG header; other data leaves the texture as it is.
        public bool LoadImage(byte[] data)
        {
            // JPEG data is refused here, though Unity loads JPEG as well.
            if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            m_Width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            m_Height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            format = data[25] == 2 ? TextureFormat.RGB24 : TextureFormat.RGBA32;
            return true;
        }

        public byte[] EncodeToPNG()
        {
            bool rgb = format == TextureFormat.RGB24 || format == TextureFormat.RGB565;
            // Every row is filter byte 0 followed by zero samples, so the image is all black
            // (transparent for RGBA) rather than the texture's pixels as Unity encodes them; a
            // zero size is written as 1.
            int w = Math.Max(1, m_Width), h = Math.Max(1, m_Height), row = 1 + w * (rgb ? 3 : 4);
            var png = new MemoryStream();
            png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 });
            var ihdr = new byte[13];
            BigEndian(ihdr, 0, w); BigEndian(ihdr, 4, h);
            ihdr[8] = 8; ihdr[9] = (byte)(rgb ? 2 : 6);
            Chunk(png, "IHDR", ihdr);
            var idat = new MemoryStream();
            using (var z = new ZLibStream(idat, CompressionLevel.Optimal, true))
            {
                var blank = new byte[row];
                for (int y = 0; y < h; y++) z.Write(blank);
            }
            Chunk(png, "IDAT", idat.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void BigEndian(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var head = new byte[8];
            BigEndian(head, 0, data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            s.Write(head);
            s.Write(data);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= i < 8 ? head[i] : data[i - 8];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            var tail = new byte[4];
            BigEndian(tail, 0, (int)~crc);
            s.Write(tail);
        }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public int[] triangles = new int[0];
        public Mesh() { name = ""; }
        public void MarkDynamic() { }
    }

    public class MeshFilter : Component
    {
        Mesh m_Shared;
        bool m_Own;
        public Mesh sharedMesh { get => m_Shared; set { m_Shared = value; m_Own = false; } }
        // The first read of mesh gives this filter its own mesh (a new one when none is set).
        public Mesh mesh
        {
            get
            {
                // This copy takes only the name, vertices, uv and triangles, where Unity's
                // instance copies all the mesh data and adds " Instance" to the name.
                if (!m_Own)
                {
                    var m = new Mesh();
                    if (m_Shared != null) { m.name = m_Shared.name; m.vertices = (Vector3[])m_Shared.vertices.Clone(); m.uv = (Vector2[])m_Shared.uv.Clone(); m.triangles = (int[])m_Shared.triangles.Clone(); }
                    m_Shared = m; m_Own = true;
                }
                return m_Shared;
            }
            set => sharedMesh = value;
        }
    }
}
