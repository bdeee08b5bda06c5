// 替身：Unity 引擎的 ImageConversion（LoadImage / EncodeToPNG / EncodeToJPG 扩展方法；非 Unity 源码，按本应用的调用写成）
// 解码用 StbImageSharp，编码用 StbImageWriteSharp；图像文件首行在上，纹理第 0 行在下，故读写时上下翻转。
using System;
using System.IO;

namespace UnityEngine
{
    public static class ImageConversion
    {
        // 解不出图时返回 false，纹理不变
        public static bool LoadImage(this Texture2D tex, byte[] data)
        {
            if (data == null)
            {
                throw new ArgumentNullException(nameof(data));
            }
            if (data.Length == 0)
            {
                return false;
            }
            StbImageSharp.ImageResult image;
            try
            {
                image = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
            }
            catch (Exception)
            {
                return false;
            }
            // Pixels always end up four bytes each here, whereas Unity gives JPG data an RGB24
            // texture and PNG data an ARGB32 one.
            tex.Reinit(image.Width, image.Height);
            Flip(image.Data, tex.pixels, image.Width, image.Height);
            return true;
        }

        public static byte[] EncodeToPNG(this Texture2D tex)
        {
            return Encode(tex, false);
        }

        public static byte[] EncodeToJPG(this Texture2D tex)
        {
            return Encode(tex, true);
        }

        static byte[] Encode(Texture2D tex, bool jpg)
        {
            byte[] rows = new byte[tex.pixels.Length];
            Flip(tex.pixels, rows, tex.width, tex.height);
            StbImageWriteSharp.ImageWriter writer = new StbImageWriteSharp.ImageWriter();
            using (MemoryStream stream = new MemoryStream())
            {
                if (jpg)
                {
                    writer.WriteJpg(rows, tex.width, tex.height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream, 75);
                }
                else
                {
                    writer.WritePng(rows, tex.width, tex.height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
                }
                return stream.ToArray();
            }
        }

        static void Flip(byte[] from, byte[] to, int width, int height)
        {
            int stride = width * 4;
            for (int y = 0; y < height; y++)
            {
                Buffer.BlockCopy(from, y * stride, to, (height - 1 - y) * stride, stride);
            }
        }
    }
}
