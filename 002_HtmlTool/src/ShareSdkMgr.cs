/*
 * Wraps a ShareSDK component on the same object. Awake finds or adds the component and routes its
 * results here. DevInfo passes the platform settings through, and Share shows the platform list
 * for a web-page share while keeping one success callback.
 */
using System;
using System.Collections;
using cn.sharesdk.unity3d;
using UnityEngine;

/// <summary>
/// 分享（ShareSDK）：平台配置由远端设置下发，分享成功后回调
/// </summary>
public class ShareSdkMgr : X_SingletonMonoBehaviour<ShareSdkMgr>
{
    ShareSDK ssdk;
    Action onShareOk;

    public override void Awake()
    {
        base.Awake();
        ssdk = GetComponent<ShareSDK>();
        if (ssdk == null)
        {
            ssdk = gameObject.AddComponent<ShareSDK>();
        }
        // Must run before any Share call, because results only reach OnShareResult through this
        // handler.
        ssdk.shareHandler = OnShareResult;
    }

    /// <summary>
    /// 各分享平台的配置
    /// </summary>
    public DevInfoSet DevInfo
    {
        get { return ssdk.devInfo; }
        set { ssdk.devInfo = value; }
    }

    /// <summary>
    /// 分享网页（带截图）：弹出平台列表，分享成功时调 onOk
    /// </summary>
    public void Share(string title, string content, string imagePath, string url, Action onOk)
    {
        var sc = new ShareContent();
        sc.SetTitle(title);
        sc.SetText(content);
        sc.SetImagePath(imagePath);
        sc.SetUrl(url);
        sc.SetShareType(ContentType.Webpage);
        // Only one callback is kept; a second Share before a result replaces the first one.
        onShareOk = onOk;
        ssdk.ShowPlatformList(null, sc, 100, 100);
    }

    void OnShareResult(int reqID, ResponseState state, PlatformType type, Hashtable data)
    {
        if (state == ResponseState.Success)
        {
            onShareOk?.Invoke();
        }
        else if (state == ResponseState.Fail)
        {
            Debug.LogWarning("share fail: " + (data != null ? data["error_msg"] : ""));
        }
        // Cleared on every result, success or not, so a callback runs at most once.
        onShareOk = null;
    }
}
