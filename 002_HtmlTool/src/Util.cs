using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// 本地缓存目录、文件名与资源地址工具
/// </summary>
public static class Util
{
    //缓存目录（persistentDataPath 下）
    public const string Directory_Cache = "Cache";
    public const string Directory_Goods = "Goods";
    public const string Directory_SceneCase = "SceneCase";
    public const string Directory_Db = "Db";

    /// <summary>
    /// 缓存目录：persistentDataPath/dir/id/，不存在就建，结尾带 /，直接接文件名
    /// </summary>
    public static string GetDirectory(string dir, string id)
    {
        // For "Cache" and "abc" this is persistentDataPath + "/Cache/abc/", created on first use.
        string path = Application.persistentDataPath + "/" + dir + "/" + id + "/";
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
        return path;
    }

    /// <summary>
    /// 地址里的文件名，不带目录、参数和扩展名：http://a.com/img/abc.jpg?v=1 → abc
    /// </summary>
    public static string GetFileNamePrefix(string url)
    {
        string name = GetFileName(url);
        int dot = name.LastIndexOf('.');
        // dot > 0 keeps a name that starts with its only dot whole, so ".png" stays ".png".
        return dot > 0 ? name.Substring(0, dot) : name;
    }

    /// <summary>
    /// 图片扩展名（带点，如 .jpg）；不是 png/jpg/jpeg 图片时返回空串
    /// </summary>
    public static string GetImageExtensionName(string url)
    {
        string name = GetFileName(url);
        int dot = name.LastIndexOf('.');
        if (dot < 0)
        {
            return "";
        }
        string ext = name.Substring(dot);
        // Compared in lowercase but returned as written: "A.JPG" gives ".JPG", and other file
        // types give an empty string.
        switch (ext.ToLower())
        {
            case ".png":
            case ".jpg":
            case ".jpeg":
                return ext;
            default:
                return "";
        }
    }

    /// <summary>
    /// 本地文件转成 WWW / UnityWebRequest 能读的地址
    /// </summary>
    public static string GetLocalLoadFile(string path)
    {
        return "file://" + path;
    }

    /// <summary>
    /// 商品模型在本平台的下载地址（iOS 用 ios 包，其余用 android 包）
    /// </summary>
    public static string GetSourceUrl(model_goods goods)
    {
        // Only the iPhone player picks the iOS URL; the editor and every other platform get the
        // Android one.
        return Application.platform == RuntimePlatform.IPhonePlayer ? goods.source_url_ios : goods.source_url_android;
    }

    /// <summary>
    /// 样板间在本平台的下载地址
    /// </summary>
    public static string GetSourceUrl(model_sample_room room)
    {
        return Application.platform == RuntimePlatform.IPhonePlayer ? room.source_url_ios : room.source_url_android;
    }

    /// <summary>
    /// 当前时间戳（秒）
    /// </summary>
    public static long GetTime()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    static string GetFileName(string url)
    {
        if (string.IsNullOrEmpty(url))
        {
            return "";
        }
        // The query and fragment are cut first, at whichever of ? or # comes first, so a slash
        // inside them cannot shift the name.
        int q = url.IndexOfAny(new[] { '?', '#' });
        if (q >= 0)
        {
            url = url.Substring(0, q);
        }
        // With no / or \ the index is -1, so adding 1 gives 0 and the whole string is kept.
        return url.Substring(url.LastIndexOfAny(new[] { '/', '\\' }) + 1);
    }
}

/// <summary>
/// 图片内存缓存：键为缓存文件名（内存不足时 TaskMgr 清空）
/// </summary>
public static class ResourceMgr
{
    /// <summary>
    /// One static dictionary shared by every caller.
    /// </summary>
    public static Dictionary<string, Texture2D> DicTexs = new Dictionary<string, Texture2D>();
}
