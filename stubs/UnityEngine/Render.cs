// Stand-in for Unity: what is drawn keeps its state (materials, textures, meshes) but nothing is rendered.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        /// <summary>
        /// This stub always gives a new shader with the given name, unlike Unity, which returns
        /// null when no shader of that name is found.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Shader shader;
        public Texture mainTexture;
        internal Color color = new Color(1, 1, 1, 1);
        internal readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        internal readonly Dictionary<string, Vector2> textureScales = new Dictionary<string, Vector2>();
        public Material() { }
        internal Material(Material m)
        {
            name = m.name; shader = m.shader; mainTexture = m.mainTexture; color = m.color;
            foreach (var kv in m.textures) textures[kv.Key] = kv.Value;
            foreach (var kv in m.textureScales) textureScales[kv.Key] = kv.Value;
        }
        /// <summary>
        /// This stub keeps only the _Color property and ignores any other name, unlike Unity, which
        /// stores a color under any property name.
        /// </summary>
        public void SetColor(string propertyName, Color value) { if (propertyName == "_Color") color = value; }
        public void SetTexture(string propertyName, Texture value)
        {
            textures[propertyName] = value;
            if (propertyName == "_MainTex") mainTexture = value;
        }
        public void SetTextureScale(string propertyName, Vector2 value) => textureScales[propertyName] = value;
    }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    public enum TextureFormat { DXT1 }

    public class Texture2D : Texture
    {
        readonly Color[] pixels;
        public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
        /// <summary>
        /// The format, mip chain and linear arguments are ignored in this stub.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain, bool linear) : this(width, height) { }
        public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color; }
        public void Apply() { }
    }

    public class Sprite : Object { }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
        public Vector2[] uv = new Vector2[0];
        public Vector3[] normals = new Vector3[0];
        public void RecalculateBounds() { }
    }

    public class MeshFilter : Component
    {
        Mesh m;
        public Mesh mesh { get => m ??= new Mesh(); set => m = value; }
        internal override void CopyTo(Component clone) => ((MeshFilter)clone).m = m;
    }

    public class Renderer : Component
    {
        Material m;
        public bool castShadows = true;
        public Material material { get => m ??= new Material(); set => m = value; }
        internal override void CopyTo(Component clone)
        {
            Renderer r = (Renderer)clone;
            r.m = m == null ? null : new Material(m);
            r.castShadows = castShadows;
        }
    }

    public class MeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text = "";
        internal override void CopyTo(Component clone) => ((TextMesh)clone).text = text;
    }

    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        public bool orthographic;
        public float orthographicSize = 5;
        internal float fieldOfView = 60;

        public static Camera main
        {
            get
            {
                // This stub gives the first enabled camera on any live object, unlike Unity, which
                // only considers cameras tagged MainCamera.
                foreach (GameObject go in Player.objects)
                    if (!go.destroyed && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }

        void Frame(out float px, out float py, out float pw, out float ph, out float tanY)
        {
            px = rect.x * Screen.width; py = rect.y * Screen.height;
            pw = rect.width * Screen.width; ph = rect.height * Screen.height;
            tanY = (float)Math.Tan(fieldOfView * Math.PI / 360);
        }

        // The ray through a screen pixel (from the bottom left), through the camera's rect.
        public Ray ScreenPointToRay(Vector3 position)
        {
            Frame(out float px, out float py, out float pw, out float ph, out float tanY);
            float nx = (position.x - px) / pw * 2 - 1, ny = (position.y - py) / ph * 2 - 1, aspect = pw / ph;
            Quaternion q = transform.rotation;
            if (orthographic)
                return new Ray(transform.position + q * new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, 0), q * Vector3.forward);
            return new Ray(transform.position, q * new Vector3(nx * tanY * aspect, ny * tanY, 1));
        }

        internal Vector3 WorldToScreenPoint(Vector3 world)
        {
            Frame(out float px, out float py, out float pw, out float ph, out float tanY);
            Vector3 c = transform.rotation.Inverse() * (world - transform.position);
            float aspect = pw / ph, nx, ny;
            if (orthographic) { nx = c.x / (orthographicSize * aspect); ny = c.y / orthographicSize; }
            else { nx = c.x / (c.z * tanY * aspect); ny = c.y / (c.z * tanY); }
            return new Vector3(px + (nx + 1) / 2 * pw, py + (ny + 1) / 2 * ph, c.z);
        }

        internal override void CopyTo(Component clone)
        {
            Camera c = (Camera)clone;
            c.rect = rect; c.orthographic = orthographic; c.orthographicSize = orthographicSize; c.fieldOfView = fieldOfView;
        }
    }
}
