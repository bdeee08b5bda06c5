/*
 * Frees an Image's sprite when its renderer goes off screen and enables the component again when
 * it comes back, using Unity's visibility callbacks. It can also decode a local image file into a
 * sprite for that Image, and it has a coroutine that fetches a URL with WWW and passes the result
 * to a callback.
 */
using System.IO;
using System.Collections;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class ImageLoadVisible : MonoBehaviour
{
    public string path;
    public string networkPath;
    public bool IsHideClean = true;
    private Image image;
    private WWW www = null;
    private void Start()
    {
        image = this.GetComponent<Image>();
        // Unity sends OnBecameVisible and OnBecameInvisible only to objects with a Renderer, so
        // one is added when none exists.
        if (this.gameObject.GetComponent<MeshRenderer>() == null)
        {
            this.gameObject.AddComponent<MeshRenderer>();
        }
    }

    public void OnBecameVisible()
    {
        this.enabled = true;
    }

    public void OnBecameInvisible()
    {
        // With IsHideClean false the sprite stays and the component stays enabled while off
        // screen.
        if (!IsHideClean)
        {
            return;
        }
        this.GetComponent<Image>().sprite = null;
        // Called after the sprite reference is dropped, so a texture no longer in use can be
        // released.
        Resources.UnloadUnusedAssets();
        this.enabled = false;
    }

    public void DownloadData()
    {
    }

    private IEnumerator LoadBigTex(string Value)
    {
        Resources.UnloadUnusedAssets();
        // The 2x2 size is only a start; LoadImage resizes the texture to the decoded image.
        Texture2D tex = new Texture2D(2, 2, TextureFormat.ARGB32, true);  //如果不是Unity5.6以上版本，请用new Texture2D(2,2,TextureFormat.ARGB32,true);
        tex.filterMode = FilterMode.Trilinear;
        tex.mipMapBias = -0.5f;
        tex.anisoLevel = 9;
        FileStream fs = new FileStream(Value, FileMode.Open, FileAccess.ReadWrite);    //打开指定目录的文件，参数有映射到内存的名字、打开方式、访问权限。注意名字是映射在内存的，和unity中同名的资源没有关系。
        fs.Seek(0, SeekOrigin.Begin);         //针对文件流中的开始处偏移的字节数，参数offset为要偏移的字节数，必须为Int64类型。参数origin为开始点，为枚举型。开始点有三种：从文件开始处、从偏移点开始、到文件末尾。
        byte[] bytes = new byte[fs.Length];
        // The whole file is read into memory with a single Read call.
        fs.Read(bytes, 0, (int)fs.Length);
        fs.Close();                         //关闭文件流
        fs.Dispose();                       //释放资源
        fs = null;
        // Yields null, so decoding happens on the next frame.
        yield return fs;
        // An empty file leaves the current sprite untouched.
        if (bytes.Length != 0)
        {
            tex.LoadImage(bytes);
            if (image != null)
            {
                // The sprite covers the full texture with a centered pivot.
                image.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            }
        }
    }

    public void Refresh()
    {
    }

    private IEnumerator LoadData(String url, Action<WWW> cb)
    {
        // The url must have at least two characters; if either of its last two contains "/", as in
        // ".../" or ".../a", the callback gets null and nothing is fetched.
        if (url.Substring(url.Length - 2, 2).Contains("/"))
        {
            cb(null);
            yield break;
        }
        www = new WWW(url);
        yield return www;
        // The callback gets the WWW on success and null on error, so callers must check for null.
        if (string.IsNullOrEmpty(www.error))
        {
            cb(www);
        }
        else
        {
            Debug.LogError("加载!" + url + www.error);
            cb(null);
        }
    }
}
