/*
 * Saves screenshots as JPG files on Android in two ways. Capture builds a timestamped path under
 * the device's DCIM/Screenshots folder and hands it to the assigned CaptureAndSave component.
 * CaptureTex starts a coroutine that reads the screen into a texture itself and writes it under
 * persistentDataPath/ARJT. CaptureTex reports the written path, or null on failure, through its
 * callback.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Android;
public class CaptureSetting : SingletonMonoBehaviour<CaptureSetting> {
    string url;
    public CaptureAndSave captureAndSave;
    void Awake() {
    }
    public void Capture() {
        #region 截图保存到相册
        // Permission is requested only when it is missing, and the code goes on to create the
        // folder without waiting for the answer.
        if (!Permission.HasUserAuthorizedPermission(Permission.ExternalStorageWrite))//判断用户是否同意写入权限
        {
            Permission.RequestUserPermission(Permission.ExternalStorageWrite);//如果没有向用户申请相应权限
        }
        url = Application.persistentDataPath.CutoutStr_Last("/Android") + "/DCIM/Screenshots";//图片地址 （此处保存到相册）
        if (!Directory.Exists(url)) {
            Directory.CreateDirectory(url);
        }
        if (captureAndSave) {
            // The file name is appended only when a CaptureAndSave is assigned; without one, url
            // stays the bare folder and nothing is captured.
            url = $"{url}/ARJT_{RectTool.GetTimeStamp(true)}.jpg";
        }
        #endregion
        if (captureAndSave) {
            captureAndSave.CaptureAndSaveAtPath(url);
        }
    }
    /// <summary>
    /// 用y原图无图像变化读取图像，一张1080的截图，泥腿一千万
    /// </summary>
    public void CaptureTex(System.Action<string> action) {
        string parentUri = Application.persistentDataPath + "/ARJT";
        if (!Directory.Exists(parentUri)) {
            Directory.CreateDirectory(parentUri);
        }
        string sUri = parentUri + "/ARJT_" + RectTool.GetTimeStamp(true) + ".jpg";
        StartCoroutine(SaveImg(sUri, action));
    }
    /// <summary>
    /// 用y原图无图像变化读取图像，一张1080的截图，泥腿一千万
    /// </summary>
    IEnumerator SaveImg(string _url, System.Action<string> action) {
        //等待渲染线程结束
        yield return new WaitForEndOfFrame();
        try {
            // This runs after WaitForEndOfFrame, so ReadPixels copies the finished frame at full
            // screen size.
            Texture2D t = new Texture2D(Screen.width, Screen.height);
            t.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, true);
            t.Apply();
            //编码旧版texture为jpg
            byte[] b = t.EncodeToJPG();
            // The texture is destroyed right after encoding, because only the JPG bytes are needed
            // from here on.
            Destroy(t);
            //存进路径
            File.WriteAllBytes(_url, b);
            action?.Invoke(_url);
        } catch (System.Exception e) {
            Debug.Log(e.Message);
            action?.Invoke(null);
        }
        yield return null;
        StopCoroutine(SaveImg(_url, action));
    }
    public void OpenDirectory() {
    }
}
