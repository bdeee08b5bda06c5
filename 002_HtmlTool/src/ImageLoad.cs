/*
 * Loads pictures from a web address or a local cache file into a Texture2D or Sprite and passes
 * each result to a callback; the public methods are IEnumerator coroutines that the caller must
 * run. LoadImageIE checks three places in turn: the in-memory ResourceMgr.DicTexs table keyed by a
 * derived file name, then a file on disk read by LoadByIO, and finally a UnityWebRequest download.
 * A download is stored in DicTexs, and its bytes are queued through TaskMgr to be written to disk.
 * The WWW-based methods are simpler: they read the cached file if it exists, otherwise the
 * address, and save the bytes when the file is missing and no error was reported.
 */
using System;
using System.IO;
using System.Collections;
using UnityEngine;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using UnityEngine.Networking;
public class ImageLoad
{
    /// <summary>
    /// Length in pixels that Resize gives to the longer side of a texture.
    /// </summary>
    public float ImgMax = 2048;

    /// <summary>
    /// The first yield puts the save off by one frame, then the save call's result is yielded to
    /// whatever runs this coroutine.
    /// </summary>
    private IEnumerator FileWriteIE(byte[] data, string path, string filepre = "")
    {
        yield return null;
        yield return FileUtil.FileSavePngFile(data, path, filepre);
    }

    /// <summary>
    /// 保存文件到文档1
    /// </summary>
    /// <param name="saveDirectory"></param>
    /// <param name="picpath"></param>
    /// <returns></returns>
    public IEnumerator LoadImageIE(string saveDirectory, string id, string picpath, Action<Texture2D> callback)
    {

        //1.取出好本地文件名
        string currentfilename = "";
        // A recognised image extension from the address is kept; any other address gets ".jpg"
        // appended.
        if (Util.GetImageExtensionName(picpath).IsValid())
        {
            // The cache name comes from the first four bytes of the URL's MD5 plus its extension, so
            // the same picture gets the same file name in every run.
            currentfilename = BitConverter.ToInt32(System.Security.Cryptography.MD5.Create().ComputeHash(System.Text.Encoding.UTF8.GetBytes(picpath)), 0) + RectTool.RectExOther(picpath) + Util.GetImageExtensionName(picpath);
        } else
        {
            // ToInt32 returns a signed value, so a cache name may begin with a minus sign.
            currentfilename = BitConverter.ToInt32(System.Security.Cryptography.MD5.Create().ComputeHash(System.Text.Encoding.UTF8.GetBytes(picpath)), 0) + RectTool.RectExOther(picpath) + "." + "jpg";
        }

        // This one path serves two purposes: it is looked up to find a cached file, and it is
        // where the downloaded bytes are written.
        string pathwritefile = Util.GetDirectory(saveDirectory, id) + currentfilename;
        // On a memory hit the shared texture object goes straight to the callback, with no disk or
        // network work, and the coroutine ends in the same frame.
        if (ResourceMgr.DicTexs.ContainsKey(currentfilename))
        {
           
            if (callback != null)
            {
                callback(ResourceMgr.DicTexs[currentfilename]);
            }
            yield break;
        }

        //用服务器支持咧
        ServicePointManager.ServerCertificateValidationCallback = CheckValidationResult;

        bool islocalexists = false;
        string final = picpath;
        if (File.Exists(pathwritefile))
        {
            islocalexists = true;
            final = pathwritefile;
        }

       
        // final is either the cache path or picpath, so an invalid address with no cached file
        // leads to callback(null).
        if (!((final).IsValid()))
        {
            if (callback != null)
            {
                callback(null);
            }
            yield break;
        }

        // LoadByIO is async void and returns at its first await, so this coroutine ends before the
        // texture exists. The lambda checks DicTexs again because another load of the same name
        // may have finished first; in that case the stored texture is passed on and the new one is
        // not kept.
        if (islocalexists)
        {
            LoadByIO(final, (Texture2D sp) => {
                if (!ResourceMgr.DicTexs.ContainsKey(currentfilename))
                {
                    ResourceMgr.DicTexs.Add(currentfilename,sp);
                    if (callback != null)
                    {
                        callback(sp);
                    }
                }
                else
                {
                    if (callback != null)
                    {
                        callback(ResourceMgr.DicTexs[currentfilename]);
                    }
                }

                sp = null;
               

            });
            yield break;

        }
        else
        {
            // isDone is polled once per frame until the request completes.
            UnityWebRequest www = UnityWebRequest.Get(final);
            www.SendWebRequest();
            while (!www.isDone)
            {
                yield return null;
            }

            // On a network or HTTP error the message is logged, the callback gets null, and
            // nothing is cached or written.
            if (www.isNetworkError || www.isHttpError || www.downloadHandler == null)
            {
                GameObjectEx.Debug(www.error);
                if (callback != null)
                {
                    callback(null);
                }
            }
            else
            {

                // LoadImage resizes this 1x1 placeholder to the decoded image size.
                Texture2D texture = new Texture2D(1, 1);
                ImageConversion.LoadImage(texture, www.downloadHandler.data);

                texture.name = currentfilename.CutoutStr_Last(".");
                if (callback != null)
                {
                    // The callback runs before caching, so if the same name was already cached
                    // meanwhile, the caller keeps a texture that DicTexs does not hold.
                    callback(texture);
                }

                if (!ResourceMgr.DicTexs.ContainsKey(currentfilename))
                {
                    ResourceMgr.DicTexs.Add(currentfilename, texture);
                }

                texture = null;


                //内存大,图片大还是要保存,Assets文件夹不能写只能保存到这里
                if (!File.Exists(pathwritefile))
                {
                    // The arguments are evaluated now, so the byte array reaches the queued write
                    // even though www is disposed below. The raw downloaded bytes are saved
                    // without re-encoding.
                    X_SingletonMonoBehaviour<TaskMgr>.Instance.AddIE(FileWriteIE(
                             www.downloadHandler.data,
                             pathwritefile

                             ));

                }

            }
            // Disposal happens on both the error and success paths, and UnloadUnusedAssets then
            // frees assets that are no longer referenced.
            www.Dispose();
            www = null;
            UnityEngine.Resources.UnloadUnusedAssets();
        }
       
    }

