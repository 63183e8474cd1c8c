// Stand-in for UnityEngine rendering types (Unity engine): Camera, Renderer, MeshRenderer, SkinnedMeshRenderer,
// LineRenderer, Mesh, Material, Shader, Texture, Texture2D, RenderTexture, ParticleSystem. Nothing is drawn.
namespace UnityEngine
{
    public enum CameraClearFlags
    {
        Skybox = 1,
        Color = 2,
        SolidColor = 2,
        Depth = 3,
    }

    public enum RenderTextureFormat
    {
        ARGB32 = 0,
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

        // The first enabled camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (Camera c in Object.FindObjectsOfType<Camera>())
                    if (c.enabled && c.tag == "MainCamera") return c;
                return null;
            }
        }

        /// <summary>
        /// Draws nothing here, whereas Unity's Camera.Render renders the camera's view immediately.
        /// </summary>
        public void Render() { }
    }

    public class Mesh : Object
    {
    }

    public class Shader : Object
    {
        /// <summary>
        /// Always returns a new Shader, even for an unknown name, where Unity's Shader.Find returns
        /// null.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Material(Shader shader) { }

        public void SetTextureOffset(string propertyName, Vector2 offset) { }
    }

    public class Texture : Object
    {
        internal Texture(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public int width { get; }
        public int height { get; }
    }

    public class Texture2D : Texture
    {
        Texture2D(int width, int height) : base(width, height) { }

        // A blank texture; a PNG file's header gives the size, else 1x1.
        internal static Texture2D Placeholder(byte[] file)
        {
            bool png = file.Length >= 24 && file[1] == 'P' && file[2] == 'N' && file[3] == 'G';
            return png
                ? new Texture2D(file[16] << 24 | file[17] << 16 | file[18] << 8 | file[19], file[20] << 24 | file[21] << 16 | file[22] << 8 | file[23])
                : new Texture2D(1, 1);
        }

        /// <summary>
        /// Always returns default (all channels 0), whereas Unity returns the texture's pixel
        /// colour.
        /// </summary>
        public Color GetPixel(int x, int y) => default;
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : base(width, height) { }

        public void Release() { }
    }

    public class Renderer : Component
    {
        public Material material { set => materials = new[] { value }; }

        public Material[] materials { get; set; } = new Material[0];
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
        public void SetColors(Color start, Color end) { }
        public void SetWidth(float start, float end) { }
        public void SetVertexCount(int count) { }
        public void SetPosition(int index, Vector3 position) { }
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission { get; set; } = true;
    }
}
