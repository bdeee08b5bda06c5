// 替身：UniWebView 插件（UniWebView、UniWebViewMessage、UniWebViewTransitionEdge）（非插件源码，按本应用的调用写成）
// 没有真的浏览器：Load 用引擎替身的 UnityWebRequest 取页面（走本地替身服务器），先发 OnPageStarted，
// 再按结果发 OnPageFinished(状态码, url) 或 OnPageErrorReceived(错误码, 信息)。
// "uniwebview://路径?键=值" 形式的 url 不取页面，而是像网页发来消息那样发 OnMessageReceived（测试可借 Load 模拟）。
// JavaScript 不执行，回调照常得到一个成功的空结果。
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public enum UniWebViewTransitionEdge
{
    /// <summary>
    /// Only None exists in this stub; the plugin's enum also has the Top, Left, Bottom and Right
    /// edges.
    /// </summary>
    None,
}

/// <summary>
/// 网页发来的消息：uniwebview://Path?Args
/// </summary>
public struct UniWebViewMessage
{
    public string Path;
    public Dictionary<string, string> Args;

    public UniWebViewMessage(string url)
    {
        string rest = url.Substring(url.IndexOf("://", StringComparison.Ordinal) + 3);
        int q = rest.IndexOf('?');
        Path = Uri.UnescapeDataString(q >= 0 ? rest.Substring(0, q) : rest).TrimEnd('/');
        Args = new Dictionary<string, string>();
        if (q >= 0)
        {
            foreach (string pair in rest.Substring(q + 1).Split('&'))
            {
                if (pair.Length == 0)
                {
                    continue;
                }
                int e = pair.IndexOf('=');
                string key = Uri.UnescapeDataString(e >= 0 ? pair.Substring(0, e) : pair);
                Args[key] = e >= 0 ? Uri.UnescapeDataString(pair.Substring(e + 1)) : "";
            }
        }
    }
}

/// <summary>
/// JavaScript 调用的结果。
/// </summary>
public class UniWebViewNativeResultPayload
{
    public string identifier;
    public string resultCode;
    public string data;
}

public class UniWebView : MonoBehaviour
{
    public delegate void MessageReceivedDelegate(UniWebView webView, UniWebViewMessage message);
    public delegate void PageStartedDelegate(UniWebView webView, string url);
    public delegate void PageFinishedDelegate(UniWebView webView, int statusCode, string url);
    public delegate void PageErrorReceivedDelegate(UniWebView webView, int errorCode, string errorMessage);
    public delegate bool ShouldCloseDelegate(UniWebView webView);

    public event MessageReceivedDelegate OnMessageReceived;
    public event PageStartedDelegate OnPageStarted;
    public event PageFinishedDelegate OnPageFinished;
    public event PageErrorReceivedDelegate OnPageErrorReceived;
    public event ShouldCloseDelegate OnShouldClose;

    public RectTransform ReferenceRectTransform { get; set; }

    // 访问过的页面；当前页在末尾
    readonly List<string> history = new List<string>();
    Coroutine loading;

    /// <summary>
    /// 当前页的 url（没载入过为 null）。
    /// </summary>
    public string Url => history.Count > 0 ? history[history.Count - 1] : null;

    /// <summary>
    /// 替身的观察口：Show 后为 true，Hide 后为 false。
    /// </summary>
    public bool Shown { get; private set; }

    /// <summary>
    /// 替身的观察口：最后载入成功的页面的 &lt;title&gt;（出错时为 null）。
    /// </summary>
    public string Title { get; private set; }

    public bool CanGoBack => history.Count > 1;

    /// <summary>
    /// Empty in this stub, as are the two setters below; the plugin passes these options on to the
    /// native web view.
    /// </summary>
    public void SetZoomEnabled(bool enabled)
    {
    }

    public void SetUseWideViewPort(bool use)
    {
    }

    public void SetCalloutEnabled(bool enabled)
    {
    }