    /// <summary>
    /// Keeps the aspect ratio and sets the longer side to ImgMax. For example, 1000x500 takes the
    /// second branch and gives (2048, 2048*500/1000 = 1024); a square image takes the first branch
    /// and gives (2048, 2048).
    /// </summary>
    private Vector2 Resize(Texture2D tex)
    {
        if (tex.width <= tex.height)
        {
            return new Vector2(ImgMax * tex.width / tex.height, ImgMax);
        }
        return new Vector2(ImgMax, ImgMax * tex.height / tex.width);
    }

    //异步IO加载图片 
    /// <summary>
    /// IO加载
    /// </summary>
    /// <param name="path"></param>
    private async void LoadByIO(string path, Action<Texture2D> actImg)
    {
      
        // The file is read synchronously, and the short waits only spread the steps over later
        // frames. An exception thrown here escapes an async void method and never reaches the
        // coroutine that started it.
        FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read);
        fileStream.Seek(0, SeekOrigin.Begin);

        await new WaitForSeconds(0.01f);

        //创建文件长度缓冲区
        byte[] bytes = new byte[fileStream.Length];
        //读取文件
        fileStream.Read(bytes, 0, (int)fileStream.Length);
        //释放文件读取流
        fileStream.Close();
        fileStream.Dispose();
        fileStream = null;

        await new WaitForSeconds(0.02f);
        //创建Texture
        Texture2D texture = new Texture2D(1, 1);
        ImageConversion.LoadImage(texture, bytes);

        texture.name = path.CutoutStr("/", ".");
        actImg?.Invoke(texture);
        texture = null;

