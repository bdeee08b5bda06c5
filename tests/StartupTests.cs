/*
 * Runs the app's startup from start to finish through the App and Host helpers and checks what it
 * leaves on disk and in the UI. It covers bundle download and the MD5 list it records, the hot
 * DLL, the splash screen, starting with no server, and table sync into SQLite. Most tests boot and
 * wait for the wizard or homepage, then read back the local version list. Tests that need a
 * changed server swap the stub server's directories or environment variables for copies and
 * restore them in finally blocks. The shared "app" collection keeps xUnit from running these tests
 * in parallel, because they change static server paths and process environment variables.
 */
extern alias server;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// 启动：闪屏、资源包更新、热更 DLL、核心包、数据同步、首页与首次的偏好向导
[Collection("app")]
public class StartupTests
{
    /// <summary>
    /// Local folder that bundles are saved into; list keys are file names joined straight onto it.
    /// </summary>
    static string ResDir { get { return UrlUtil.LOCAL_RES_PATH; } }

    /// <summary>
    /// Reads the saved version list with the encrypted flag, the same way the round-trip test
    /// writes and reads its file.
    /// </summary>
    static BundleUpdateJson LocalList()
    {
        return JsonConvert.DeserializeObject<BundleUpdateJson>(BundleSys.ReadTextFile(UrlUtil.LOCAL_PATH + BundleUpdate.VERSION_FILE, true));
    }

    /// <summary>
    /// Waits for either the wizard panel or the homepage, so a boot of an existing install that
    /// does not show the wizard still returns.
    /// </summary>
    static void BootToWizard(bool fresh)
    {
        App.Boot(fresh);
        App.Until(() => GameObject.Find("uiroot/panel/pt_ps_a") != null || GameObject.Find("uiroot/panel/pt_homepage") != null);
    }

    // 数据同步失败时先出提示，点“确定”后启动继续
    static void BootPastFailedSync(bool fresh)
    {
        App.Boot(fresh);
        App.Until(() => App.Texts().Contains("数据更新失败!"));
        // The short pause lets a second copy of the prompt appear before Single checks that there
        // is exactly one.
        App.Wait(0.5f);
        Assert.Single(App.Texts(), t => t == "数据更新失败!");
        Host.Click("确定");
        App.Until(() => GameObject.Find("uiroot/panel/pt_ps_a") != null);
    }

    [Fact]
    public void FirstRunDownloadsBundlesRecordsTheirMd5AndReachesTheWizard()
    {
        BootToWizard(true);
        Assert.NotNull(GameObject.Find("uiroot/panel/pt_ps_a"));
        var list = LocalList();
        // Every recorded MD5 must match the file on disk, so the list only names bundles that were
        // saved intact.
        Assert.Contains("pt_homepage.bin", list.androidres.Keys);
        foreach (var pair in list.androidres)
        {
            Assert.Equal(pair.Value, BundleSys.GetMD5HashFromFile(ResDir + pair.Key));
        }
        Assert.True(File.Exists(UrlUtil.LOCAL_PATH_DATA + "hot.dll"));
    }

    [Fact]
    public void SecondRunDownloadsNothing()
    {
        BootToWizard(true);
        // Takes the write time of every resource file plus hot.dll; any file the second boot
        // rewrites would get a newer time.
        var files = Directory.GetFiles(ResDir).Append(UrlUtil.LOCAL_PATH_DATA + "hot.dll").ToDictionary(f => f, File.GetLastWriteTimeUtc);
        BootToWizard(false);
        // The extra two seconds give a late download time to happen before the write times are
        // compared.
        App.Wait(2f);
        foreach (var f in files)
        {
            Assert.Equal(f.Value, File.GetLastWriteTimeUtc(f.Key));
        }
    }

    [Fact]
    public void SplashProgressFillsAndSkipClosesIt()
    {
        App.Boot(true);
        App.Until(() => UISplash.Instance != null);
        var splash = UISplash.Instance.transform;
        var skip = splash.Find("Splash/SkipB").gameObject;
        // Waits for the skip button to become active before checking the progress bar.
        App.Until(() => skip.activeInHierarchy);
        // 进度条走到头后自己收起（后来的进度不被忽略）
        var bar = splash.Find("Splash/UpdateS");
        // Waits up to two seconds for the bar to hide itself; a size of 1 shows that it reached
        // full first.
        App.Until(() => !bar.gameObject.activeSelf, 2f);
        Assert.Equal(1f, bar.GetComponent<Scrollbar>().size);
        // 图片轮播还没放完，点“跳过”即关掉闪屏
        Host.Click("uisplash/Splash/SkipB");
        App.Wait(0.5f);
        Assert.False(splash.Find("Splash").gameObject.activeSelf);
        Assert.NotNull(GameObject.Find("uiroot/panel/pt_ps_a"));
    }

