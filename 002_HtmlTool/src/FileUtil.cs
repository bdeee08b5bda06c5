/*
 * Two helpers for downloaded images. The first writes bytes to disk with an optional file-name
 * prefix, creating the folder first. The second DES-decrypts image bytes through AssetBundleDes
 * and returns the input unchanged whenever it cannot decrypt it.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// 文件保存
/// </summary>
public static class FileUtil
{
    /// <summary>
    /// 把下载到的图片字节原样写到 path（目录不存在就建），filepre 加在文件名前面。
    /// 立即写完；返回是否成功，协程里 yield return 它只多等一帧
    /// </summary>
    public static bool FileSavePngFile(byte[] data, string path, string filepre = "", Action<bool> callback = null)
    {
        bool ok = false;
        try
        {
            if (data != null && !string.IsNullOrEmpty(path))
            {
                // The folder comes from the path before the prefix is applied, so the prefix only
                // changes the file name: "c/a.png" with "s_" becomes "c/s_a.png".
                string dir = Path.GetDirectoryName(path);
                if (!string.IsNullOrEmpty(filepre))
                {
                    path = Path.Combine(dir, filepre + Path.GetFileName(path));
                }
                if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                File.WriteAllBytes(path, data);
                ok = true;
            }
        }
        catch (Exception e)
        {
            Debug.LogWarning("FileSavePngFile fail: " + path + " " + e.Message);
        }
        // The callback runs synchronously with the same result as the return value. That includes
        // false for null data, an empty path or a caught exception.
        callback?.Invoke(ok);
        return ok;
    }
}

/// <summary>
/// 加密图片的解密（DES，密钥取前 8 位，向量同密钥）
/// </summary>
public static class DesForImage
{
    public static byte[] DesDecodeFile(byte[] data, string key)
    {
        if (data == null || key == null)
        {
            return data;
        }
        // The key is forced to eight characters: longer keys are cut and shorter ones padded with
        // '0', so "abc" becomes "abc00000".
        string k = key.Length >= 8 ? key.Substring(0, 8) : key.PadRight(8, '0');
        try
        {
            return AssetBundleDes.Decrypt(data, new AssetBundleDes.keyDes(k, k));
        }
        catch (Exception)
        {
            // 不是加密的图片：原样返回
            return data;
        }
    }
}