        await Resources.UnloadUnusedAssets();
      
    }

    /// <summary>
    /// There is no memory or disk lookup here: the address is always downloaded, and the bytes are
    /// written to the shared "common" cache folder only when that file is absent.
    /// </summary>
    public IEnumerator LoadImageIE_HTTPS(string picpath, Callback<Texture2D> callback, bool isDesDecode = false)
    {    {
            WWW www = new WWW(picpath);
            yield return www;
            // The bytes are cached where LoadTool looks for them, by the file name in the address.
            string filePath = Util.GetDirectory(Util.Directory_Cache, "common") + Util.GetFileNamePrefix(picpath);
            if (!File.Exists(filePath))
            {
                // A null or empty error string counts as success.
                if (www.error == "" || www.error == null)
                {
                    FileUtil.FileSavePngFile(www.bytes, filePath, "", null);
                }
            }
            Texture2D texture2d = www.texture;
            texture2d.name = picpath.CutoutStr(RectTool.RectMarkeX, RectTool.RectMarkeY);
            if (callback != null)
            {
                callback(texture2d);
            }
            www.Dispose();
            www = null;
            StringTool.ClearString(ref picpath);
            UnityEngine.Resources.UnloadUnusedAssets();
        }
    }


    /// <summary>
    /// Returns true only when the certificate has no policy errors, so any name mismatch or chain
    /// problem rejects the connection.
    /// </summary>
    private static bool CheckValidationResult(object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors errors)
    {
        return errors == System.Net.Security.SslPolicyErrors.None;
    }

    public IEnumerator loadthumb(string thumb, Callback<Sprite> callback)
    {

        if (thumb.IsValid())
        {
            WWW www = new WWW(thumb);
            yield return www;

            // The 0x0 size is replaced by the decoded image size in LoadImage.
            Texture2D texture2d = new Texture2D(0, 0);
            ImageConversion.LoadImage(texture2d, www.bytes);

            if (!www.error.IsValid())
            {
                Sprite headsprite = Sprite.Create(texture2d, new Rect(0, 0, texture2d.width, texture2d.height), new Vector2(0.5f, 0.5f));
                if (callback != null)
                {
                    callback(headsprite);
                }
                texture2d = null;
                headsprite = null;
            }
            www.Dispose();
            www = null;

        }
        yield return null;
    }

    /// <summary>
    /// 加载图片 Raw形式且带文件保存的
    /// </summary>
    /// <param name="saveDirectory"></param>
    /// <param name="picpath"></param>
    /// <returns></returns>
    public IEnumerator LoadRawImage(string saveDirectory, string id, string picpath, Callback<Texture2D> callback)
    {
        // The cache file is named by Util.GetFileNamePrefix of the address, not by a hash as in
        // LoadImageIE.
        string filename = Util.GetFileNamePrefix(picpath);

        string pathwritefile = Util.GetDirectory(saveDirectory, id) + filename;
        WWW www = null;
        if (File.Exists(pathwritefile))
        {
            www = new WWW(Util.GetLocalLoadFile(pathwritefile));
        }
        else
        {
            www = new WWW(picpath);
        }
        while (!www.isDone)
        {
            yield return null;
        }
        // After a local load the file already exists, so bytes are saved only after a network
        // load.
        if (!File.Exists(pathwritefile))
        {
            if (www.error == "" || www.error == null)
            {
                FileUtil.FileSavePngFile(www.bytes, pathwritefile, "", null);
            }
        }
        Texture2D texture2d = www.texture;


        texture2d.name = filename.CutoutStr_Last(".");

        if (callback != null)
        {
            callback(texture2d);
        }
        www.Dispose();
        www = null;
        UnityEngine.Resources.UnloadUnusedAssets();
    }

    public IEnumerator loadthumb(string saveDirectory,  string id,string picpath, Callback<Sprite> callback)
    {

        string filename = Util.GetFileNamePrefix(picpath);

        string pathwritefile = Util.GetDirectory(saveDirectory, id) + filename;
        WWW www = null;
        if (File.Exists(pathwritefile))
        {
            www = new WWW(Util.GetLocalLoadFile(pathwritefile));
        }
        else
        {
            www = new WWW(picpath);
        }
        while (!www.isDone)
        {
            yield return null;
        }
        if (!File.Exists(pathwritefile))
        {
            if (www.error == "" || www.error == null)
            {
                FileUtil.FileSavePngFile(www.bytes, pathwritefile, "", null);
            }
        }
        yield return null;
        Sprite headsprite = null;
        if (www.texture != null)
        {

            headsprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f));
            if (callback != null)
            {
                callback(headsprite);
            }
            headsprite = null;
        }

        www.Dispose();
        www = null;
        UnityEngine.Resources.UnloadUnusedAssets();
    }


}
