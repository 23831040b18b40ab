// Stand-in for UnityEngine.Texture, Texture2D, Cubemap and RenderTexture (Unity engine): pixels held in
// memory (row 0 at the bottom, as in Unity), read through the wrap mode; nothing is drawn on a GPU.
using System;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public enum TextureWrapMode { Repeat, Clamp, Mirror }
    public enum FilterMode { Point, Bilinear, Trilinear }

    public partial class Texture : Object
    {
        internal Color[] pixels = new Color[0];
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public TextureWrapMode wrapMode { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;

        internal void Allocate(int w, int h)
        {
            width = w;
            height = h;
            pixels = new Color[w * h];
        }
    }

    public partial class Texture2D : Texture
    {
        public TextureFormat format { get; private set; }

        public Texture2D() : this(1, 1) { }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        /// <summary>
        /// mipChain is ignored and no mip levels are kept, unlike Unity, which allocates a mip
        /// chain when it is true.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.format = format;
            Allocate(width, height);
        }

        /// <summary>Coordinates outside the texture repeat or clamp, as its wrap mode says.</summary>
        public Color GetPixel(int x, int y)
        {
            if (wrapMode == TextureWrapMode.Repeat)
            {
                x = (x % width + width) % width;
                y = (y % height + height) % height;
            }
            x = Mathf.Clamp(x, 0, width - 1);
            y = Mathf.Clamp(y, 0, height - 1);
            return pixels[y * width + x];
        }

        /// <summary>Filtered colour at uv (texel centres at (i + 0.5) / size), neighbours read through the wrap mode.</summary>
        public Color GetPixelBilinear(float u, float v)
        {
            float x = u * width - 0.5f, y = v * height - 0.5f;
            int x0 = Mathf.FloorToInt(x), y0 = Mathf.FloorToInt(y);
            Color bottom = Color.LerpUnclamped(GetPixel(x0, y0), GetPixel(x0 + 1, y0), x - x0);
            Color top = Color.LerpUnclamped(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), x - x0);
            return Color.LerpUnclamped(bottom, top, y - y0);
        }

        public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }
        public Color[] GetPixels() { return (Color[])pixels.Clone(); }
        public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, pixels.Length); }
        public Color32[] GetPixels32() { return Array.ConvertAll(pixels, c => (Color32)c); }
        /// <summary>
        /// Apply does nothing here because pixels live only in memory; in Unity it uploads them to
        /// the GPU, and makeNoLongerReadable drops the readable copy.
        /// </summary>
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }

        public void Resize(int width, int height) { Allocate(width, height); }

        /// <summary>Copies pixels from the active render texture into this texture.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            // With no active render texture nothing is copied here, while Unity reads from the
            // screen.
            RenderTexture src = RenderTexture.active;
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                {
                    int sx = (int)source.x + x, sy = (int)source.y + y, dx = destX + x, dy = destY + y;
                    if (src == null || sx >= src.width || sy >= src.height || dx >= width || dy >= height) continue;
                    pixels[dy * width + dx] = src.pixels[sy * src.width + sx];
                }
        }

        /// <summary>A real PNG file of the pixels (RGB for RGB24, else RGBA).</summary>
        public byte[] EncodeToPNG() { return PngEncoder.Encode(this, format != TextureFormat.RGB24); }
    }

    public class Cubemap : Texture { }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;

        public int depth;
        public bool useMipMap;

        public RenderTexture(int width, int height, int depth)
        {
            this.depth = depth;
            Allocate(width, height);
        }

        public bool Create() { return true; }
        public void Release() { }
        /// <summary>
        /// Each call makes a new texture and ReleaseTemporary does nothing, unlike Unity, which
        /// pools and reuses temporary textures.
        /// </summary>
        public static RenderTexture GetTemporary(int width, int height, int depth = 0) { return new RenderTexture(width, height, depth); }
        public static void ReleaseTemporary(RenderTexture temp) { }
    }

    public partial class Sprite : Object
    {
        public Texture2D texture { get; set; }
        public Rect rect { get; set; }
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }
}