    [Fact]
    public void ServerDownStillStartsFromResources()
    {
        string server = Environment.GetEnvironmentVariable("UNITY_STUB_SERVER");
        // Points the stub variable at a loopback port with nothing serving the app, so every
        // request fails.
        Environment.SetEnvironmentVariable("UNITY_STUB_SERVER", "http://127.0.0.1:9");
        try
        {
            BootPastFailedSync(true);
        }
        finally
        {
            // Restores the old value, even a null one, so later tests reach the stub server again.
            Environment.SetEnvironmentVariable("UNITY_STUB_SERVER", server);
        }
        Assert.NotNull(GameObject.Find("uiroot/panel/pt_ps_a"));
        Assert.NotNull(GameObject.Find("uiroot/popup/pt_rootbottom"));
        // Either no folder or an empty one shows that nothing was downloaded, so the UI came from
        // built-in resources.
        Assert.False(Directory.Exists(ResDir) && Directory.GetFiles(ResDir).Length > 0);
    }

    [Fact]
    public void BundleWhoseMd5DoesNotMatchIsNotRecorded()
    {
        // 服务器的界面目录换成一份副本：列表发出之后、下载之前改动其中一个包
        string views = server::StubServer.ViewsDir;
        string copy = Path.Combine(Application.DataRoot, "views-copy");
        Directory.CreateDirectory(copy);
        foreach (var f in Directory.GetFiles(views, "*.prefab"))
        {
            File.Copy(f, Path.Combine(copy, Path.GetFileName(f)), true);
        }
        server::StubServer.ViewsDir = copy;
        try
        {
            App.Boot(true);
            // The version list is on disk once this holds, so the edit below happens after the
            // list's MD5s were computed.
            App.Until(() => File.Exists(UrlUtil.LOCAL_PATH + BundleUpdate.VERSION_FILE));
            string splash = Path.Combine(copy, "uisplash.prefab");
            // Drops the first character and puts "{ " in its place: "{...}" becomes "{ ...}". The
            // content changes, so its MD5 no longer matches the list.
            File.WriteAllText(splash, "{ " + File.ReadAllText(splash).Trim().Substring(1));
            App.Until(() => GameObject.Find("uiroot/panel/pt_ps_a") != null);
        }
        finally
        {
            server::StubServer.ViewsDir = views;
        }
        var list = LocalList();
        Assert.True(File.Exists(ResDir + "uisplash.bin"));
        // The bundle is still saved, but its hash is not the one recorded; GetValueOrDefault gives
        // null when the entry is missing.
        Assert.NotEqual(BundleSys.GetMD5HashFromFile(ResDir + "uisplash.bin"), list.androidres.GetValueOrDefault("uisplash.bin"));
        Assert.Equal(BundleSys.GetMD5HashFromFile(ResDir + "pt_homepage.bin"), list.androidres["pt_homepage.bin"]);
    }

    // 资源版本更新、有一个包变了：Init 报完成时这个包已存好并记下
    [Fact]
    public void UpdateReportsDoneOnlyAfterTheChangedBundleIsSaved()
    {
        BootToWizard(true);
        string views = server::StubServer.ViewsDir;
        string copy = Path.Combine(Application.DataRoot, "views-copy");
        Directory.CreateDirectory(copy);
        foreach (var f in Directory.GetFiles(views, "*.prefab"))
        {
            File.Copy(f, Path.Combine(copy, Path.GetFileName(f)), true);
        }
        string splash = Path.Combine(copy, "uisplash.prefab");
        File.WriteAllText(splash, "{ " + File.ReadAllText(splash).Trim().Substring(1));
        server::StubServer.ViewsDir = copy;
        // A higher resource version makes Init treat this run as an update, and the edited splash
        // bundle is the one that changed.
        Environment.SetEnvironmentVariable("STUB_SERVER_RES_VERSION", "1.0.9");
        try
        {
            string recorded = null;
            // The callback reads the recorded MD5 at the moment Init reports done, so a value is
            // captured only if the save and the record came first.
            X_SingletonMonoBehaviour<BundleUpdate>.Instance.Init(null, b => recorded = LocalList().androidres["uisplash.bin"]);
            App.Until(() => recorded != null);
            // After a further second, the value captured at completion must still equal the file's
            // current hash.
            App.Wait(1f);
            Assert.Equal(BundleSys.GetMD5HashFromFile(ResDir + "uisplash.bin"), recorded);
            Assert.Equal("1.0.9", LocalList().version_android);
        }
        finally
        {
            server::StubServer.ViewsDir = views;
            Environment.SetEnvironmentVariable("STUB_SERVER_RES_VERSION", null);
        }
    }

    // 同一个包先留着用、再用完即卸，之后再载仍建得出物体
    [Fact]
    public void BundleKeptThenUnloadedStillLoadsAgain()
    {
        BootToWizard(true);
        // Loads the bundle three times: kept, then unloaded after use, then kept again. The third
        // load shows that unloading did not break later loads.
        foreach (bool unload in new[] { false, true, false })
        {
            GameObject got = null;
            BundleUpdate.LoadAsync("model.bin", unload, false, o => got = o);
            App.Until(() => got != null, 3f);
            App.Wait(0.5f);
            // The object is destroyed so that the next pass must build a new one.
            UnityEngine.Object.Destroy(got);
        }
    }

