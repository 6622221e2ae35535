// Stand-in for the Unity engine: renderers, materials, shaders, textures, sprites and meshes that keep their values and draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4,
        DXT1 = 10
    }

    public enum SpriteDrawMode
    {
        Simple = 0,
        Sliced = 1,
        Tiled = 2
    }

    public class Shader : Object
    {
        private static readonly Dictionary<string, int> Ids = new Dictionary<string, int>();
        private static readonly Dictionary<string, Shader> Found = new Dictionary<string, Shader>();
        private static readonly Dictionary<int, float> GlobalFloats = new Dictionary<int, float>();

        public static int PropertyToID(string name)
        {
            if (!Ids.TryGetValue(name, out int id))
            {
                id = Ids.Count + 1;
                Ids[name] = id;
            }
            return id;
        }

        public static Shader Find(string name)
        {
            // Unknown names get a new shader here, so this never returns null, unlike Unity, which
            // returns null for a shader it cannot find.
            if (!Found.TryGetValue(name, out Shader shader))
            {
                shader = new Shader { name = name };
                Found[name] = shader;
            }
            return shader;
        }

        public static void SetGlobalFloat(string name, float value) => GlobalFloats[PropertyToID(name)] = value;

        public static void SetGlobalFloat(int nameID, float value) => GlobalFloats[nameID] = value;
    }

    public class ShaderVariantCollection : Object
    {
        /// <summary>
        /// Does nothing here, unlike Unity, which compiles the shader variants of the collection.
        /// </summary>
        public void WarmUp()
        {
        }
    }

    public class MaterialPropertyBlock
    {
        internal readonly Dictionary<int, object> Values = new Dictionary<int, object>();

        private T Get<T>(int id, T fallback) => Values.TryGetValue(id, out object v) && v is T t ? t : fallback;

        public void SetFloat(string name, float value) => Values[Shader.PropertyToID(name)] = value;
        public void SetFloat(int nameID, float value) => Values[nameID] = value;
        public float GetFloat(string name) => Get(Shader.PropertyToID(name), 0f);
        public float GetFloat(int nameID) => Get(nameID, 0f);
        public void SetInt(string name, int value) => Values[Shader.PropertyToID(name)] = (float)value;
        public void SetInt(int nameID, int value) => Values[nameID] = (float)value;
        public int GetInt(string name) => (int)GetFloat(name);
        public int GetInt(int nameID) => (int)GetFloat(nameID);
        public void SetColor(string name, Color value) => Values[Shader.PropertyToID(name)] = value;
        public void SetColor(int nameID, Color value) => Values[nameID] = value;
        public Color GetColor(string name) => Get(Shader.PropertyToID(name), default(Color));
        public Color GetColor(int nameID) => Get(nameID, default(Color));
        public void SetVector(string name, Vector4 value) => Values[Shader.PropertyToID(name)] = value;
        public void SetVector(int nameID, Vector4 value) => Values[nameID] = value;
        public void SetTexture(string name, Texture value) => Values[Shader.PropertyToID(name)] = value;
        public void SetTexture(int nameID, Texture value) => Values[nameID] = value;
        public Texture GetTexture(string name) => Get<Texture>(Shader.PropertyToID(name), null);
        public Texture GetTexture(int nameID) => Get<Texture>(nameID, null);

        public void Clear() => Values.Clear();
    }

    public class Material : Object
    {
        private readonly MaterialPropertyBlock _values = new MaterialPropertyBlock();
        private readonly HashSet<string> _keywords = new HashSet<string>();
        private readonly Dictionary<int, Vector2> _offsets = new Dictionary<int, Vector2>();

        public Shader shader;

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            if ((object)source == null)
                throw new ArgumentNullException(nameof(source));
            name = source.name;
            shader = source.shader;
            foreach (KeyValuePair<int, object> pair in source._values.Values)
                _values.Values[pair.Key] = pair.Value;
            _keywords.UnionWith(source._keywords);
            foreach (KeyValuePair<int, Vector2> pair in source._offsets)
                _offsets[pair.Key] = pair.Value;
        }

        public Color color
        {
            get => GetColor("_Color");
            set => SetColor("_Color", value);
        }

        public Texture mainTexture
        {
            get => GetTexture("_MainTex");
            set => SetTexture("_MainTex", value);
        }

        public void SetFloat(string name, float value) => _values.SetFloat(name, value);
        public void SetFloat(int nameID, float value) => _values.SetFloat(nameID, value);
        public float GetFloat(string name) => _values.GetFloat(name);
        public float GetFloat(int nameID) => _values.GetFloat(nameID);
        public void SetInt(string name, int value) => _values.SetInt(name, value);
        public void SetInt(int nameID, int value) => _values.SetInt(nameID, value);
        public int GetInt(string name) => _values.GetInt(name);
        public int GetInt(int nameID) => _values.GetInt(nameID);
        public void SetColor(string name, Color value) => _values.SetColor(name, value);
        public void SetColor(int nameID, Color value) => _values.SetColor(nameID, value);
        public Color GetColor(string name) => _values.GetColor(name);
        public Color GetColor(int nameID) => _values.GetColor(nameID);
        public void SetVector(string name, Vector4 value) => _values.SetVector(name, value);
        public void SetVector(int nameID, Vector4 value) => _values.SetVector(nameID, value);
        public void SetTexture(string name, Texture value) => _values.SetTexture(name, value);
        public void SetTexture(int nameID, Texture value) => _values.SetTexture(nameID, value);
        public Texture GetTexture(string name) => _values.GetTexture(name);
        public Texture GetTexture(int nameID) => _values.GetTexture(nameID);

        public void SetTextureOffset(int nameID, Vector2 value) => _offsets[nameID] = value;

        public void EnableKeyword(string keyword) => _keywords.Add(keyword);
        public void DisableKeyword(string keyword) => _keywords.Remove(keyword);
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        private static Texture2D _white;
        private static Texture2D _black;

        public TextureFormat format { get; private set; }

        public Texture2D(int width, int height)
            : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        /// <summary>
        /// mipChain is ignored and no mip levels are kept, unlike Unity, which builds a mip chain
        /// when it is true.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            format = textureFormat;
        }

        public static Texture2D whiteTexture => _white ?? (_white = new Texture2D(4, 4) { name = "white" });
        public static Texture2D blackTexture => _black ?? (_black = new Texture2D(4, 4) { name = "black" });

        private Color[] _pixels;

        // Pixels start clear and keep what SetPixel writes; outside reads clamp to the edge.
        public Color GetPixel(int x, int y)
        {
            if (_pixels == null || width <= 0 || height <= 0)
                return new Color(0f, 0f, 0f, 0f);
            return _pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= width || y >= height)
                return;
            if (_pixels == null || _pixels.Length != width * height)
                _pixels = new Color[width * height];
            _pixels[y * width + x] = color;
        }

        /// <summary>
        /// Leaves the pixels unchanged, unlike Unity, which copies the given rectangle of the
        /// active render target into this texture.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }
    }

    public static class ImageConversion
    {
        // Takes the size from a PNG header; the pixels themselves are not kept.
        public static bool LoadImage(this Texture2D tex, byte[] data)
        {
            // Only data with a PNG signature is read here, unlike Unity, which also loads JPG
            // data.
            if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != 0x50 || data[2] != 0x4E || data[3] != 0x47)
                return false;
            tex.width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            tex.height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }
    }

    public static class ScreenCapture
    {
        // Nothing is drawn, so no file is written.
        public static void CaptureScreenshot(string filename)
        {
        }

        public static void CaptureScreenshot(string filename, int superSize)
        {
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        public int depth;

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
        }
    }

    public class Sprite : Object
    {
        private Rect _rect;
        private Vector2 _pivot;
        private float _pixelsPerUnit = 100f;
        private Texture2D _texture;
        internal Vector2[] Vertices = new Vector2[0];
        internal Vector2[] UVs = new Vector2[0];
        internal ushort[] Triangles = new ushort[0];
        internal U2D.SpriteBone[] Bones = new U2D.SpriteBone[0];
        internal Vector3[] Positions = new Vector3[0];
        internal BoneWeight[] Weights = new BoneWeight[0];
        internal Matrix4x4[] BindPoses = new Matrix4x4[0];

        public Rect rect => _rect;
        public Vector2 pivot => _pivot;
        public Texture2D texture => _texture;
        /// <summary>
        /// vertices, uv and triangles stay empty for a sprite made by Create, unlike Unity, which
        /// generates a mesh for every sprite.
        /// </summary>
        public Vector2[] vertices => Vertices;
        public Vector2[] uv => UVs;
        public ushort[] triangles => Triangles;

        public Bounds bounds
        {
            get
            {
                var size = new Vector3(_rect.width / _pixelsPerUnit, _rect.height / _pixelsPerUnit, 0f);
                var center = new Vector3((_rect.width * 0.5f - _pivot.x) / _pixelsPerUnit, (_rect.height * 0.5f - _pivot.y) / _pixelsPerUnit, 0f);
                return new Bounds(center, size);
            }
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            return new Sprite
            {
                _texture = texture,
                _rect = rect,
                _pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height),
                _pixelsPerUnit = pixelsPerUnit,
                name = texture != null ? texture.name : string.Empty
            };
        }
    }

    public struct BoneWeight
    {
        public int boneIndex0;
        public int boneIndex1;
        public int boneIndex2;
        public int boneIndex3;
        public float weight0;
        public float weight1;
        public float weight2;
        public float weight3;
    }

    public class Mesh : Object
    {
        private List<Vector3> _vertices = new List<Vector3>();
        private int[] _triangles = new int[0];
        private Vector2[] _uv = new Vector2[0];

        /// <summary>
        /// A plain field here that nothing updates, unlike Unity, where assigning triangles
        /// recalculates the bounds from the vertices.
        /// </summary>
        public Bounds bounds;
        public Rendering.IndexFormat indexFormat;

        public Vector3[] vertices
        {
            get => _vertices.ToArray();
            set => _vertices = new List<Vector3>(value);
        }

        public int[] triangles
        {
            get => (int[])_triangles.Clone();
            set => _triangles = (int[])value.Clone();
        }

        public Vector2[] uv
        {
            get => (Vector2[])_uv.Clone();
            set => _uv = (Vector2[])value.Clone();
        }

        public void SetVertices(List<Vector3> inVertices) => _vertices = new List<Vector3>(inVertices);

        /// <summary>
        /// submesh is ignored and only one index list is kept, unlike Unity, which keeps a separate
        /// list for each submesh.
        /// </summary>
        public void SetTriangles(int[] inTriangles, int submesh) => _triangles = (int[])inTriangles.Clone();

        public void SetTriangles(List<int> inTriangles, int submesh) => _triangles = inTriangles.ToArray();

        /// <summary>
        /// topology and submesh are ignored and the indices simply replace the triangle list,
        /// unlike Unity, which records the topology for the submesh.
        /// </summary>
        public void SetIndices(int[] indices, MeshTopology topology, int submesh) => _triangles = (int[])indices.Clone();
        public void SetIndices(List<ushort> indices, MeshTopology topology, int submesh) => _triangles = indices.ConvertAll(i => (int)i).ToArray();

        public void SetUVs(int channel, List<Vector2> uvs)
        {
            // Only channel 0 is kept, unlike Unity, which stores the other UV channels too.
            if (channel == 0)
                _uv = uvs.ToArray();
        }

        public void Clear()
        {
            _vertices.Clear();
            _triangles = new int[0];
            _uv = new Vector2[0];
        }
    }

    public enum MeshTopology
    {
        Triangles = 0,
        Quads = 2,
        Lines = 3,
        LineStrip = 4,
        Points = 5
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;

        public Mesh mesh
        {
            // Returns the shared mesh itself, unlike Unity, whose first read copies the shared
            // mesh so changes stay on this filter.
            get => sharedMesh;
            set => sharedMesh = value;
        }
    }

    public struct SortingLayer
    {
        // Layers are numbered in the order they are first named; "Default" is 0.
        private static readonly List<string> Known = new List<string> { "Default" };

        internal static int IdOf(string layerName)
        {
            int index = Known.IndexOf(layerName ?? "Default");
            if (index < 0)
            {
                Known.Add(layerName);
                index = Known.Count - 1;
            }
            return index;
        }

        internal static string NameOf(int id) => id >= 0 && id < Known.Count ? Known[id] : string.Empty;

        public static int NameToID(string name) => IdOf(name);

        public static string IDToName(int id) => NameOf(id);

        public static int GetLayerValueFromID(int id) => id;
    }

    public class Renderer : Component
    {
        private Material[] _materials = new Material[0];
        private bool _ownsMaterials;
        private MaterialPropertyBlock _block;
        private int _sortingLayerID;

        public bool enabled = true;
        public int sortingOrder;
        /// <summary>
        /// Depends only on the enabled flag and the hierarchy, unlike Unity, where it is true only
        /// while some camera sees the renderer.
        /// </summary>
        public bool isVisible => enabled && gameObject.activeInHierarchy;

        public int sortingLayerID
        {
            get => _sortingLayerID;
            set => _sortingLayerID = value;
        }

        public string sortingLayerName
        {
            get => SortingLayer.NameOf(_sortingLayerID);
            set => _sortingLayerID = SortingLayer.IdOf(value);
        }

        public Material sharedMaterial
        {
            get => _materials.Length > 0 ? _materials[0] : null;
            set
            {
                _materials = new[] { value };
                _ownsMaterials = false;
            }
        }


        // Like Unity, the first read copies the shared materials so changes stay on this renderer.
        public Material material
        {
            get
            {
                OwnMaterials();
                return _materials.Length > 0 ? _materials[0] : null;
            }
            set
            {
                _materials = new[] { value };
                _ownsMaterials = true;
            }
        }

        public Material[] materials
        {
            get
            {
                OwnMaterials();
                return (Material[])_materials.Clone();
            }
            set
            {
                _materials = value != null ? (Material[])value.Clone() : new Material[0];
                _ownsMaterials = true;
            }
        }

        private void OwnMaterials()
        {
            if (_ownsMaterials)
                return;
            for (int i = 0; i < _materials.Length; i++)
                if (_materials[i] != null)
                    _materials[i] = new Material(_materials[i]);
            _ownsMaterials = true;
        }

        /// <summary>
        /// A zero-size box at the position, unlike Unity, which gives the world bounds of the drawn
        /// geometry.
        /// </summary>
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);

        public void GetPropertyBlock(MaterialPropertyBlock properties)
        {
            properties.Clear();
            if (_block != null)
                foreach (KeyValuePair<int, object> pair in _block.Values)
                    properties.Values[pair.Key] = pair.Value;
        }

        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            _block = new MaterialPropertyBlock();
            if (properties != null)
                foreach (KeyValuePair<int, object> pair in properties.Values)
                    _block.Values[pair.Key] = pair.Value;
        }
    }

    public class SpriteRenderer : Renderer
    {
        private Vector2 _size = Vector2.one;

        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
        public bool flipY;
        public SpriteDrawMode drawMode;

        public SpriteRenderer()
        {
            sharedMaterial = new Material(Shader.Find("Sprites/Default")) { name = "Sprites-Default" };
        }

        public Vector2 size
        {
            get => drawMode == SpriteDrawMode.Simple && sprite != null ? (Vector2)sprite.bounds.size : _size;
            set => _size = value;
        }

        public override Bounds bounds
        {
            get
            {
                if (sprite == null)
                    return base.bounds;
                Bounds local = sprite.bounds;
                if (drawMode != SpriteDrawMode.Simple)
                    local.size = new Vector3(_size.x, _size.y, 0f);
                Vector3 min = transform.TransformPoint(local.min);
                Vector3 max = transform.TransformPoint(local.max);
                var world = new Bounds();
                world.SetMinMax(Vector3.Min(min, max), Vector3.Max(min, max));
                return world;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteMask : Renderer
    {
        public Sprite sprite;
        public int frontSortingLayerID;
        public int backSortingLayerID;
        public int frontSortingOrder;
        public int backSortingOrder;
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1f;
        public float range = 10f;
    }

    public static class RenderSettings
    {
        public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
    }

    public static class HashUtilities
    {
        // Hashes the matrix with its entries rounded to 1/1000, so small jitter gives the same hash.
        public static void QuantisedMatrixHash(ref Matrix4x4 value, ref Hash128 hash)
        {
            ulong h = 1469598103934665603UL;
            for (int i = 0; i < 16; i++)
            {
                h ^= (ulong)(long)Math.Round(value[i] * 1000.0);
                h *= 1099511628211UL;
            }
            hash = new Hash128(h, h * 31UL + 7UL);
        }

        public static void AppendHash(ref Hash128 inHash, ref Hash128 outHash)
        {
            outHash = new Hash128(outHash.U0 * 1099511628211UL ^ inHash.U0, outHash.U1 * 1099511628211UL ^ inHash.U1);
        }
    }

    public struct Hash128 : IEquatable<Hash128>
    {
        internal readonly ulong U0;
        internal readonly ulong U1;

        public Hash128(ulong u64_0, ulong u64_1)
        {
            U0 = u64_0;
            U1 = u64_1;
        }

        public bool Equals(Hash128 other) => U0 == other.U0 && U1 == other.U1;
        public override bool Equals(object obj) => obj is Hash128 other && Equals(other);
        public override int GetHashCode() => (U0 ^ U1).GetHashCode();
        public static bool operator ==(Hash128 a, Hash128 b) => a.Equals(b);
        public static bool operator !=(Hash128 a, Hash128 b) => !a.Equals(b);
    }
}
