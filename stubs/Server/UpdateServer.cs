// 替身：更新服务器（UrlUtil.SERVER_PATH_A 下的 res/，与 VersionCheck 的安装包地址），非原服务器代码。
// 版本表与包的 MD5 在请求时由界面文件夹和 hot.dll 算出。
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public static class UpdateServer
{
    public const string Host = "www.appupdates.example";
    const string Res = "/down/appRes/appUpdate/homeapp/homeappmr/res/";
    const string Manifest = "android.bin";
    const string HotDll = "hot.dll";
    const string Octet = "application/octet-stream";

    public static Task Handle(HttpContext ctx, string path)
    {
        if (path == "/down/app.apk" || path == "/down/app_interior.apk")
        {
            return StubServer.Bytes(ctx, Apk(AppVersion(Settings())), "application/vnd.android.package-archive");
        }
        if (!path.StartsWith(Res, StringComparison.Ordinal))
        {
            return StubServer.NotFound(ctx);
        }
        string file = path.Substring(Res.Length);
        if (file == "bundle_list.txt")
        {
            return StubServer.Bytes(ctx, Encrypt(BundleList()), Octet);
        }
        if (file == "selvovan.txt")
        {
            return StubServer.Bytes(ctx, Encrypt(AppSetting()), Octet);
        }
        if (file.StartsWith("android/", StringComparison.Ordinal))
        {
            byte[] bundle = Bundle(file.Substring("android/".Length));
            return bundle == null ? StubServer.NotFound(ctx) : StubServer.Bytes(ctx, bundle, Octet);
        }
        if (file == "dll_android/" + HotDll && File.Exists(DllPath))
        {
            return StubServer.Bytes(ctx, File.ReadAllBytes(DllPath), Octet);
        }
        return StubServer.NotFound(ctx);
    }

    static string DllPath
    {
        get { return Path.Combine(StubServer.DllDir, HotDll); }
    }

    static JObject Settings()
    {
        return (JObject)StubServer.Data("settings.json");
    }

    static string AppVersion(JObject settings)
    {
        return StubServer.Env("STUB_SERVER_APP_VERSION", (string)settings["app_version"]);
    }

    /// <summary>
    /// 应用的加密文本格式：UTF-8 文本经 BundleSys 的 AES（与 BundleSys.WriteTextFile 相同）
    /// </summary>
    static byte[] Encrypt(string text)
    {
        return AssetBundleDes.AESEncrypt(Encoding.UTF8.GetBytes(text), BundleSys.aeskey.strIV);
    }

    /// <summary>
    /// 与 BundleSys.GetMD5HashFromFile 同样的写法：大写两位十六进制
    /// </summary>
    static string Md5(byte[] data)
    {
        return Convert.ToHexString(MD5.HashData(data));
    }

    /// <summary>
    /// bundle_list.txt：每个界面包与 android.bin 的 MD5，hot.dll 的 MD5，资源版本
    /// </summary>
    static string BundleList()
    {
        JObject settings = Settings();
        var res = new Dictionary<string, string>();
        foreach (string name in ViewNames())
        {
            res[name + ".bin"] = Md5(Bundle(name + ".bin"));
        }
        res[Manifest] = Md5(Bundle(Manifest));
        var scripts = new Dictionary<string, string>();
        if (File.Exists(DllPath))
        {
            scripts[HotDll] = Md5(File.ReadAllBytes(DllPath));
        }
        string version = StubServer.Env("STUB_SERVER_RES_VERSION", (string)settings["res_version"]);
        var jd = new BundleUpdateJson
        {
            id = (string)settings["id"],
            version = version,
            version_ios = version,
            version_android = version,
            mainfest = Manifest,
            updated = true,
            // BundleUpdate 用 scripts_android 列出要下的脚本并核对 MD5
            scripts_ios = scripts,
            scripts_android = scripts,
            androidres = res
        };
        return JsonConvert.SerializeObject(jd);
    }

    /// <summary>
    /// selvovan.txt：APPSetting；新版本号取设置，安装包的 MD5 与大小由安装包算出
    /// </summary>
    static string AppSetting()
    {
        JObject settings = Settings();
        var app = (JObject)settings["app"].DeepClone();
        string version = AppVersion(settings);
        byte[] apk = Apk(version);
        app["newVersion_Android"] = version;
        app["newVersion_Ios"] = version;
        app["newVersionMD5_Android"] = Md5(apk);
        app["newVersionSize_Android"] = (apk.Length / 1048576.0).ToString("0.00", CultureInfo.InvariantCulture);
        return app.ToString(Formatting.None);
    }

    /// <summary>
    /// 假安装包：约 64 KB 文本，随版本号变
    /// </summary>
    static byte[] Apk(string version)
    {
        var sb = new StringBuilder();
        for (int i = 0; sb.Length < 65536; i++)
        {
            sb.Append("homeapp stand-in apk ").Append(version).Append(" #").Append(i).Append('\n');
        }
        return Encoding.ASCII.GetBytes(sb.ToString());
    }

    static List<string> ViewNames()
    {
        if (!Directory.Exists(StubServer.ViewsDir))
        {
            return new List<string>();
        }
        return Directory.GetFiles(StubServer.ViewsDir, "*.prefab")
            .Select(Path.GetFileNameWithoutExtension)
            .OrderBy(n => n, StringComparer.Ordinal)
            .ToList();
    }

    /// <summary>
    /// 包文件：&lt;name&gt;.bin = {"assets":{"&lt;name&gt;": 界面 JSON}}；android.bin 为清单（无依赖）
    /// </summary>
    static byte[] Bundle(string file)
    {
        List<string> names = ViewNames();
        if (file == Manifest)
        {
            var bundles = new JObject();
            foreach (string n in names)
            {
                bundles[n + ".bin"] = new JArray();
            }
            var manifest = new JObject { ["assets"] = new JObject { ["AssetBundleManifest"] = new JObject { ["bundles"] = bundles } } };
            return Encoding.UTF8.GetBytes(manifest.ToString(Formatting.None));
        }
        string name = Path.GetFileNameWithoutExtension(file);
        if (file != name + ".bin" || !names.Contains(name))
        {
            return null;
        }
        string view = File.ReadAllText(Path.Combine(StubServer.ViewsDir, name + ".prefab")).Trim();
        return Encoding.UTF8.GetBytes("{\"assets\":{" + JsonConvert.ToString(name) + ":" + view + "}}");
    }
}
