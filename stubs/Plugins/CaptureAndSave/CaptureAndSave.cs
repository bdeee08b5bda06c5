// 替身：Capture And Save 插件的 CaptureAndSave 与 CaptureAndSaveEventListener（非插件源码，按本应用的调用写成）
// 没有画面可截：在帧末把一张屏幕大小的空白图按扩展名编码成 JPG 或 PNG 写到给定路径，
// 成功发 onSuccess(路径)，失败发 onError(信息)。
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public static class CaptureAndSaveEventListener
{
    public static event Action<string> onSuccess;
    public static event Action<string> onError;

    internal static void Success(string message)
    {
        onSuccess?.Invoke(message);
    }

    internal static void Error(string message)
    {
        onError?.Invoke(message);
    }
}

public class CaptureAndSave : MonoBehaviour
{
    public void CaptureAndSaveAtPath(string path)
    {
        StartCoroutine(CaptureIE(path));
    }

    IEnumerator CaptureIE(string path)
    {
        yield return new WaitForEndOfFrame();
        string error = null;
        try
        {
            var tex = new Texture2D(Screen.width, Screen.height);
            bool png = path.EndsWith(".png", StringComparison.OrdinalIgnoreCase);
            string dir = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(dir))
            {
                Directory.CreateDirectory(dir);
            }
            File.WriteAllBytes(path, png ? tex.EncodeToPNG() : tex.EncodeToJPG());
        }
        catch (Exception e)
        {
            error = e.Message;
        }
        if (error == null)
        {
            CaptureAndSaveEventListener.Success(path);
        }
        else
        {
            CaptureAndSaveEventListener.Error(error);
        }
    }
}
