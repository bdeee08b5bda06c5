/*
 * Loads an image as a coroutine. It reads a cached copy from the common cache directory when one
 * exists and otherwise fetches picpath, waiting a frame per step until done. It builds a
 * Texture2D, DES-decrypting first if asked, caches freshly fetched bytes, and passes the texture
 * or null to the callback.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.IO;

/// <summary>
/// 加载图像
/// </summary>
public class LoadTool {
    
	public IEnumerator LoadImageIE(string picpath, Callback<Texture2D> callback, bool isDesDecode = false)
	{

		string Name = Util.GetFileNamePrefix(picpath); 
		string dir  = Util.GetDirectory(Util.Directory_Cache, "common");

		string filePath = ""; 

		filePath = dir + Name;
       
		WWW www ;

		if(System.IO.File.Exists(filePath))
		{
			www = new WWW(Util.GetLocalLoadFile(filePath));  
		}
		else
		{
			//按理说，这个图片肯定已经预先加载好了
			www = new WWW(picpath);
		}
		
		while (!www.isDone) {
			yield return null;
		}

        // The 0x0 size is a placeholder; LoadImage resizes the texture to the decoded image.
        Texture2D tex = new Texture2D(0, 0);
        if (isDesDecode)
        {
            tex.LoadImage(DesForImage.DesDecodeFile(www.bytes, AppConst.ResPassward));
        }
        else {
            tex.LoadImage(www.bytes);
        }

		// Only bytes downloaded without error are cached; they are saved before decoding, so
		// the cache keeps the encrypted form.
		if(!System.IO.File.Exists(filePath) && string.IsNullOrEmpty(www.error))
		{
			FileUtil.FileSavePngFile(www.bytes, filePath, "");
		}

		// A payload of 256 bytes or fewer counts as a failure, so the callback gets null.
		if(callback != null && www.bytes.Length > 256)
		{
			callback(tex);
		}
		else if (callback != null)
		{
			callback(null);
		}

		www.Dispose();
		www = null;
		tex = null;
        Resources.UnloadUnusedAssets();
	}
}
