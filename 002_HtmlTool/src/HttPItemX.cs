/*
 * Coroutines that fetch data with UnityWebRequest and hand the results to caller callbacks: raw
 * bytes, text, AssetBundles, files written to disk and POST/PUT responses. Each method first
 * assigns the process-wide ServicePointManager certificate callback, then sends a GET, PUT or POST
 * request. It waits either by yielding the send operation or by polling isDone once per frame
 * while reporting downloadProgress, then reports success or failure through its callbacks. The
 * model loaders build a cache path from the record's id, skip the request or read from disk when
 * that file exists, and otherwise download the bytes and write them there. They must be stepped as
 * Unity coroutines, since nothing runs until the returned IEnumerator advances.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// The class holds no fields; the only effect the public methods share is the static certificate
/// callback that each one assigns again before sending.
/// </summary>
public class HttPItemX
{
    /// <summary>
    /// 下载数据文件
    /// </summary>
    /// <param name="url"></param>
    /// <param name="callback"></param>
    /// <param name="callback1"></param>
    /// <param name="isSave">是否存储到本地</param>
    /// <param name="savePath">储存路径</param>
    /// <returns></returns>
    public IEnumerator DownDataFile(string url, Action<byte[]> callback, Action<bool> callback1 = null, bool isSave = false, string savePath = "")
    {
        // SSL/TLS安全通道。要求.NET Framework 3.0
        ServicePointManager.ServerCertificateValidationCallback = CheckValidationResult;

        // With isSave the response streams to savePath through a file handler. If constructing
        // that handler throws, the default buffer handler stays in place and the bytes are still
        // delivered from memory.
        using (UnityWebRequest www = UnityWebRequest.Get(url))
        {
            if (isSave)
            {
                try
                {
                    www.downloadHandler = new DownloadHandlerFile(savePath);
                }
                catch
                {
                    Debug.Log("Not Save:" + url);
                }
            }
            // Yielding the send operation suspends until the request finishes, so this method
            // reports no progress.
            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                // On failure callback gets null and callback1 gets false, so a caller can test
                // either one.
                callback?.Invoke(null);
                callback1?.Invoke(false);
                GameObjectEx.Debug(www.error);
            }
            else
            {
                // A file handler gives no raw data, so the saved file is read back instead.
                callback?.Invoke(www.downloadHandler is DownloadHandlerFile ? File.ReadAllBytes(savePath) : www.downloadHandler.data);
                callback1?.Invoke(true);
            }
            www.Dispose();
        }

    }

    /// <summary>
    /// Passes the response body as a string to callback, or null on a network or HTTP error.
    /// </summary>
    public IEnumerator LoadTxtFile(string url, Action<object> callback)
    {
        // SSL/TLS安全通道。要求.NET Framework 3.0
        ServicePointManager.ServerCertificateValidationCallback = CheckValidationResult;
        using (UnityWebRequest www = UnityWebRequest.Get(url))
        {
            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                callback?.Invoke(null);
                GameObjectEx.Debug(www.error);
            }
            else
            {
                callback?.Invoke(www.downloadHandler.text);
                // Only the logged copy goes through ToStringParseUnicode; the callback receives
                // the unconverted text.
                GameObjectEx.Debug(www.downloadHandler.text.ToStringParseUnicode());
            }
            www.Dispose();
        }




    }

    /// <summary>
    /// 加载AssetBundle
    /// </summary>
    /// <param name="url">地址</param>
    /// <param name="enDes">是否加密</param>
    public IEnumerator LoadAssetBundle(string url, bool enDes, Action<float> processCallback, Action<bool> callback, Action<AssetBundle> callback1)
    {
        ServicePointManager.ServerCertificateValidationCallback = CheckValidationResult;
        using (UnityWebRequest www = UnityWebRequest.Get(url))
        {
            // The send operation is not yielded. The loop below polls isDone once per frame, so
            // processCallback sees downloadProgress rise while the bundle downloads.
            www.SendWebRequest();
            while (!www.isDone)
            {
                processCallback?.Invoke(www.downloadProgress);
                yield return null;
            }
            // A null download handler also counts as failure, because the bundle bytes are read
            // from it.
            if (www.isNetworkError || www.isHttpError || www.downloadHandler == null)
            {
                callback?.Invoke(false);
                callback1?.Invoke(null);
                Debug.Log(www.error);
            }
            else
            {
                processCallback?.Invoke(1);
                // callback reports only that the download succeeded. It fires before the bundle is
                // built, so callback1 can still receive null if the bytes do not form a valid
                // bundle.
                callback?.Invoke(true);
                AssetBundleCreateRequest request = null;

                // With enDes the downloaded bytes pass through BundleSys.DesDeFile before loading;
                // otherwise they are loaded as they arrived.
                if (enDes)
                {
                    request = AssetBundle.LoadFromMemoryAsync(BundleSys.DesDeFile(www.downloadHandler.data));
                }
                else
                {
                    request = AssetBundle.LoadFromMemoryAsync(www.downloadHandler.data);
                }

                // Waits for the async bundle creation before handing the bundle to callback1. The
                // bundle is not unloaded here, so unloading it is left to the caller.
                yield return request;
                callback1?.Invoke(request.assetBundle);
                request = null;
            }

            www.Dispose();
        }


    }


    /// <summary>
    /// Same polling and callback order as LoadAssetBundle, but callback1 receives the raw
    /// downloaded bytes and no bundle is built.
    /// </summary>
    public IEnumerator LoadLocalData(string url, Action<float> processCallback, Action<bool> callback, Action<byte[]> callback1)
    {
        ServicePointManager.ServerCertificateValidationCallback = CheckValidationResult;
        using (UnityWebRequest www = UnityWebRequest.Get(url))
        {
            www.SendWebRequest();
            while (!www.isDone)
            {
                processCallback?.Invoke(www.downloadProgress);
                yield return null;
            }
            if (www.isNetworkError || www.isHttpError || www.downloadHandler == null)
            {
                callback?.Invoke(false);
                callback1?.Invoke(null);
                Debug.Log(www.error);
            }
            else
            {
                processCallback?.Invoke(1);
                callback?.Invoke(true);
                callback1?.Invoke(www.downloadHandler.data);
            }
            www.Dispose();
        }
    }

    /// <summary>
    /// 下载文件
    /// </summary>
    public IEnumerator DownloadFile(string url, string savePath, Action<float> processCallback, Action<bool> callback, Action<object> callback1)
    {
        ServicePointManager.ServerCertificateValidationCallback = CheckValidationResult;
        using (UnityWebRequest www = UnityWebRequest.Get(url))
        {
            // Unlike DownDataFile, the response always targets savePath. If the file handler
            // cannot be created, the default buffer handler is kept and the request still runs.
            try
            {
                www.downloadHandler = new DownloadHandlerFile(savePath);
            }
            catch
            {
                Debug.Log("Not Save:" + url);
            }

            www.SendWebRequest();
            while (!www.isDone)
            {
                processCallback?.Invoke(www.downloadProgress);
                yield return null;
            }
            if (www.isNetworkError || www.isHttpError)
            {
                callback?.Invoke(false);
                callback1?.Invoke(null);
                Debug.Log(www.error + " : " + url);
            }
            else
            {
                processCallback?.Invoke(1);
                callback?.Invoke(true);
                // callback1 receives the handler object itself, not its bytes. With a file handler
                // in place, the content is on disk at savePath.
                callback1?.Invoke(www.downloadHandler);
            }

            www.Dispose();
        }

    }
    ///从server请求
    public IEnumerator LoadPost(string url, string data, Dictionary<string, string> header, Action<float> processCallback, Action<object> callback)
    {
        ServicePointManager.ServerCertificateValidationCallback = CheckValidationResult;
        // The body is the UTF-8 encoding of data, sent with UnityWebRequest.Put, so the HTTP
        // method is PUT.
        byte[] postBytes = Encoding.UTF8.GetBytes(data);
        using (UnityWebRequest www = UnityWebRequest.Put(url, postBytes))
        {
            if (header != null)
            {
                foreach (KeyValuePair<string, string> pair in header)
                {
                    www.SetRequestHeader(pair.Key, pair.Value);
                }
            }
            www.SendWebRequest();
            while (!www.isDone)
            {
                processCallback?.Invoke(www.downloadProgress);
                yield return null;
            }
            if (www.isNetworkError || www.isHttpError)
            {
                // Progress -1 marks failure and 1.1 marks success. Both lie outside the 0 to 1
                // download range, so a listener can tell the final state apart from ordinary
                // progress.
                processCallback?.Invoke(-1);
                callback?.Invoke(null);
                GameObjectEx.Debug(www.error);
            }
            else
            {
                processCallback?.Invoke(1.1f);
                callback?.Invoke(www.downloadHandler.text);
                GameObjectEx.Debug(www.downloadHandler.text);

            }
            www.Dispose();
        }

    }

    public IEnumerator LoadPost(string url, Dictionary<string, object> param, Dictionary<string, string> header, Action<object> callback)
    {
        ServicePointManager.ServerCertificateValidationCallback = CheckValidationResult;

        WWWForm wWWForm = new WWWForm();
        // A null param dictionary produces an empty form. Every value present is converted with
        // ToString.
        if (param != null)
        {
            foreach (KeyValuePair<string, object> d in param)
            {
                wWWForm.AddField(d.Key, d.Value.ToString());
            }
        }
        using (UnityWebRequest www = UnityWebRequest.Post(url, wWWForm))
        {
            if (header != null)
            {
                foreach (KeyValuePair<string, string> pair in header)
                {
                    www.SetRequestHeader(pair.Key, pair.Value);
                }
            }
            yield return www.SendWebRequest();
            // On error only the error is logged, and callback is not invoked.
            if (www.isNetworkError || www.isHttpError)
            {
                GameObjectEx.Debug(www.error);
            }
            else
            {
                callback?.Invoke(www.downloadHandler.text);
                GameObjectEx.Debug(www.downloadHandler);
            }
            www.Dispose();
        }
    }


    /// <summary>
    /// 加载货物模型
    /// </summary>
    public IEnumerator LoadGoodsModelA(model_goods data, Callback<float> processCallback = null, Callback<bool> endCallback = null)
    {
        ServicePointManager.ServerCertificateValidationCallback = CheckValidationResult;

        // The cache path is the directory Util.GetDirectory returns for Util.Directory_Goods and
        // this goods_id, followed by the name Util.GetFileNamePrefix takes from the source URL.
        string url = Util.GetSourceUrl(data);
        string fileName = Util.GetFileNamePrefix(url);
        string savePath = Util.GetDirectory(Util.Directory_Goods, data.goods_id.ToString()) + fileName;

        // An existing file counts as already downloaded, so progress 1 and success are reported
        // without sending any request.
        if (File.Exists(savePath))
        {
            processCallback?.Invoke(1);
            endCallback?.Invoke(true);
            yield break;
        }
        // This request is not wrapped in a using block, so it is released by the explicit Dispose
        // after the write below.
        UnityWebRequest www = UnityWebRequest.Get(url);
        www.SendWebRequest();
        while (!www.isDone)
        {
            processCallback?.Invoke(www.downloadProgress);
            yield return new WaitForEndOfFrame();
        }
        processCallback?.Invoke(www.downloadProgress);
        // endCallback fires before the bytes are written, so at that moment the file at savePath
        // does not exist yet.
        endCallback?.Invoke(www.error == null);
        if (www.error == null)
        {
            // FileMode.Create replaces any file already at savePath with the downloaded bytes.
            using (FileStream stream = new FileStream(savePath, FileMode.Create, FileAccess.ReadWrite))
            {
                stream.Write(www.downloadHandler.data, 0, www.downloadHandler.data.Length);
                stream.Close();
                stream.Dispose();
                yield return new WaitForEndOfFrame();
            }
        }
        www.Dispose();
        www = null;

        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Yields the first asset of the goods bundle as a GameObject. It reads the cached file when
    /// localFirst is set and the file exists, and downloads otherwise. With localFirst false, the
    /// download is never written to disk.
    /// </summary>
    public IEnumerator LoadGoodsModel(model_goods data, Callback<float> processCallback = null, Callback<GameObject> endCallback = null, bool localFirst = true)
    {
        ServicePointManager.ServerCertificateValidationCallback = CheckValidationResult;

        string url = Util.GetSourceUrl(data);
        string fileName = Util.GetFileNamePrefix(url);
        string savePath = Util.GetDirectory(Util.Directory_Goods, data.goods_id.ToString()) + fileName;

        UnityWebRequest www = null;

        if (localFirst)
        {
            if (File.Exists(savePath))
            {
                // The local file is read through UnityWebRequest using the path form from
                // Util.GetLocalLoadFile, so the loading code below serves local and remote bytes
                // alike.
                www = UnityWebRequest.Get(Util.GetLocalLoadFile(savePath));
                www.SendWebRequest();
                while (!www.isDone)
                {
                    processCallback?.Invoke(www.downloadProgress);
                    yield return new WaitForEndOfFrame();
                }
            }
            else
            {
                www = UnityWebRequest.Get(url);
                www.SendWebRequest();
                while (!www.isDone)
                {
                    processCallback?.Invoke(www.downloadProgress);
                    yield return new WaitForEndOfFrame();
                }
                // Bytes downloaded without error are cached under savePath before loading, so the
                // next call with localFirst reads the local copy.
                if (www.error == null)
                {
                    using (FileStream stream = new FileStream(savePath, FileMode.Create, FileAccess.ReadWrite))
                    {
                        stream.Write(www.downloadHandler.data, 0, www.downloadHandler.data.Length);
                        stream.Close();
                        stream.Dispose();
                        yield return new WaitForEndOfFrame();
                    }
                }
            }
        }
        else
        {
            www = UnityWebRequest.Get(url);
            www.SendWebRequest();
            while (!www.isDone)
            {
                processCallback?.Invoke(www.downloadProgress);
                yield return new WaitForEndOfFrame();
            }
        }

        // Progress is forced to 1 whether or not the request succeeded.
        processCallback?.Invoke(1f);
        if (www.error == null)
        {


            // The bytes first pass through AssetBundleSes.Decrypt. If LoadFromMemory returns null
            // for that result, the raw bytes are tried next, so both processed and plain bundles
            // load.
            byte[] bytes = AssetBundleSes.Decrypt(www.downloadHandler.data);
            yield return new WaitForEndOfFrame();

            AssetBundle assetBundle = null;
            assetBundle = AssetBundle.LoadFromMemory(bytes);
            if (assetBundle == null)
            {
                assetBundle = AssetBundle.LoadFromMemory(www.downloadHandler.data);
            }
            yield return new WaitForEndOfFrame();

            if (assetBundle != null)
            {
                // The first asset in the bundle is cast to GameObject and handed over before
                // Unload(false), which frees the bundle but keeps already loaded assets alive.
                endCallback?.Invoke((GameObject)(assetBundle.LoadAllAssets()[0]));
                yield return new WaitForEndOfFrame();

                try
                {
                    assetBundle.Unload(false);
                    assetBundle = null;
                }
                catch
                {
                    Debug.Log("Not Unload!");
                }

            }
            else
            {
                endCallback?.Invoke(null);
            }

            www.Dispose();
            www = null;

            Resources.UnloadUnusedAssets();

            bytes = null;
            assetBundle = null;
        }
        else
        {
            // On a request error endCallback receives null and no bundle is loaded.
            endCallback?.Invoke(null);
        }
    }

    /// <summary>
    /// 加载样板房数据
    /// </summary>
    public IEnumerator LoadSampleroomModelA(model_sample_room data, Callback<float> processCallback = null, Callback<bool> endCallback = null)
    {
        ServicePointManager.ServerCertificateValidationCallback = CheckValidationResult;

        string url = Util.GetSourceUrl(data);
        string fileName = Util.GetFileNamePrefix(url);
        string savePath = Util.GetDirectory(Util.Directory_SceneCase, data.sample_id.ToString()) + fileName;

        if (File.Exists(savePath))
        {
            processCallback?.Invoke(1);
            endCallback?.Invoke(true);
            yield break;
        }
        UnityWebRequest www = UnityWebRequest.Get(url);
        www.SendWebRequest();
        while (!www.isDone)
        {
            processCallback?.Invoke(www.downloadProgress);
            yield return new WaitForEndOfFrame();
        }
        processCallback?.Invoke(www.downloadProgress);
        endCallback?.Invoke(www.error == null);
        if (www.error == null)
        {
            using (FileStream stream = new FileStream(savePath, FileMode.Create, FileAccess.ReadWrite))
            {
                stream.Write(www.downloadHandler.data, 0, www.downloadHandler.data.Length);
                stream.Close();
                stream.Dispose();
                yield return new WaitForEndOfFrame();
            }
        }
        www.Dispose();
        www = null;

        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Accepts a server certificate only when SslPolicyErrors reports no problem.
    /// ServicePointManager holds a single static callback, so each assignment applies process-wide.
    /// </summary>
    private static bool CheckValidationResult(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
    {
        return errors == SslPolicyErrors.None;
    }
}
