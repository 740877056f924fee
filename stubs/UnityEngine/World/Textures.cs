// Stand-in for the engine's textures (Texture, Texture2D, Texture2DArray, Texture3D, Cubemap, RenderTexture, RenderBuffer): sizes and pixels are kept, GPU work is a no-op.
using System;
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public class Texture : Object
    {
        protected int w, h;
        public virtual int width { get => w; set => w = value; }
        public virtual int height { get => h; set => h = value; }
        public TextureWrapMode wrapMode { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public int anisoLevel { get; set; } = 1;
        public float mipMapBias { get; set; }
        public virtual int mipmapCount => 1;
        public TextureDimension dimension { get; set; } = TextureDimension.Tex2D;
        /// <summary>
        /// Always IntPtr.Zero here; the engine returns the graphics API's handle for the texture.
        /// </summary>
        public IntPtr GetNativeTexturePtr() => IntPtr.Zero;
    }

    public class Texture2D : Texture
    {
        Color[] pixels;
        bool mips;
        byte[] encoded;
        public TextureFormat format { get; private set; }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height, format, mipChain, false) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain, bool linear)
        {
            w = Math.Max(1, width); h = Math.Max(1, height); this.format = format; mips = mipChain;
            pixels = new Color[w * h];
        }
        public override int mipmapCount => mips ? 1 + (int)Math.Floor(Math.Log(Math.Max(w, h), 2)) : 1;
        static Texture2D white, black;
        public static Texture2D whiteTexture => white != null ? white : (white = Filled(new Color(1, 1, 1, 1)));
        public static Texture2D blackTexture => black != null ? black : (black = Filled(new Color(0, 0, 0, 0)));
        static Texture2D Filled(Color c) { var t = new Texture2D(4, 4, TextureFormat.RGBA32, false); for (int i = 0; i < t.pixels.Length; i++) t.pixels[i] = c; return t; }
        /// <summary>
        /// Out-of-range coordinates are always clamped to the edge, whatever wrapMode says, while
        /// the engine repeats them under Repeat wrapping.
        /// </summary>
        int Index(int x, int y) => Mathf.Clamp(y, 0, h - 1) * w + Mathf.Clamp(x, 0, w - 1);
        public Color GetPixel(int x, int y) => pixels[Index(x, y)];
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < w && y < h) pixels[y * w + x] = c; }
        /// <summary>
        /// Returns the nearest pixel with no blending, unlike the engine, which filters between the
        /// four nearest pixels; a u or v of 1 clamps to the last column or row.
        /// </summary>
        public Color GetPixelBilinear(float u, float v) => GetPixel((int)(u * w), (int)(v * h));
        public Color[] GetPixels() => (Color[])pixels.Clone();
        public Color[] GetPixels(int miplevel) => GetPixels();
        public Color[] GetPixels(int x, int y, int bw, int bh)
        {
            var r = new Color[bw * bh];
            for (int j = 0; j < bh; j++) for (int i = 0; i < bw; i++) r[j * bw + i] = GetPixel(x + i, y + j);
            return r;
        }
        public Color32[] GetPixels32() { var r = new Color32[pixels.Length]; for (int i = 0; i < r.Length; i++) r[i] = pixels[i]; return r; }
        public Color32[] GetPixels32(int miplevel) => GetPixels32();
        /// <summary>
        /// An array shorter than the texture fills only its own length and leaves the rest as it
        /// was, where the engine throws for too small an array.
        /// </summary>
        public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length)); }
        public void SetPixels(Color[] colors, int miplevel) { if (miplevel == 0) SetPixels(colors); }
        public void SetPixels(int x, int y, int bw, int bh, Color[] colors)
        {
            for (int j = 0; j < bh; j++) for (int i = 0; i < bw; i++) SetPixel(x + i, y + j, colors[j * bw + i]);
        }
        public void SetPixels(int x, int y, int bw, int bh, Color[] colors, int miplevel) { if (miplevel == 0) SetPixels(x, y, bw, bh, colors); }
        public void SetPixels32(Color32[] colors) { for (int i = 0; i < Math.Min(colors.Length, pixels.Length); i++) pixels[i] = colors[i]; }
        public void SetPixels32(Color32[] colors, int miplevel) { if (miplevel == 0) SetPixels32(colors); }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
        public void Compress(bool highQuality) { }
        public bool Resize(int width, int height) { w = Math.Max(1, width); h = Math.Max(1, height); pixels = new Color[w * h]; return true; }
        public bool Resize(int width, int height, TextureFormat format, bool hasMipMap) { this.format = format; mips = hasMipMap; return Resize(width, height); }
        /// <summary>
        /// Empty, so the pixels stay as they were, while the engine copies them from the active
        /// render target.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
        public void LoadRawTextureData(byte[] data) { encoded = data; }
        // Keeps the bytes; the image is not decoded (no codec without the engine).
        public bool LoadImage(byte[] data) => LoadImage(data, false);
        /// <summary>
        /// Width, height and pixels are left unchanged and any non-null data counts as success; the
        /// engine resizes the texture to the decoded image and returns false for data it cannot
        /// decode.
        /// </summary>
        public bool LoadImage(byte[] data, bool markNonReadable) { encoded = data; return data != null; }
        // Returns the bytes last loaded, or a small header-only placeholder.
        public byte[] EncodeToPNG() => encoded ?? new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
    }

    public static class ImageConversion
    {
        public static bool LoadImage(Texture2D tex, byte[] data) => tex != null && tex.LoadImage(data);
        public static bool LoadImage(Texture2D tex, byte[] data, bool markNonReadable) => tex != null && tex.LoadImage(data, markNonReadable);
        public static byte[] EncodeToPNG(Texture2D tex) => tex?.EncodeToPNG();
    }

    public class Texture2DArray : Texture
    {
        public int depth { get; }
        public TextureFormat format { get; }
        public Texture2DArray(int width, int height, int depth, TextureFormat format, bool mipChain) : this(width, height, depth, format, mipChain, false) { }
        public Texture2DArray(int width, int height, int depth, TextureFormat format, bool mipChain, bool linear)
        { w = width; h = height; this.depth = depth; this.format = format; dimension = TextureDimension.Tex2DArray; }
        public void SetPixels(Color[] colors, int arrayElement) { }
        public void SetPixels(Color[] colors, int arrayElement, int miplevel) { }
        public void SetPixels32(Color32[] colors, int arrayElement) { }
        public void SetPixels32(Color32[] colors, int arrayElement, int miplevel) { }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
    }

    public class Texture3D : Texture
    {
        Color[] pixels;
        public int depth { get; }
        public TextureFormat format { get; }
        public Texture3D(int width, int height, int depth, TextureFormat format, bool mipChain)
        { w = width; h = height; this.depth = depth; this.format = format; dimension = TextureDimension.Tex3D; pixels = new Color[Math.Max(0, width * height * depth)]; }
        public Color[] GetPixels() => (Color[])pixels.Clone();
        public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length)); }
        public void SetPixels(Color[] colors, int miplevel) { if (miplevel == 0) SetPixels(colors); }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
    }

    public class Cubemap : Texture
    {
        public TextureFormat format { get; }
        public Cubemap(int width, TextureFormat format, bool mipChain) { w = h = width; this.format = format; dimension = TextureDimension.Cube; }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
    }

    public struct RenderBuffer { public IntPtr GetNativeRenderBufferPtr() => IntPtr.Zero; }

    public class RenderTexture : Texture
    {
        bool created;
        public static RenderTexture active { get; set; }
        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }
        public bool sRGB { get; }
        public bool useMipMap { get; set; }
        public bool autoGenerateMips { get; set; } = true;
        public bool enableRandomWrite { get; set; }
        public int antiAliasing { get; set; } = 1;
        public int volumeDepth { get; set; } = 1;
        public RenderBuffer colorBuffer => new RenderBuffer();
        public RenderBuffer depthBuffer => new RenderBuffer();
        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.ARGB32, RenderTextureReadWrite.Default) { }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth, format, RenderTextureReadWrite.Default) { }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format, RenderTextureReadWrite readWrite)
        { w = width; h = height; this.depth = depth; this.format = format; sRGB = readWrite == RenderTextureReadWrite.sRGB; }
        public bool Create() { created = true; return true; }
        public void Release() { created = false; }
        public bool IsCreated() => created;
        public void DiscardContents() { }
        public void MarkRestoreExpected() { }
        public void GenerateMips() { }

        static readonly List<RenderTexture> pool = new List<RenderTexture>();
        public static RenderTexture GetTemporary(int width, int height) => GetTemporary(width, height, 0, RenderTextureFormat.ARGB32, RenderTextureReadWrite.Default);
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer) => GetTemporary(width, height, depthBuffer, RenderTextureFormat.ARGB32, RenderTextureReadWrite.Default);
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format) => GetTemporary(width, height, depthBuffer, format, RenderTextureReadWrite.Default);
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format, RenderTextureReadWrite readWrite)
        {
            for (int i = 0; i < pool.Count; i++)
            {
                var rt = pool[i];
                // Only size, depth bits and format are matched, so a pooled texture can come back
                // with another sRGB setting or antiAliasing than asked for; the engine matches the
                // full description.
                if (rt.w == width && rt.h == height && rt.depth == depthBuffer && rt.format == format) { pool.RemoveAt(i); return rt; }
            }
            return new RenderTexture(width, height, depthBuffer, format, readWrite) { created = true };
        }
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format, RenderTextureReadWrite readWrite, int antiAliasing)
        { var rt = GetTemporary(width, height, depthBuffer, format, readWrite); rt.antiAliasing = antiAliasing; return rt; }
        public static void ReleaseTemporary(RenderTexture temp) { if (temp != null && !pool.Contains(temp)) pool.Add(temp); }
    }
}
