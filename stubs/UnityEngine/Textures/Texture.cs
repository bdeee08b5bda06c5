// 替身：Unity 引擎的 Texture / Texture2D 及其枚举（非 Unity 源码，按本应用的调用写成）
// 像素存成 RGBA 各 8 位，第 0 行在最下面（与 Unity 相同）；不做渲染。
using System;

namespace UnityEngine
{
    public enum TextureFormat
    {
        RGBA32 = 4,
        ARGB32 = 5,
    }

    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1,
    }

    public enum FilterMode
    {
        Point = 0,
        Bilinear = 1,
        Trilinear = 2,
    }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
        public TextureWrapMode wrapMode { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public float mipMapBias { get; set; }
        public int anisoLevel { get; set; } = 1;
    }

    public class Texture2D : Texture
    {
        // 每像素 4 字节 RGBA
        internal byte[] pixels;

        internal override void OnCloned() { pixels = (byte[])pixels?.Clone(); }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        /// <summary>
        /// The format and mipChain arguments are ignored, so every texture keeps four bytes per
        /// pixel and has no mip levels, unlike Unity.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            Reinit(width, height);
        }

        internal void Reinit(int w, int h)
        {
            if (w < 0 || h < 0)
            {
                throw new ArgumentException("Texture has out of range width / height");
            }
            width = w;
            height = h;
            pixels = new byte[w * h * 4];
        }

        public Color GetPixel(int x, int y)
        {
            if (width == 0 || height == 0)
            {
                return new Color(0, 0, 0, 0);
            }
            return ToColor(Index(Wrap(x, width), Wrap(y, height)));
        }

        public Color[] GetPixels()
        {
            return GetPixels(0, 0, width, height);
        }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            CheckBlock(x, y, blockWidth, blockHeight);
            Color[] result = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
            {
                for (int i = 0; i < blockWidth; i++)
                {
                    result[j * blockWidth + i] = ToColor(Index(x + i, y + j));
                }
            }
            return result;
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (width == 0 || height == 0)
            {
                return;
            }
            FromColor(Index(Wrap(x, width), Wrap(y, height)), color);
        }

        public void SetPixels(Color[] colors)
        {
            if (colors == null || colors.Length < width * height)
            {
                throw new ArgumentException("Array size must be at least width*height");
            }
            for (int i = 0; i < width * height; i++)
            {
                FromColor(i * 4, colors[i]);
            }
        }

        // 没有 GPU，Apply 无事可做
        public void Apply()
        {
        }

        public bool Resize(int width, int height)
        {
            Reinit(width, height);
            return true;
        }

        // 读屏幕：没有画面，像素保持原样
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
        }

        int Index(int x, int y)
        {
            return (y * width + x) * 4;
        }

        int Wrap(int v, int size)
        {
            if (wrapMode == TextureWrapMode.Clamp)
            {
                return Math.Clamp(v, 0, size - 1);
            }
            v %= size;
            return v < 0 ? v + size : v;
        }

        void CheckBlock(int x, int y, int w, int h)
        {
            if (x < 0 || y < 0 || w < 0 || h < 0 || x + w > width || y + h > height)
            {
                throw new ArgumentException("Texture rectangle is out of bounds");
            }
        }

        Color ToColor(int i)
        {
            return new Color(pixels[i] / 255f, pixels[i + 1] / 255f, pixels[i + 2] / 255f, pixels[i + 3] / 255f);
        }

        void FromColor(int i, Color c)
        {
            pixels[i] = ToByte(c.r);
            pixels[i + 1] = ToByte(c.g);
            pixels[i + 2] = ToByte(c.b);
            pixels[i + 3] = ToByte(c.a);
        }

        static byte ToByte(float v)
        {
            return (byte)Math.Round(Math.Clamp(v, 0f, 1f) * 255f);
        }
    }
}
