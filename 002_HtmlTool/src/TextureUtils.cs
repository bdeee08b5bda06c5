/*
 * Static helpers that build new Texture2D objects from existing ones: pixel remapping for 90 and
 * 180 degree rotation and mirroring, cropping, cloning through a PNG round trip, and stamping a
 * colour block onto a texture. Two coroutines load an image from a local cache file when one
 * exists, or from its URL otherwise, then write the fetched bytes back to that cache. Results
 * reach the caller as return values or through a callback, and several methods then call
 * Resources.UnloadUnusedAssets to release textures nothing references any more.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Selects the pixel remapping in PictureProcessFuntion; the two 90 degree cases swap the output
/// width and height.
/// </summary>
public enum TextureProcessType
{
    None,
    ClockWiseRotation90,
    Rotation180,
    AntiClockWiseRotation90,
    LeftRightRotation,
    TopDownRotation
}

/// <summary>
/// 图片处理工具类
/// </summary>
public class TextureUtils
{
    private static TextureUtils _inst;

    /// <summary>
    /// Created lazily on first access; only loadthumb is an instance method, so it is reached
    /// through this and run as a coroutine.
    /// </summary>
    public static TextureUtils Instance
    {
        get
        {
            if (_inst == null)
            {
                _inst = new TextureUtils();
            }
            return _inst;
        }
    }

    /// <summary>
    /// 旋转、翻转；
    /// </summary>
    /// <param name="originTex"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public static Texture2D PictureProcessFuntion(Texture2D originTex, TextureProcessType type)
    {
        // rotateData ends up as the output width and historyDatat as the output height; the buffer
        // is filled row by row with index column + row * output width, the bottom-up row-major
        // order SetPixels reads. GetPixel needs a readable source texture.
        var rotateData = 0;
        var historyDatat = 0;
        var width = originTex.width;
        var height = originTex.height;
        var tempbuffer = new Color[width * height];
        switch (type)
        {
            case TextureProcessType.None:
                // Returns a copy without touching the buffer or unloading assets.
                return Object.Instantiate(originTex);
            case TextureProcessType.ClockWiseRotation90:
                // Example with a 4x2 source: the output is 2x4, and output (y, x) takes source (3
                // - x, y), so source bottom-left (0,0) lands at output (0,3), top-left, which is
                // clockwise in Unity's bottom-up coordinates.
                rotateData = height;
                historyDatat = width;
                for (int x = 0; x < historyDatat; x++)
                {
                    for (int y = 0; y < rotateData; y++)
                    {
                        tempbuffer[y + x * rotateData] = originTex.GetPixel(width - 1 - x, y);
                    }
                }
                break;
            case TextureProcessType.Rotation180:
                rotateData = width;
                historyDatat = height;
                for (int y = 0; y < historyDatat; y++)
                {
                    for (int x = 0; x < rotateData; x++)
                    {
                        tempbuffer[x + y * rotateData] = originTex.GetPixel(width - 1 - x, height - 1 - y);
                    }
                }
                break;
            case TextureProcessType.AntiClockWiseRotation90:
                // A source pixel (sx, sy) lands at output (height-1-sy, sx); for a 4x2 source,
                // bottom-left (0,0) moves to (1,0), bottom-right, which is anticlockwise.
                rotateData = height;
                historyDatat = width;
                for (int x = 0; x < width; x++)
                {
                    for (int y = 0; y < height; y++)
                    {
                        tempbuffer[y + x * rotateData] = originTex.GetPixel(x, height - 1 - y);
                    }
                }
                break;
            case TextureProcessType.LeftRightRotation:
                rotateData = width;
                historyDatat = height;
                for (int y = 0; y < historyDatat; y++)
                {
                    for (int x = 0; x < rotateData; x++)
                    {
                        // Horizontal mirror: same size, columns reversed.
                        tempbuffer[x + y * rotateData] = originTex.GetPixel(width - 1 - x, y);
                    }
                }
                break;
            case TextureProcessType.TopDownRotation:
                rotateData = width;
                historyDatat = height;
                for (var x = 0; x < historyDatat; x++)
                {
                    for (var y = 0; y < rotateData; y++)
                    {
                        // Vertical mirror: same size, rows reversed; here x walks rows and y walks
                        // columns.
                        tempbuffer[y + x * rotateData] = originTex.GetPixel(y, height - 1 - x);
                    }
                }
                break;
        }
        // Width and height are swapped for the 90 degree cases, so the buffer length still equals
        // the pixel count.
        var outputTex = new Texture2D(rotateData, historyDatat);
        outputTex.SetPixels(tempbuffer); // 设置像素值
        outputTex.Apply();
        tempbuffer = null;
        Resources.UnloadUnusedAssets();
        return outputTex;
    }

    /// <summary>
    /// 根据规则遮罩
    /// </summary>
    /// <param name="colorBuffer"></param>
    /// <param name="originalTex"></param>
    /// <param name="valueX"></param>
    /// <param name="valueY"></param>
    /// <param name="valueW"></param>
    /// <param name="valueH"></param>
    public static void TextureOverlay(ref Texture2D originalTex, Color[] colorBuffer, int valueX, int valueY, int valueW, int valueH)
    {
        // Copies a valueW by valueH block from colorBuffer, read row-major, onto originalTex at
        // (valueX, valueY). Here y walks columns and t walks rows. Example: with valueX=10,
        // valueY=5, valueW=4, pixel (12,7) reads index 2*4+2=10. Only pixels with alpha above 0.6
        // are written, unblended; the rest keep the original colour. colorBuffer needs at least
        // valueW*valueH entries.
        int pixelAlpha;
        for (var y = valueX; y < valueW + valueX; y++)
        {
            for (var t = valueY; t < valueH + valueY; t++)
            {
                pixelAlpha = (t - valueY) * valueW + (y - valueX);
                if (colorBuffer[pixelAlpha].a > 0.6f)
                {
                    originalTex.SetPixel(y, t, colorBuffer[pixelAlpha]);
                }
            }
        }
        originalTex.Apply();
    }

    /// <summary>
    /// 裁图
    /// </summary>
    /// <param name="originTex"></param>
    /// <param name="startX"></param>
    /// <param name="startY"></param>
    /// <param name="width"></param>
    /// <param name="height"></param>
    /// <returns></returns>
    public static Texture2D CutTexture(ref Texture2D originTex, int startX, int startY, int width, int height)
    {
        // The crop is an RGBA32 texture with mipmaps; trilinear filtering, a negative mip bias and
        // high anisotropy keep it sharp when scaled down.
        var output = new Texture2D(width, height, TextureFormat.RGBA32, true);
        output.filterMode = FilterMode.Trilinear;//考虑图片显示效果，目前更改此项；
        output.mipMapBias = -0.5f;
        output.anisoLevel = 9;
        var tempbuffer = originTex.GetPixels(startX, startY, width, height);
        output.SetPixels(tempbuffer); // 设置像素值
        output.Apply();
        return output;
    }

    /// <summary>
    /// 克隆图片，
    /// </summary>
    /// <param name="originTex"></param>
    /// <returns></returns>
    public static Texture2D InstantiateTexture(Texture2D originTex)
    {
        // The 2x2 size is a placeholder, since LoadImage resizes the texture to the decoded PNG.
        // The round trip gives a copy with these display settings.
        var output = new Texture2D(2, 2, TextureFormat.RGBA32, true);
        output.filterMode = FilterMode.Trilinear;//考虑图片显示效果，目前更改此项；
        output.mipMapBias = -0.5f;
        output.anisoLevel = 9;
        output.LoadImage(originTex.EncodeToPNG());
        Resources.UnloadUnusedAssets();
        return output;
    }

    /// <summary>
    /// 加载图片 声明一个Sprite类 加载图片中..
    /// </summary>
    /// <param name="thumb">Url.</param>
    /// <param name="callback">Callback.</param>
    public IEnumerator loadthumb(string thumb, string id, Callback<Sprite> callback)
    {
        // Cached files live in a per-id folder under the cache directory, named from the URL via
        // Util.
        string fileName = Util.GetFileNamePrefix(thumb);
        string savePath = Util.GetDirectory(Util.Directory_Cache, id) + fileName;
        WWW thumbWWW = null;
        if (File.Exists(savePath))
        {
            thumbWWW = new WWW(Util.GetLocalLoadFile(savePath));
        }
        else
        {
            thumbWWW = new WWW(thumb);
        }
        yield return thumbWWW;
        // LoadImage replaces the zero-size texture with the downloaded image's dimensions.
        var tex = new Texture2D(0, 0);
        tex.LoadImage(thumbWWW.bytes); //加载远程图片    
                                 // 声明一个Sprite类，加载远程图片
        if (thumbWWW.error == "" || thumbWWW.error == null)
        {
            FileUtil.FileSavePngFile(thumbWWW.bytes, savePath);
        }
        // The sprite covers the whole texture with a centred pivot; the callback receives it even
        // when the request reported an error.
        var thumbSprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
        if (callback != null)
            callback(thumbSprite);
        tex = null;
        thumbWWW.Dispose();
        thumbWWW = null;
        thumbSprite = null;
    }

    /// <summary>
    /// 加载图片
    /// </summary>
    /// <param name="picpath"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public static IEnumerator LoadImage(string picpath, Callback<Texture2D> callback, bool isDesDecode = false)
    {
        // Like loadthumb, but static, it caches in a shared "common" folder, waits by polling
        // isDone each frame and returns a Texture2D instead of a Sprite.
        string fileName = Util.GetFileNamePrefix(picpath);
        string savePath = Util.GetDirectory(Util.Directory_Cache, "common") + fileName;
        WWW thumbWWW = null;
        if (File.Exists(savePath))
        {
            thumbWWW = new WWW(Util.GetLocalLoadFile(savePath));
        }
        else
        {
            thumbWWW = new WWW(picpath);
        }
        while (!thumbWWW.isDone)
        {
            yield return null;
        }
        Texture2D tex = new Texture2D(0, 0);
        // When isDesDecode is set, the bytes go through DesForImage.DesDecodeFile with
        // AppConst.ResPassward before decoding.
        if (isDesDecode)
        {
            tex.LoadImage(DesForImage.DesDecodeFile(thumbWWW.bytes, AppConst.ResPassward));
        }
        else
        {
            tex.LoadImage(thumbWWW.bytes);
        }
        if (thumbWWW.error == "" || thumbWWW.error == null)
        {
            FileUtil.FileSavePngFile(thumbWWW.bytes, savePath);
        }
        if (callback != null)
            callback(tex);
        thumbWWW.Dispose();
        thumbWWW = null;
        tex = null;
        Resources.UnloadUnusedAssets();
    }
}
