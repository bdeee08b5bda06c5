// 替身：图片与模型主机。只答数据文件里写到的地址：图片给生成的小 PNG，模型给空模型包。非原服务器代码。
using System;
using System.Buffers.Binary;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public static class Placeholders
{
    // 数据（含文章 HTML）里的 http(s) 地址：主机 + 路径
    static readonly Regex UrlRx = new Regex(@"https?://([^/""\\\s]+)(/[^""\\\s?#]*)");
    static readonly Regex SizeRx = new Regex(@"_(\d{1,4})x(\d{1,4})\.[a-z]+$");

    /// <param name="key">主机 + 路径，如 img.homeapp.example/case/1201_1_600x800.png</param>
    public static Task Handle(HttpContext ctx, string key)
    {
        if (!Named(key))
        {
            return StubServer.NotFound(ctx);
        }
        string ext = Path.GetExtension(key).ToLowerInvariant();
        if (ext == ".png")
        {
            return StubServer.Bytes(ctx, Png(key), "image/png");
        }
        if (ext == ".assetbundle")
        {
            return StubServer.Bytes(ctx, Model(key), "application/octet-stream");
        }
        return StubServer.NotFound(ctx);
    }

    static bool Named(string key)
    {
        foreach (string f in Directory.GetFiles(StubServer.DataDir, "*.json", SearchOption.AllDirectories))
        {
            foreach (Match m in UrlRx.Matches(File.ReadAllText(f)))
            {
                if (m.Groups[1].Value.ToLowerInvariant() + m.Groups[2].Value == key)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 空模型包：一个只有名字和盒碰撞体（ARGoods 靠它选中、高亮）的物体；按 HttPItemX 的读法加上应用的后缀（AssetBundleSes）
    /// </summary>
    static byte[] Model(string key)
    {
        string name = Path.GetFileNameWithoutExtension(key);
        var model = new JObject { ["name"] = name, ["components"] = new JArray(new JObject { ["type"] = "BoxCollider" }) };
        var bundle = new JObject { ["assets"] = new JObject { [name] = model } };
        return AssetBundleSes.Encrypt(Encoding.UTF8.GetBytes(bundle.ToString(Formatting.None)));
    }

    /// <summary>
    /// 纯色 PNG：尺寸取文件名末尾的 _宽x高（否则 64x64），颜色由地址定
    /// </summary>
    static byte[] Png(string key)
    {
        int w = 64, h = 64;
        Match m = SizeRx.Match(key);
        if (m.Success)
        {
            w = int.Parse(m.Groups[1].Value);
            h = int.Parse(m.Groups[2].Value);
        }
        byte[] rgb = MD5.HashData(Encoding.UTF8.GetBytes(key));
        byte[] raw = new byte[h * (1 + w * 3)];
        for (int y = 0; y < h; y++)
        {
            int row = y * (1 + w * 3);
            for (int x = 0; x < w; x++)
            {
                raw[row + 1 + x * 3] = rgb[0];
                raw[row + 2 + x * 3] = rgb[1];
                raw[row + 3 + x * 3] = rgb[2];
            }
        }
        var idat = new MemoryStream();
        using (var z = new ZLibStream(idat, CompressionLevel.Optimal, true))
        {
            z.Write(raw, 0, raw.Length);
        }
        var png = new MemoryStream();
        png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
        var ihdr = new byte[13];
        BinaryPrimitives.WriteInt32BigEndian(ihdr, w);
        BinaryPrimitives.WriteInt32BigEndian(ihdr.AsSpan(4), h);
        ihdr[8] = 8; // 8 位 RGB
        ihdr[9] = 2;
        Chunk(png, "IHDR", ihdr);
        Chunk(png, "IDAT", idat.ToArray());
        Chunk(png, "IEND", new byte[0]);
        return png.ToArray();
    }

    static void Chunk(Stream s, string type, byte[] data)
    {
        var body = new byte[4 + data.Length];
        Encoding.ASCII.GetBytes(type, 0, 4, body, 0);
        data.CopyTo(body, 4);
        var num = new byte[4];
        BinaryPrimitives.WriteInt32BigEndian(num, data.Length);
        s.Write(num, 0, 4);
        s.Write(body, 0, body.Length);
        BinaryPrimitives.WriteUInt32BigEndian(num, Crc32(body));
        s.Write(num, 0, 4);
    }

    static uint Crc32(byte[] data)
    {
        uint c = 0xFFFFFFFF;
        foreach (byte b in data)
        {
            c ^= b;
            for (int k = 0; k < 8; k++)
            {
                c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
            }
        }
        return ~c;
    }
}
