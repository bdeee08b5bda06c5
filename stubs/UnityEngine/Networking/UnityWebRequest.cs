// 替身：Unity 引擎的 UnityWebRequest / UnityWebRequestAsyncOperation（非 Unity 源码，按本应用的调用写成）
// 请求在工作线程上经 HttpClient 发出，进度与结果经 EngineLoop.Post 回到主线程。
// http/https 一律发往 UNITY_STUB_SERVER（默认 http://127.0.0.1:5080），路径与查询不变，原主机名放在 Host 头里。
// 本地路径与 file:// 从磁盘读。没有网络（UNITY_STUB_OFFLINE=1 或宿主设为 NotReachable）时 http/https 不发出，以连接错误结束。
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        const string ServerVar = "UNITY_STUB_SERVER";
        const string DefaultServer = "http://127.0.0.1:5080";
        const int MaxRedirects = 32;

        // 不走系统代理、不自动跳转（跳转也要改道到替身服务器）
        static readonly HttpClient client = new HttpClient(new SocketsHttpHandler
        {
            UseProxy = false,
            AllowAutoRedirect = false,
            AutomaticDecompression = DecompressionMethods.All,
        });

        public string url { get; }
        readonly string method;
        readonly byte[] body;
        readonly string contentType;
        readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        UnityWebRequestAsyncOperation operation;
        bool disposed;

        UnityWebRequest(string url, string method, byte[] body, string contentType)
        {
            this.url = url;
            this.method = method;
            this.body = body;
            this.contentType = contentType;
            downloadHandler = new DownloadHandlerBuffer();
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri, "GET", null, null);
        }

        public static UnityWebRequest Put(string uri, byte[] bodyData)
        {
            return new UnityWebRequest(uri, "PUT", bodyData, "application/octet-stream");
        }

        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            return new UnityWebRequest(uri, "POST", formData.data, "application/x-www-form-urlencoded");
        }

        public DownloadHandler downloadHandler { get; set; }
        public bool isDone { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        public string error { get; private set; }
        public float downloadProgress { get; private set; }

        public void SetRequestHeader(string name, string value)
        {
            headers[name] = value;
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (operation != null)
            {
                throw new InvalidOperationException("UnityWebRequest has already been sent; its field cannot be altered");
            }
            operation = new UnityWebRequestAsyncOperation { webRequest = this };
            DownloadHandler handler = downloadHandler;
            Task.Run(() => Run(handler));
            return operation;
        }

        public void Dispose()
        {
            if (disposed)
            {
                return;
            }
            disposed = true;
            cancel.Cancel();
            downloadHandler?.Dispose();
        }

        // 工作线程：取数据，写文件，再把结果交回主线程
        async Task Run(DownloadHandler handler)
        {
            byte[] data = null;
            string err = null;
            bool netErr = false;
            try
            {
                if (IsHttp(url))
                {
                    // Unity does not check internetReachability before sending, so refusing the
                    // request here happens only in this stub.
                    if (Application.internetReachability == NetworkReachability.NotReachable)
                    {
                        // 手机没有网络：什么也不发，像连接被拒一样结束
                        throw new HttpRequestException("offline");
                    }
                    data = await Fetch(cancel.Token);
                }
                else
                {
                    string path = LocalPath(url);
                    if (!File.Exists(path))
                    {
                        throw new FileNotFoundException(path);
                    }
                    data = await File.ReadAllBytesAsync(path, cancel.Token);
                }
                if (status >= 400)
                {
                    err = "HTTP/1.1 " + status + " " + reason;
                }
                else if (handler is DownloadHandlerFile file)
                {
                    // Unity's file handler writes to disk as data arrives; here the whole body is
                    // first held in memory and written only after the transfer ends without an
                    // HTTP error status.
                    file.Write(data);
                }
            }
            catch (OperationCanceledException) when (cancel.IsCancellationRequested)
            {
                netErr = true;
                err = "Request aborted";
            }
            catch (TaskCanceledException)
            {
                netErr = true;
                err = "Request timeout";
            }
            catch (Exception e) when (e is HttpRequestException || e is IOException || e is UriFormatException || e is UnauthorizedAccessException)
            {
                netErr = true;
                err = status > 0 ? "Failed to receive data" : "Cannot connect to destination host";
            }
            EngineLoop.Post(() =>
            {
                isNetworkError = netErr;
                isHttpError = !netErr && status >= 400;
                error = err;
                handler?.SetData(netErr ? null : data);
                downloadProgress = 1f;
                isDone = true;
                operation.Complete();
            });
        }

        // 只在工作线程上读写
        int status;
        string reason;

        // 向替身服务器发请求，跳转也照样改道
        async Task<byte[]> Fetch(CancellationToken token)
        {
            Uri target = new Uri(url);
            string verb = method;
            for (int i = 0; ; i++)
            {
                using (HttpRequestMessage request = Routed(target, verb))
                using (HttpResponseMessage response = await client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, token))
                {
                    int code = (int)response.StatusCode;
                    Uri location = response.Headers.Location;
                    if (code >= 300 && code < 400 && location != null && i < MaxRedirects)
                    {
                        target = location.IsAbsoluteUri ? location : new Uri(target, location);
                        if (code == 303 || ((code == 301 || code == 302) && verb == "POST"))
                        {
                            verb = "GET";
                        }
                        continue;
                    }
                    status = code;
                    reason = response.ReasonPhrase;
                    long total = response.Content.Headers.ContentLength ?? -1;
                    MemoryStream buffer = new MemoryStream();
                    using (Stream stream = await response.Content.ReadAsStreamAsync(token))
                    {
                        byte[] chunk = new byte[81920];
                        int n;
                        while ((n = await stream.ReadAsync(chunk, 0, chunk.Length, token)) > 0)
                        {
                            buffer.Write(chunk, 0, n);
                            if (total > 0)
                            {
                                float p = Math.Min(1f, (float)buffer.Length / total);
                                EngineLoop.Post(() => Progress(p));
                            }
                        }
                    }
                    return buffer.ToArray();
                }
            }
        }

        HttpRequestMessage Routed(Uri target, string verb)
        {
            string server = Environment.GetEnvironmentVariable(ServerVar);
            if (string.IsNullOrEmpty(server))
            {
                server = DefaultServer;
            }
            HttpRequestMessage request = new HttpRequestMessage(new HttpMethod(verb), server.TrimEnd('/') + target.PathAndQuery);
            request.Headers.Host = target.Authority;
            if (body != null && verb != "GET")
            {
                request.Content = new ByteArrayContent(body);
                request.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
            }
            foreach (KeyValuePair<string, string> pair in headers)
            {
                if (!request.Headers.TryAddWithoutValidation(pair.Key, pair.Value) && request.Content != null)
                {
                    request.Content.Headers.Remove(pair.Key);
                    request.Content.Headers.TryAddWithoutValidation(pair.Key, pair.Value);
                }
            }
            return request;
        }

        void Progress(float p)
        {
            if (!isDone)
            {
                downloadProgress = p;
                operation.SetProgress(p);
            }
        }

        static bool IsHttp(string u)
        {
            return u != null && (u.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || u.StartsWith("https://", StringComparison.OrdinalIgnoreCase));
        }

        // file:///a/b 与 file://a/b 都取 "file://" 之后的部分
        static string LocalPath(string u)
        {
            if (u == null)
            {
                throw new UriFormatException("URL not set");
            }
            if (u.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                u = u.Substring(7);
                if (!File.Exists(u) && u.Contains('%'))
                {
                    u = Uri.UnescapeDataString(u);
                }
            }
            return u;
        }
    }
}
