// 替身：应用所连的各个服务器（更新服务器、内容接口、表同步、图片与模型主机、网页视图打开的网站），
// 一个绑定 127.0.0.1 的本地 ASP.NET 程序，按原主机名（Host 头）和路径分路。非原服务器代码。
using System;
using System.IO;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json.Linq;

public static class StubServer
{
    /// <summary>
    /// 数据文件夹（STUB_SERVER_DATA）、界面文件夹（STUB_SERVER_VIEWS）、hot.dll 所在文件夹（STUB_SERVER_DLL）
    /// </summary>
    public static string DataDir;
    public static string ViewsDir;
    public static string DllDir;

    public static void Main(string[] args)
    {
        Create(args).Run();
    }

    /// <summary>
    /// 建好服务器（未启动）；端口取 STUB_SERVER_PORT，默认 5080
    /// </summary>
    public static WebApplication Create(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        string port = Env("STUB_SERVER_PORT", "5080");
        builder.WebHost.UseUrls("http://127.0.0.1:" + port);

        // 仓库根：含 002_HtmlTool 的那一级，先从内容根往上找，再从程序所在处往上找
        string repo = FindRepo(builder.Environment.ContentRootPath) ?? FindRepo(AppContext.BaseDirectory) ?? ".";
        DataDir = Path.GetFullPath(Env("STUB_SERVER_DATA", Path.Combine(repo, "stubs", "Server", "data")));
        ViewsDir = Path.GetFullPath(Env("STUB_SERVER_VIEWS", Path.Combine(repo, "002_HtmlTool", "Resources", "Prefab")));
        DllDir = Path.GetFullPath(Env("STUB_SERVER_DLL", Path.Combine(repo, "001_hot", "bin", "Debug", "net10.0")));

        var app = builder.Build();
        app.Run(Handle);
        app.Lifetime.ApplicationStarted.Register(() =>
            Console.WriteLine("stand-in server on http://127.0.0.1:" + port + " (data " + DataDir + ")"));
        return app;
    }

    static Task Handle(HttpContext ctx)
    {
        string host = ctx.Request.Host.Host.ToLowerInvariant();
        string path = ctx.Request.Path.Value ?? "/";
        switch (host)
        {
            case UpdateServer.Host:
                return UpdateServer.Handle(ctx, path);
            case "www.homeapp.example":
            case "www.homeshop.example":
                if (path == "/api/app.json.php")
                {
                    return ContentApi.Handle(ctx);
                }
                break;
            case "www.mainsite.example":
                if (path == "/api/tables/list")
                {
                    return ContentApi.Tables(ctx);
                }
                break;
        }
        if (WebPages.Serves(host))
        {
            return WebPages.Handle(ctx, host, path);
        }
        return Placeholders.Handle(ctx, host + path);
    }

    public static string Env(string name, string fallback)
    {
        string v = Environment.GetEnvironmentVariable(name);
        return string.IsNullOrEmpty(v) ? fallback : v;
    }

    static string FindRepo(string dir)
    {
        for (var d = new DirectoryInfo(dir); d != null; d = d.Parent)
        {
            if (Directory.Exists(Path.Combine(d.FullName, "002_HtmlTool")))
            {
                return d.FullName;
            }
        }
        return null;
    }

    /// <summary>
    /// 读 data/ 下的 JSON 文件（每次请求都读，改了数据即生效）
    /// </summary>
    public static JToken Data(string file)
    {
        return JToken.Parse(File.ReadAllText(Path.Combine(DataDir, file)));
    }

    public static Task Bytes(HttpContext ctx, byte[] body, string type)
    {
        ctx.Response.ContentType = type;
        ctx.Response.ContentLength = body.Length;
        return ctx.Response.Body.WriteAsync(body, 0, body.Length);
    }

    public static Task NotFound(HttpContext ctx)
    {
        ctx.Response.StatusCode = 404;
        return Task.CompletedTask;
    }
}