    // 加密的文本与数据解得回原样；写文件的格式与服务器写的列表相同
    [Fact]
    public void EncryptedTextAndDataDecryptBackUnchanged()
    {
        // The string includes non-ASCII text, so the UTF-8 handling is checked as well.
        string text = "{\"id\":\"homeappmr\",\"version_android\":\"1.0.1\",\"说明\":\"资源列表\"}";
        string path = Path.Combine(Application.persistentDataPath, "list.txt");
        BundleSys.WriteTextFile(path, text, true);
        Assert.Equal(text, BundleSys.ReadTextFile(path, true));
        Assert.Equal(text, BundleSys.TextEnDes(BundleSys.TextEnDes(text), false));
        // Encrypting the bytes with DataEnDes gives output that the text decrypt reads back to the
        // same string as the string path.
        Assert.Equal(text, BundleSys.TextEnDes(BundleSys.DataEnDes(Encoding.UTF8.GetBytes(text)), false));
        Assert.Equal(text, Encoding.UTF8.GetString(AssetBundleAes.Decrypt(AssetBundleAes.Encrypt(Encoding.UTF8.GetBytes(text)))));
    }

    // 外部写入目录（安卓上）写得进文件
    [Fact]
    public void OuterWritePathTakesAFile()
    {
        // The path is joined without a separator, so outerWritePath must already end with one.
        File.WriteAllText(AppConst.outerWritePath + "note.txt", "笔记");
        Assert.Equal("笔记", File.ReadAllText(AppConst.outerWritePath + "note.txt"));
    }

    // 表同步（启动时的 ResourceManager.UpdateData）写进 SQLite，X_SqlMgr 读得回分类
    [Fact]
    public void TableSyncWritesCategoriesThatX_SqlMgrReadsBack()
    {
        BootToWizard(true);
        App.Until(() => X_SqlMgr.Instance.GetCategoryById_S(20) != null);
        Assert.Equal("简约", X_SqlMgr.Instance.GetCategoryById_S(20).category_name);
        // A nonzero sync time shows that the boot's table sync finished.
        Assert.NotEqual(0, UserDataMgr.PlayerMemory.lastUpdateVersionTime);
        // 回答的 code 不是 200：报失败，同步时间不动
        var memory = UserDataMgr.PlayerMemory;
        memory.lastUpdateVersionTime = 1;
        // Assigns the edited value back through the setter so the marker value 1 is stored.
        UserDataMgr.PlayerMemory = memory;
        float got = 0;
        // Calls the private callback directly with a code-500 answer. It must report -1 and leave
        // the marker 1 in place.
        typeof(ResourceManager).GetMethod("GetTablesCallback", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(X_SingletonMonoBehaviour<ResourceManager>.Instance, new object[] { "{\"code\":500,\"msg\":\"忙\",\"data\":null}", (Action<float>)(f => got = f) });
        Assert.Equal(-1f, got);
        Assert.Equal(1L, UserDataMgr.PlayerMemory.lastUpdateVersionTime);
    }

    // 同步失败（服务器回了读不懂的行）不记下同步时间，下次启动再要这些行
    [Fact]
    public void FailedTableSyncIsAskedAgainNextStart()
    {
        string data = server::StubServer.DataDir;
        string copy = Path.Combine(Application.DataRoot, "data-copy");
        // File.Copy does not create folders, so the tables subfolder is made first.
        Directory.CreateDirectory(Path.Combine(copy, "tables"));
        foreach (var f in Directory.GetFiles(data, "*", SearchOption.AllDirectories))
        {
            File.Copy(f, Path.Combine(copy, Path.GetRelativePath(data, f)), true);
        }
        var rows = JArray.Parse(File.ReadAllText(Path.Combine(copy, "tables", "category.json")));
        // A non-numeric id makes the first category row unreadable, and the sync fails.
        rows[0]["category_id"] = "x";
        File.WriteAllText(Path.Combine(copy, "tables", "category.json"), rows.ToString());
        server::StubServer.DataDir = copy;
        try
        {
            BootPastFailedSync(true);
            App.Wait(1f);
        }
        finally
        {
            server::StubServer.DataDir = data;
        }
        // The sync time stays at 0 and category 20 is absent, so none of the failed sync was kept.
        Assert.Equal(0L, UserDataMgr.PlayerMemory.lastUpdateVersionTime);
        Assert.Null(X_SqlMgr.Instance.GetCategoryById_S(20));
        // With the original data restored, the next start asks for the rows again and stores
        // category 20.
        BootToWizard(false);
        App.Until(() => X_SqlMgr.Instance.GetCategoryById_S(20) != null);
    }
}
