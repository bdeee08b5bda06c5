// 替身：Unity 引擎的 WWW 与 WWWForm（非 Unity 源码，按本应用的调用写成）
// WWW 建在 UnityWebRequest 之上，构造时即发出 GET；可 yield return，等到 isDone。
using System;
using System.Net;
using System.Text;
using UnityEngine.Networking;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly UnityWebRequest request;
        Texture2D decoded;

        public WWW(string url)
        {
            request = UnityWebRequest.Get(url);
            request.SendWebRequest();
        }

        public override bool keepWaiting => !request.isDone;

        public bool isDone => request.isDone;

        // 无错为 null；HTTP 错误如 "404 Not Found"
        public string error
        {
            get
            {
                if (!request.isDone || request.error == null)
                {
                    return null;
                }
                return request.isHttpError ? request.error.Substring("HTTP/1.1 ".Length) : request.error;
            }
        }

        public byte[] bytes => request.isDone && !request.isNetworkError ? request.downloadHandler.data : new byte[0];

        // 解不出图时像 Unity 一样给一张 8x8 的图
        public Texture2D texture
        {
            get
            {
                if (decoded == null)
                {
                    Texture2D tex = new Texture2D(2, 2);
                    if (!tex.LoadImage(bytes))
                    {
                        tex = new Texture2D(8, 8);
                    }
                    decoded = tex;
                }
                return decoded;
            }
        }

        // 没有声音：按下载的文件名给一段空的声音
        public AudioClip GetAudioClip()
        {
            return AudioClip.Create(System.IO.Path.GetFileNameWithoutExtension(request.url), 0, 1, 44100, false);
        }

        public void Dispose()
        {
            request.Dispose();
        }
    }

    public class WWWForm
    {
        readonly StringBuilder fields = new StringBuilder();

        public void AddField(string fieldName, string value)
        {
            if (fields.Length > 0)
            {
                fields.Append('&');
            }
            fields.Append(WebUtility.UrlEncode(fieldName)).Append('=').Append(WebUtility.UrlEncode(value));
        }

        public byte[] data => Encoding.UTF8.GetBytes(fields.ToString());
    }
}
