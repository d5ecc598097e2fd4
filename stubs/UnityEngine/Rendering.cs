// Stand-in for part of the Unity engine: textures (Texture2D carries real pixels), sprites, materials, shaders, renderers, lights, projectors and cameras. Nothing is drawn: visual members hold their values.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum TextureFormat
    {
        Alpha8 = 1,
        ARGB4444 = 2,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5,
        RGB565 = 7,
        R16 = 9,
        DXT1 = 10,
        DXT5 = 12,
        RGBA4444 = 13,
        BGRA32 = 14,
        RHalf = 15,
        RGHalf = 16,
        RGBAHalf = 17,
        RFloat = 18,
        RGFloat = 19,
        RGBAFloat = 20,
        ETC_RGB4 = 34,
        ETC2_RGBA8 = 47,
        ASTC_4x4 = 48,
    }

    public enum RenderTextureFormat
    {
        ARGB32 = 0,
        Depth = 1,
        ARGBHalf = 2,
        Shadowmap = 3,
        RGB565 = 4,
        ARGB4444 = 5,
        ARGB1555 = 6,
        Default = 7,
        ARGB2101010 = 8,
        DefaultHDR = 9,
        ARGBFloat = 11,
        RGFloat = 12,
        RGHalf = 13,
        RFloat = 14,
        RHalf = 15,
        R8 = 16,
    }

    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1,
        Mirror = 2,
        MirrorOnce = 3,
    }

    public class Texture : Object
    {
        protected int m_Width;
        protected int m_Height;

        protected Texture()
        {
        }

        public virtual int width
        {
            get => m_Width;
            set => m_Width = value;
        }

        public virtual int height
        {
            get => m_Height;
            set => m_Height = value;
        }

        public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Repeat;
    }

    /// <summary>
    /// Pixels are kept in memory, row 0 at the bottom as in Unity. LoadImage decodes PNG/JPG (and the other formats
    /// stb_image reads), EncodeToPNG/EncodeToJPG encode, ReadPixels copies from RenderTexture.active (whose pixels are
    /// blank, since nothing renders). Apply has nothing to upload.
    /// </summary>
    public sealed class Texture2D : Texture
    {
        private Color32[] m_Pixels;
        private TextureFormat m_Format;

        private Texture2D() : this(2, 2)
        {
        }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            Allocate(width, height);
            m_Format = textureFormat;
            mipmap = mipChain;
        }

        /// <summary>
        /// The linear flag is ignored and the texture keeps no colour-space setting, whereas in
        /// Unity true marks the texture as holding linear rather than sRGB data.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear) : this(width, height, textureFormat, mipChain)
        {
        }

        public TextureFormat format => m_Format;
        public bool mipmap { get; private set; }

        /// <summary>
        /// Each read builds and returns a new 4x4 white texture, so changes to one never show in
        /// the next; Unity hands back one shared built-in texture.
        /// </summary>
        public static Texture2D whiteTexture => Filled(new Color32(255, 255, 255, 255));

        private static Texture2D Filled(Color32 color)
        {
            var t = new Texture2D(4, 4);
            for (int i = 0; i < t.m_Pixels.Length; i++)
            {
                t.m_Pixels[i] = color;
            }
            return t;
        }

        public override int width
        {
            get => m_Width;
            set => throw new UnityException("Texture2D.width is read-only; use Reinitialize.");
        }

        public override int height
        {
            get => m_Height;
            set => throw new UnityException("Texture2D.height is read-only; use Reinitialize.");
        }

        private void Allocate(int width, int height)
        {
            if (width < 0 || height < 0)
            {
                throw new ArgumentException("Texture dimensions must be positive.");
            }
            m_Width = width;
            m_Height = height;
            // A new Unity texture is not blank either; here it starts transparent black.
            m_Pixels = new Color32[width * height];
        }

        public bool Reinitialize(int width, int height)
        {
            Allocate(width, height);
            return true;
        }

        public bool Reinitialize(int width, int height, TextureFormat format, bool hasMipMap)
        {
            Allocate(width, height);
            m_Format = format;
            mipmap = hasMipMap;
            return true;
        }

        public bool Resize(int width, int height) => Reinitialize(width, height);

        public bool Resize(int width, int height, TextureFormat format, bool hasMipMap) => Reinitialize(width, height, format, hasMipMap);

        public void Apply()
        {
        }

        public void Apply(bool updateMipmaps)
        {
        }

        /// <summary>
        /// Both flags are ignored. In Unity, makeNoLongerReadable set to true drops the CPU-side
        /// copy so that later pixel reads fail; here the pixels stay readable.
        /// </summary>
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable)
        {
        }

        // ---- pixels ----

        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= m_Width || y >= m_Height)
            {
                return;
            }
            m_Pixels[y * m_Width + x] = color;
        }

        /// <summary>Out-of-range coordinates wrap or clamp according to wrapMode, as in Unity.</summary>
        public Color GetPixel(int x, int y)
        {
            if (m_Width == 0 || m_Height == 0)
            {
                return Color.clear;
            }
            return m_Pixels[Wrap(y, m_Height) * m_Width + Wrap(x, m_Width)];
        }

        private int Wrap(int i, int size)
        {
            if (wrapMode == TextureWrapMode.Clamp)
            {
                return i < 0 ? 0 : i >= size ? size - 1 : i;
            }
            int m = i % size;
            return m < 0 ? m + size : m;
        }

        /// <summary>Bilinear sample at normalized coordinates (texel centres at (i + 0.5) / size).</summary>
        public Color GetPixelBilinear(float u, float v)
        {
            if (m_Width == 0 || m_Height == 0)
            {
                return Color.clear;
            }
            float x = u * m_Width - 0.5f;
            float y = v * m_Height - 0.5f;
            int x0 = (int)Math.Floor(x);
            int y0 = (int)Math.Floor(y);
            float fx = x - x0;
            float fy = y - y0;
            var c00 = GetPixel(x0, y0);
            var c10 = GetPixel(x0 + 1, y0);
            var c01 = GetPixel(x0, y0 + 1);
            var c11 = GetPixel(x0 + 1, y0 + 1);
            return Color.LerpUnclamped(Color.LerpUnclamped(c00, c10, fx), Color.LerpUnclamped(c01, c11, fx), fy);
        }

        public Color[] GetPixels()
        {
            var result = new Color[m_Pixels.Length];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = m_Pixels[i];
            }
            return result;
        }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var result = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
            {
                for (int i = 0; i < blockWidth; i++)
                {
                    result[j * blockWidth + i] = GetPixel(x + i, y + j);
                }
            }
            return result;
        }

        public void SetPixels(Color[] colors)
        {
            if (colors == null || colors.Length < m_Pixels.Length)
            {
                throw new ArgumentException("Array size must be at least width*height");
            }
            for (int i = 0; i < m_Pixels.Length; i++)
            {
                m_Pixels[i] = colors[i];
            }
        }

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            for (int j = 0; j < blockHeight; j++)
            {
                for (int i = 0; i < blockWidth; i++)
                {
                    SetPixel(x + i, y + j, colors[j * blockWidth + i]);
                }
            }
        }

        public Color32[] GetPixels32() => (Color32[])m_Pixels.Clone();

        /// <summary>
        /// Always reads four bytes per pixel as r, g, b, a, whatever the texture's format, so an
        /// RGB24 texture still needs width*height*4 bytes; Unity lays the data out by the texture's
        /// format.
        /// </summary>
        public void LoadRawTextureData(byte[] data)
        {
            if (data == null || data.Length < m_Pixels.Length * 4)
            {
                throw new UnityException("LoadRawTextureData: not enough data provided (will result in overread).");
            }
            for (int i = 0; i < m_Pixels.Length; i++)
            {
                m_Pixels[i] = new Color32(data[i * 4], data[i * 4 + 1], data[i * 4 + 2], data[i * 4 + 3]);
            }
        }

        /// <summary>
        /// Copies the block of the active render texture (or of the blank screen when none is active) at source, in
        /// pixel coordinates from the bottom left, into this texture at (destX, destY). Parts outside either are skipped.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            var rt = RenderTexture.active;
            int srcWidth = rt != null ? rt.width : Screen.width;
            int srcHeight = rt != null ? rt.height : Screen.height;
            int sx = (int)source.x;
            int sy = (int)source.y;
            int w = (int)source.width;
            int h = (int)source.height;
            for (int j = 0; j < h; j++)
            {
                int srcY = sy + j;
                int dstY = destY + j;
                if (srcY < 0 || srcY >= srcHeight || dstY < 0 || dstY >= m_Height)
                {
                    continue;
                }
                for (int i = 0; i < w; i++)
                {
                    int srcX = sx + i;
                    int dstX = destX + i;
                    if (srcX < 0 || srcX >= srcWidth || dstX < 0 || dstX >= m_Width)
                    {
                        continue;
                    }
                    m_Pixels[dstY * m_Width + dstX] = rt != null ? rt.GetPixel(srcX, srcY) : new Color32(0, 0, 0, 255);
                }
            }
        }

        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) => ReadPixels(source, destX, destY);

        // ---- image files ----

        /// <summary>Decodes a PNG/JPG (or other stb_image format) image, replacing the size and pixels; false if the data is no image.</summary>
        public bool LoadImage(byte[] data) => LoadImage(data, false);

        /// <summary>
        /// markNonReadable is ignored here; in Unity, true frees the CPU-side copy once the image
        /// is loaded.
        /// </summary>
        public bool LoadImage(byte[] data, bool markNonReadable)
        {
            if (data == null || data.Length == 0)
            {
                return false;
            }
            StbImageSharp.ImageResult image;
            // Data that cannot be decoded returns false and leaves the size and pixels as they
            // were; Unity returns false too, but replaces the texture with a small question-mark
            // image.
            try
            {
                image = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
            }
            catch (Exception)
            {
                return false;
            }
            if (image == null || image.Data == null)
            {
                return false;
            }
            Allocate(image.Width, image.Height);
            var bytes = image.Data;
            for (int y = 0; y < m_Height; y++)
            {
                // The file's first row is the top one.
                int srcRow = (m_Height - 1 - y) * m_Width * 4;
                for (int x = 0; x < m_Width; x++)
                {
                    int s = srcRow + x * 4;
                    m_Pixels[y * m_Width + x] = new Color32(bytes[s], bytes[s + 1], bytes[s + 2], bytes[s + 3]);
                }
            }
            bool isJpeg = data.Length > 2 && data[0] == 0xFF && data[1] == 0xD8;
            m_Format = isJpeg ? TextureFormat.RGB24 : TextureFormat.RGBA32;
            mipmap = false;
            return true;
        }

        public byte[] EncodeToPNG() => Encode(true, 0);

        public byte[] EncodeToJPG() => EncodeToJPG(75);

        public byte[] EncodeToJPG(int quality) => Encode(false, Mathf.Clamp(quality, 1, 100));

        private byte[] Encode(bool png, int quality)
        {
            if (m_Width == 0 || m_Height == 0)
            {
                return Array.Empty<byte>();
            }
            var bytes = new byte[m_Width * m_Height * 4];
            for (int y = 0; y < m_Height; y++)
            {
                int dstRow = (m_Height - 1 - y) * m_Width * 4;
                for (int x = 0; x < m_Width; x++)
                {
                    var c = m_Pixels[y * m_Width + x];
                    int d = dstRow + x * 4;
                    bytes[d] = c.r;
                    bytes[d + 1] = c.g;
                    bytes[d + 2] = c.b;
                    bytes[d + 3] = c.a;
                }
            }
            using (var stream = new MemoryStream())
            {
                var writer = new StbImageWriteSharp.ImageWriter();
                if (png)
                {
                    writer.WritePng(bytes, m_Width, m_Height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
                }
                else
                {
                    writer.WriteJpg(bytes, m_Width, m_Height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream, quality);
                }
                return stream.ToArray();
            }
        }
    }

    /// <summary>An off-screen target. Cameras draw nothing, so its pixels stay blank (transparent black).</summary>
    public class RenderTexture : Texture
    {
        private Color32[] m_Pixels;

        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default)
        {
        }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            m_Width = width;
            m_Height = height;
            this.depth = depth;
            this.format = format;
        }

        public static RenderTexture active { get; set; }

        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }

        public bool Create()
        {
            m_Pixels = new Color32[Math.Max(0, m_Width * m_Height)];
            return true;
        }

        public void Release() => m_Pixels = null;

        /// <summary>
        /// Each overload builds a new render texture; Unity may instead hand back a released one
        /// from its pool of temporaries.
        /// </summary>
        public static RenderTexture GetTemporary(int width, int height) => new RenderTexture(width, height, 0);
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer) => new RenderTexture(width, height, depthBuffer);
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format) => new RenderTexture(width, height, depthBuffer, format);

        internal Color32 GetPixel(int x, int y)
        {
            if (m_Pixels == null || m_Pixels.Length != m_Width * m_Height)
            {
                return default;
            }
            return m_Pixels[y * m_Width + x];
        }
    }

    public enum SpriteMeshType
    {
        FullRect = 0,
        Tight = 1,
    }

    /// <summary>A rectangle of a texture. A blank placeholder sprite has no texture and a zero rect.</summary>
    public sealed class Sprite : Object
    {
        private Sprite()
        {
        }

        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        /// <summary>The pivot in pixels from the rect's bottom left, as in Unity.</summary>
        public Vector2 pivot { get; private set; }

        public float pixelsPerUnit { get; private set; } = 100f;
        public Vector4 border { get; private set; }
        public bool packed => false;

        public Bounds bounds
        {
            get
            {
                float ppu = pixelsPerUnit > 0f ? pixelsPerUnit : 100f;
                var size = new Vector3(rect.width / ppu, rect.height / ppu, 0f);
                var center = new Vector3((rect.width / 2f - pivot.x) / ppu, (rect.height / 2f - pivot.y) / ppu, 0f);
                return new Bounds(center, size);
            }
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100f);

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => Create(texture, rect, pivot, pixelsPerUnit, 0, SpriteMeshType.Tight, Vector4.zero);

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude) => Create(texture, rect, pivot, pixelsPerUnit, extrude, SpriteMeshType.Tight, Vector4.zero);

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType) => Create(texture, rect, pivot, pixelsPerUnit, extrude, meshType, Vector4.zero);

        /// <summary>pivot is normalized (0..1) within rect, as in Unity; the sprite stores it in pixels.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType, Vector4 border)
        {
            if (texture == null)
            {
                return null;
            }
            // Here a rect outside the texture logs an error and returns null, with 0.001 of slack
            // on the far edges, and pixelsPerUnit is not checked; Unity throws an
            // ArgumentException in both cases.
            if (rect.xMax > texture.width + 0.001f || rect.yMax > texture.height + 0.001f || rect.x < 0 || rect.y < 0)
            {
                Debug.LogError("Could not create sprite: the rect is outside the texture.");
                return null;
            }
            return new Sprite
            {
                texture = texture,
                rect = rect,
                pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height),
                pixelsPerUnit = pixelsPerUnit,
                border = border,
                name = texture.name,
            };
        }
    }

    /// <summary>Shaders are only names here; Find always gives one (the same object for the same name).</summary>
    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

        private Shader()
        {
        }

        public static Shader Find(string name)
        {
            if (name == null)
            {
                return null;
            }
            lock (s_Shaders)
            {
                if (!s_Shaders.TryGetValue(name, out var shader))
                {
                    shader = new Shader { name = name };
                    s_Shaders[name] = shader;
                }
                return shader;
            }
        }

        /// <summary>
        /// Fixed at 2000 for every shader; Unity reports each shader's own queue, for example 3000
        /// for transparent ones.
        /// </summary>
        public int renderQueue => 2000;

        /// <summary>
        /// Empty, and so is DisableKeyword: global keywords are not recorded, unlike Unity, which
        /// turns the keyword on or off for every shader.
        /// </summary>
        public static void EnableKeyword(string keyword)
        {
        }

        public static void DisableKeyword(string keyword)
        {
        }
    }

    /// <summary>Material properties are kept by name; nothing is drawn. mainTexture/color and friends are _MainTex/_Color.</summary>
    public class Material : Object
    {
        private readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        private readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        private readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
        private readonly Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();
        private readonly Dictionary<string, Vector2> m_Scales = new Dictionary<string, Vector2>();

        private Material() : this(Shader.Find("Standard"))
        {
        }

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader != null ? shader.name : string.Empty;
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            renderQueue = source.renderQueue;
            foreach (var p in source.m_Floats) m_Floats[p.Key] = p.Value;
            foreach (var p in source.m_Colors) m_Colors[p.Key] = p.Value;
            foreach (var p in source.m_Textures) m_Textures[p.Key] = p.Value;
            foreach (var p in source.m_Offsets) m_Offsets[p.Key] = p.Value;
            foreach (var p in source.m_Scales) m_Scales[p.Key] = p.Value;
        }

        public Shader shader { get; set; }
        /// <summary>
        /// Reads -1 until it is set; Unity's getter reports the shader's queue (such as 2000) while
        /// the material follows the shader.
        /// </summary>
        public int renderQueue { get; set; } = -1;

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

        public Vector2 mainTextureOffset
        {
            get => GetTextureOffset("_MainTex");
            set => SetTextureOffset("_MainTex", value);
        }

        public Vector2 mainTextureScale
        {
            get => GetTextureScale("_MainTex");
            set => SetTextureScale("_MainTex", value);
        }

        public void SetFloat(string name, float value) => m_Floats[name] = value;
        public float GetFloat(string name) => m_Floats.TryGetValue(name, out var v) ? v : 0f;
        public void SetInt(string name, int value) => SetFloat(name, value);
        public int GetInt(string name) => (int)GetFloat(name);

        public void SetColor(string name, Color value) => m_Colors[name] = value;
        public Color GetColor(string name) => m_Colors.TryGetValue(name, out var v) ? v : Color.white;

        public void SetTexture(string name, Texture value) => m_Textures[name] = value;
        public Texture GetTexture(string name) => m_Textures.TryGetValue(name, out var v) ? v : null;

        public void SetTextureOffset(string name, Vector2 value) => m_Offsets[name] = value;
        public Vector2 GetTextureOffset(string name) => m_Offsets.TryGetValue(name, out var v) ? v : Vector2.zero;

        public void SetTextureScale(string name, Vector2 value) => m_Scales[name] = value;
        public Vector2 GetTextureScale(string name) => m_Scales.TryGetValue(name, out var v) ? v : Vector2.one;

        /// <summary>
        /// Empty, and so is DisableKeyword: keywords are not kept, so a copied material carries
        /// none; Unity records them on each material.
        /// </summary>
        public void EnableKeyword(string keyword)
        {
        }

        public void DisableKeyword(string keyword)
        {
        }
    }

    /// <summary>
    /// A renderer draws nothing here. material, like Unity, gives the renderer its own copy of the shared material on
    /// first use (a new blank material when it has none); materials does the same for each.
    /// </summary>
    public class Renderer : Component
    {
        private bool m_Enabled = true;
        private Material[] m_SharedMaterials = Array.Empty<Material>();
        private bool m_OwnsMaterials;

        public bool enabled
        {
            get => m_Enabled;
            set => m_Enabled = value;
        }

        public Material sharedMaterial
        {
            get => m_SharedMaterials.Length > 0 ? m_SharedMaterials[0] : null;
            set
            {
                if (m_SharedMaterials.Length == 0)
                {
                    m_SharedMaterials = new Material[1];
                }
                m_SharedMaterials[0] = value;
                m_OwnsMaterials = false;
            }
        }

        public Material[] sharedMaterials
        {
            get => (Material[])m_SharedMaterials.Clone();
            set
            {
                m_SharedMaterials = value == null ? Array.Empty<Material>() : (Material[])value.Clone();
                m_OwnsMaterials = false;
            }
        }

        public Material material
        {
            get
            {
                OwnMaterials();
                return m_SharedMaterials[0];
            }
            set => sharedMaterial = value;
        }

        public Material[] materials
        {
            get
            {
                OwnMaterials();
                return (Material[])m_SharedMaterials.Clone();
            }
            set => sharedMaterials = value;
        }

        /// <summary>A copy shares its source's materials until its own material is asked for.</summary>
        internal override void AfterEngineCopy() => m_OwnsMaterials = false;

        private void OwnMaterials()
        {
            if (m_SharedMaterials.Length == 0)
            {
                m_SharedMaterials = new[] { new Material(Shader.Find("Standard")) };
                m_OwnsMaterials = true;
                return;
            }
            if (m_OwnsMaterials)
            {
                return;
            }
            for (int i = 0; i < m_SharedMaterials.Length; i++)
            {
                var source = m_SharedMaterials[i];
                var copy = source != null ? new Material(source) : new Material(Shader.Find("Standard"));
                copy.name = (source != null ? source.name : "Default") + " (Instance)";
                m_SharedMaterials[i] = copy;
            }
            m_OwnsMaterials = true;
        }

        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingLayerID { get; set; }

        /// <summary>
        /// Always a zero-size box at the transform's position; Unity gives the world-space bounds
        /// of what the renderer draws.
        /// </summary>
        public Bounds bounds => new Bounds(transform != null ? transform.position : Vector3.zero, Vector3.zero);
    }

    public class MeshRenderer : Renderer
    {
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public Vector2 size { get; set; } = Vector2.one;
    }

    public sealed class LineRenderer : Renderer
    {
        private readonly List<Vector3> m_Positions = new List<Vector3>();

        public int positionCount
        {
            get => m_Positions.Count;
            set
            {
                value = Math.Max(0, value);
                while (m_Positions.Count > value)
                {
                    m_Positions.RemoveAt(m_Positions.Count - 1);
                }
                while (m_Positions.Count < value)
                {
                    m_Positions.Add(Vector3.zero);
                }
            }
        }

        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= m_Positions.Count)
            {
                Debug.LogError($"LineRenderer.SetPosition index {index} out of bounds (positionCount {m_Positions.Count}).");
                return;
            }
            m_Positions[index] = position;
        }

        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public float widthMultiplier { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public bool loop { get; set; }
    }

    public sealed class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public float widthMultiplier { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;

        public void Clear()
        {
        }
    }

    public sealed class Projector : Behaviour
    {
        public Material material { get; set; }
        public float nearClipPlane { get; set; } = 0.1f;
        public float farClipPlane { get; set; } = 100f;
        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 10f;
    }

    public enum LightType
    {
        Spot = 0,
        Directional = 1,
        Point = 2,
        Area = 3,
    }

    public enum LightShadows
    {
        None = 0,
        Hard = 1,
        Soft = 2,
    }

    public sealed class Light : Behaviour
    {
        public LightType type { get; set; } = LightType.Point;
        public LightShadows shadows { get; set; } = LightShadows.None;
        public Color color { get; set; } = Color.white;
        public float range { get; set; } = 10f;
        public int cullingMask { get; set; } = -1;
    }

    public struct Ray
    {
        private Vector3 m_Origin;
        private Vector3 m_Direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            m_Origin = origin;
            m_Direction = direction.normalized;
        }

        public Vector3 origin
        {
            get => m_Origin;
            set => m_Origin = value;
        }

        public Vector3 direction
        {
            get => m_Direction;
            set => m_Direction = value.normalized;
        }

        public Vector3 GetPoint(float distance) => m_Origin + m_Direction * distance;

        public override string ToString() => $"Origin: {m_Origin}, Dir: {m_Direction}";
    }

    public struct Plane
    {
        private Vector3 m_Normal;
        private float m_Distance;

        public Plane(Vector3 inNormal, Vector3 inPoint)
        {
            m_Normal = inNormal.normalized;
            m_Distance = -Vector3.Dot(m_Normal, inPoint);
        }

        public Plane(Vector3 inNormal, float d)
        {
            m_Normal = inNormal.normalized;
            m_Distance = d;
        }

        public Vector3 normal
        {
            get => m_Normal;
            set => m_Normal = value;
        }

        public float distance
        {
            get => m_Distance;
            set => m_Distance = value;
        }

        /// <summary>Like Unity: enter is the distance along the ray; false when parallel or behind the origin.</summary>
        public bool Raycast(Ray ray, out float enter)
        {
            float vdot = Vector3.Dot(ray.direction, m_Normal);
            float ndot = -Vector3.Dot(ray.origin, m_Normal) - m_Distance;
            if (Math.Abs(vdot) < 1e-6f)
            {
                enter = 0f;
                return false;
            }
            enter = ndot / vdot;
            return enter > 0f;
        }
    }

    /// <summary>
    /// A camera draws nothing; it holds its values and converts between world, viewport and screen coordinates for
    /// real (perspective or orthographic, looking along its transform's forward, over the whole screen or its
    /// targetTexture). Camera.main is the first enabled camera tagged "MainCamera" on an active object, else the first
    /// enabled active camera (Unity gives null there), else null.
    /// </summary>
    public sealed class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                Camera fallback = null;
                foreach (var camera in FindObjectsOfType<Camera>())
                {
                    if (!camera.enabled)
                    {
                        continue;
                    }
                    if (camera.gameObject.CompareTag("MainCamera"))
                    {
                        return camera;
                    }
                    if (fallback == null)
                    {
                        fallback = camera;
                    }
                }
                return fallback;
            }
        }

        private float m_Aspect = -1f;

        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public RenderTexture targetTexture { get; set; }
        public int targetDisplay { get; set; }

        /// <summary>The viewport in normalized screen coordinates.</summary>
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        private float TargetWidth => targetTexture != null ? targetTexture.width : Screen.width;
        private float TargetHeight => targetTexture != null ? targetTexture.height : Screen.height;

        public Rect pixelRect
        {
            get => new Rect(rect.x * TargetWidth, rect.y * TargetHeight, rect.width * TargetWidth, rect.height * TargetHeight);
            set => rect = new Rect(value.x / TargetWidth, value.y / TargetHeight, value.width / TargetWidth, value.height / TargetHeight);
        }

        public float aspect
        {
            get => m_Aspect > 0f ? m_Aspect : (pixelRect.height > 0f ? pixelRect.width / pixelRect.height : 1f);
            set => m_Aspect = value;
        }

        public void Render()
        {
        }

        private Vector3 ToCameraSpace(Vector3 world) => Quaternion.Inverse(transform.rotation) * (world - transform.position);

        private Vector3 FromCameraSpace(Vector3 local) => transform.position + transform.rotation * local;

        /// <summary>Viewport (0..1) x/y, z = the distance in front of the camera.</summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var p = ToCameraSpace(position);
            float halfHeight, halfWidth;
            if (orthographic)
            {
                halfHeight = orthographicSize;
                halfWidth = halfHeight * aspect;
            }
            else
            {
                float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
                float z = Math.Abs(p.z) < 1e-6f ? 1e-6f : p.z;
                halfHeight = z * tan;
                halfWidth = halfHeight * aspect;
            }
            return new Vector3(p.x / halfWidth * 0.5f + 0.5f, p.y / halfHeight * 0.5f + 0.5f, p.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float halfHeight;
            if (orthographic)
            {
                halfHeight = orthographicSize;
            }
            else
            {
                halfHeight = position.z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            }
            float halfWidth = halfHeight * aspect;
            var local = new Vector3((position.x - 0.5f) * 2f * halfWidth, (position.y - 0.5f) * 2f * halfHeight, position.z);
            return FromCameraSpace(local);
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            var r = pixelRect;
            return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            var r = pixelRect;
            return new Vector3(r.width != 0f ? (position.x - r.x) / r.width : 0f, r.height != 0f ? (position.y - r.y) / r.height : 0f, position.z);
        }

        /// <summary>Screen pixels from the bottom left; z is the distance in front of the camera in world units.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position) => ViewportToScreenPoint(WorldToViewportPoint(position));

        public Vector3 ScreenToWorldPoint(Vector3 position) => ViewportToWorldPoint(ScreenToViewportPoint(position));

        public Ray ViewportPointToRay(Vector3 position)
        {
            if (orthographic)
            {
                var origin = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
                return new Ray(origin, transform.forward);
            }
            var near = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            var far = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane + 1f));
            return new Ray(near, far - near);
        }

        public Ray ScreenPointToRay(Vector3 position) => ViewportPointToRay(ScreenToViewportPoint(position));
    }
}
