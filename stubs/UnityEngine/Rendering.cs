// Stand-in for UnityEngine rendering types (Unity engine): Camera, Renderer, MeshRenderer, SkinnedMeshRenderer,
// LineRenderer, Mesh, Material, Shader, Texture, Texture2D, RenderTexture, ParticleSystem. Nothing is drawn;
// the values are kept.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CameraClearFlags
    {
        Skybox = 1,
        Color = 2,
        SolidColor = 2,
        Depth = 3,
        Nothing = 4,
    }

    public enum RenderTextureFormat
    {
        ARGB32 = 0,
        Depth = 1,
        ARGBHalf = 2,
        Default = 7,
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public int cullingMask = -1;
        public float depth;
        public float farClipPlane = 1000f;
        public float nearClipPlane = 0.3f;
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public RenderTexture targetTexture;

        // The first enabled camera tagged or named MainCamera, else the first enabled camera.
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (Camera c in Object.FindObjectsOfType<Camera>())
                {
                    if (!c.enabled) continue;
                    if (c.CompareTag("MainCamera") || c.name == "MainCamera" || c.name == "Main Camera") return c;
                    first ??= c;
                }
                return first;
            }
        }

        public void Render() { }
    }

    public class Mesh : Object
    {
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_byName = new Dictionary<string, Shader>();

        public static Shader Find(string name)
        {
            if (!s_byName.TryGetValue(name, out Shader shader) || shader == null)
                s_byName[name] = shader = new Shader { name = name };
            return shader;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Vector2> m_offsets = new Dictionary<string, Vector2>();

        public Shader shader;
        public Color color = Color.white;
        public Texture mainTexture;

        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source)
        {
            shader = source.shader;
            color = source.color;
            mainTexture = source.mainTexture;
            foreach (var pair in source.m_offsets) m_offsets[pair.Key] = pair.Value;
            name = source.name;
        }

        public void SetTextureOffset(string propertyName, Vector2 offset) => m_offsets[propertyName] = offset;
        public Vector2 GetTextureOffset(string propertyName) => m_offsets.TryGetValue(propertyName, out Vector2 v) ? v : Vector2.zero;
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        // A blank texture; a PNG file's header gives the size, else 1x1.
        internal static Texture2D Placeholder(byte[] file)
        {
            bool png = file.Length >= 24 && file[1] == 'P' && file[2] == 'N' && file[3] == 'G';
            return png
                ? new Texture2D(file[16] << 24 | file[17] << 16 | file[18] << 8 | file[19], file[20] << 24 | file[21] << 16 | file[22] << 8 | file[23])
                : new Texture2D(1, 1);
        }

        public Color GetPixel(int x, int y) => Color.clear;
    }

    public class RenderTexture : Texture
    {
        public int depth;
        public RenderTextureFormat format;

        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
            this.format = format;
        }
    }

    public class Renderer : Component
    {
        Material[] m_materials = new Material[0];

        public bool enabled { get; set; } = true;

        public Material material
        {
            get
            {
                if (m_materials.Length == 0) m_materials = new[] { new Material((Shader)null) };
                return m_materials[0];
            }
            set
            {
                if (m_materials.Length == 0) m_materials = new Material[1];
                m_materials[0] = value;
            }
        }

        public Material sharedMaterial { get => material; set => material = value; }

        public Material[] materials { get => m_materials; set => m_materials = value ?? new Material[0]; }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Transform[] bones = new Transform[0];
        public Mesh sharedMesh;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] m_positions = new Vector3[0];

        public Color startColor = Color.white, endColor = Color.white;
        public float startWidth = 1f, endWidth = 1f;

        public int positionCount => m_positions.Length;

        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetVertexCount(int count) => Array.Resize(ref m_positions, count);
        public void SetPosition(int index, Vector3 position) => m_positions[index] = position;
        public Vector3 GetPosition(int index) => m_positions[index];
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission { get; set; } = true;
    }
}