    // 没有原生视图可摆，位置大小由 ReferenceRectTransform 决定
    public void UpdateFrame()
    {
    }

    public void Load(string url)
    {
        if (url.StartsWith("uniwebview://", StringComparison.OrdinalIgnoreCase))
        {
            OnMessageReceived?.Invoke(this, new UniWebViewMessage(url));
            return;
        }
        if (history.Count == 0 || history[history.Count - 1] != url)
        {
            history.Add(url);
        }
        Fetch(url);
    }

    public void Reload()
    {
        if (Url != null)
        {
            Fetch(Url);
        }
    }

    public void GoBack()
    {
        if (CanGoBack)
        {
            // The plugin asks the native view to go back; this stub drops the last history entry
            // and fetches the previous url again.
            history.RemoveAt(history.Count - 1);
            Fetch(Url);
        }
    }

    /// <summary>
    /// Sets Shown and calls completionHandler at once, ignoring fade, edge and duration, and Hide
    /// below does the same; the plugin runs the native transition and calls completionHandler when
    /// it ends.
    /// </summary>
    public bool Show(bool fade = false, UniWebViewTransitionEdge edge = UniWebViewTransitionEdge.None, float duration = 0.4f, Action completionHandler = null)
    {
        Shown = true;
        completionHandler?.Invoke();
        return true;
    }

    public bool Hide(bool fade = false, UniWebViewTransitionEdge edge = UniWebViewTransitionEdge.None, float duration = 0.4f, Action completionHandler = null)
    {
        Shown = false;
        completionHandler?.Invoke();
        return true;
    }

    public void AddJavaScript(string jsString, Action<UniWebViewNativeResultPayload> completionHandler = null)
    {
        completionHandler?.Invoke(new UniWebViewNativeResultPayload { resultCode = "0", data = "" });
    }

    public void EvaluateJavaScript(string jsString, Action<UniWebViewNativeResultPayload> completionHandler = null)
    {
        completionHandler?.Invoke(new UniWebViewNativeResultPayload { resultCode = "0", data = "" });
    }

    /// <summary>
    /// 替身的入口：模拟网页要求关闭（如安卓返回键），返回监听者是否同意关闭。
    /// </summary>
    public bool RequestClose()
    {
        return OnShouldClose == null || OnShouldClose(this);
    }

    void Fetch(string url)
    {
        if (loading != null)
        {
            StopCoroutine(loading);
        }
        loading = StartCoroutine(FetchIE(url));
    }

    IEnumerator FetchIE(string url)
    {
        OnPageStarted?.Invoke(this, url);
        using (var request = UnityWebRequest.Get(url))
        {
            yield return request.SendWebRequest();
            loading = null;
            Title = request.isNetworkError || request.isHttpError ? null : TitleOf(request.downloadHandler.text);
            if (request.isNetworkError)
            {
                // The error code is always -1 in this stub; the plugin passes on the platform's
                // own error code.
                OnPageErrorReceived?.Invoke(this, -1, request.error);
            }
            else
            {
                OnPageFinished?.Invoke(this, StatusOf(request), url);
            }
        }
    }

    static string TitleOf(string html)
    {
        int a = html.IndexOf("<title>", StringComparison.OrdinalIgnoreCase);
        int b = html.IndexOf("</title>", StringComparison.OrdinalIgnoreCase);
        return a >= 0 && b > a ? System.Net.WebUtility.HtmlDecode(html.Substring(a + 7, b - a - 7)) : "";
    }

    // 成功算 200；HTTP 错误的状态码取自 error（"HTTP/1.1 404 Not Found"）
    static int StatusOf(UnityWebRequest request)
    {
        if (!request.isHttpError)
        {
            return 200;
        }
        var parts = (request.error ?? "").Split(' ');
        return parts.Length > 1 && int.TryParse(parts[1], out int code) ? code : 500;
    }
}
