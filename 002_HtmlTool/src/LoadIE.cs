/*
 * Loads an image as a Texture2D in a coroutine, reading a locally cached copy when one exists and
 * downloading it otherwise. The cache path is built from saveDirectory, id, and the name prefix
 * and extension taken from picpath. A download that finishes without an error is written to that
 * path, so later calls read it from disk. The callback receives the texture in both cases, and
 * afterwards the request is disposed and unused assets are unloaded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 新装修加载专用
/// </summary>
public class LoadIE : SingletonMonoBehaviour<LoadIE> {
    /// <summary>
    /// 加载图片（无缓存自动缓存）
    /// </summary>
    /// <param name="saveDirectory"></param>
    /// <param name="id"></param>
    /// <param name="picpath"></param>
    /// <param name="callback"></param>
    public void LoadRawImage(string saveDirectory, string id, string picpath, Callback<Texture2D> callback) {
        StartCoroutine(LoadRawImageIE(saveDirectory, id, picpath, callback));
    }

    IEnumerator LoadRawImageIE(string saveDirectory, string id, string picpath, Callback<Texture2D> callback) {
        var extensionName = Util.GetImageExtensionName(picpath);
        var fileName = Util.GetFileNamePrefix(picpath) + extensionName;   //缓存文件名
        // This path is both the cache lookup below and the save target after the download.
        var milestonePath = Util.GetDirectory(saveDirectory, id) + fileName;//里程碑路径

        WWW www = null;
        // 优先看看本地缓存是否有避免重复下载
        if (System.IO.File.Exists(milestonePath)) {
            // www 格式 file-path（文件协议带三个//,指定文件地址）
            www = new WWW("file://" + milestonePath);
        }
        else {
            www = new WWW(picpath);
        }

        // Polls once per frame until the request finishes.
        while (!www.isDone) {
            yield return null;
        }

        //保存图片
        if (!System.IO.File.Exists(milestonePath)) {
            //成功下载图片并保存到指定目录中
            if (www.error == "" || www.error == null) {
                FileUtil.FileSavePngFile(www.bytes, milestonePath);
            }
        }

        if (callback != null) {
            // The texture is read before Dispose, because the request is released right after.
            callback(www.texture);
        }

        www.Dispose();
        www = null;
        Resources.UnloadUnusedAssets();
        yield return null;
    }
}
