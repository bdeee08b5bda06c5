/*
 * Covers the app's start-up and main screens end to end: version check and package install, the
 * first-run preference wizard, bottom tabs, camera permission for AR, search with its history, and
 * the web screens. Tests steer the server through environment variables read on each request, and
 * the Android, permission and reachability objects through their static fields. Each test that
 * changes such a static resets it in finally, so later tests in the shared "app" collection see
 * the default again. Screen, Web, PageShown, Showing and Chips read the scene, and BootHome and
 * Search wrap the usual click sequences.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Android;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// 应用更新、首次偏好、底部标签、搜索、网页
[Collection("app")]
public class ShellTests
{
    /// <summary>
    /// Every main screen sits under uiroot/panel; null when it is not open.
    /// </summary>
    static GameObject Screen(string name)
    {
        return GameObject.Find("uiroot/panel/" + name);
    }

    static GameObject CheckNew
    {
        get { return GameObject.Find("uiroot/mesout/ui_checknew"); }
    }

    static bool Showing(string text)
    {
        // A prefix match with ordinal comparison, so a label that carries more text after the
        // expected words still counts.
        return App.Texts().Any(t => t.StartsWith(text, StringComparison.Ordinal));
    }

    // 第一次安装：向导出来后点“跳过”，回到首页
    static void BootHome()
    {
        // Boot(true) is a first install, so the wizard's first page appears before home.
        App.Boot(true);
        App.Until(() => Screen("pt_ps_a") != null);
        Host.Click("跳过");
        App.Until(() => Screen("pt_kanjia") != null && Screen("pt_ps_a") == null);
    }

    static UniWebView Web(string screen)
    {
        // Null when the screen is closed or holds no UniWebView, which is how the offline test
        // sees that no web view was made.
        return Screen(screen)?.GetComponentInChildren<UniWebView>();
    }

    static bool PageShown(string screen, string title)
    {
        var web = Web(screen);
        return web != null && web.Shown && web.Title == title;
    }

    // 服务器替身每次请求都读 STUB_SERVER_APP_VERSION
    static void ServerVersion(string v)
    {
        // Passing null removes the variable, which each finally block does so the next test gets
        // the default version.
        Environment.SetEnvironmentVariable("STUB_SERVER_APP_VERSION", v);
    }

    static string Apk(string v)
    {
        return Application.persistentDataPath + "/apk/app" + v + ".apk";
    }

    static void Tap(GameObject go)
    {
        // Chips are found as objects, not paths; the click is sent up the hierarchy to the first
        // object that handles it.
        ExecuteEvents.ExecuteHierarchy(go, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
    }

    // 搜索页滑入（0.3 秒）后再输入
    static void Search(string term)
    {
        // Waiting 0.5 seconds outlasts the 0.3-second slide-in, so typing and the click reach the
        // settled screen.
        App.Wait(0.5f);
        Host.Type("uiroot/panel/pt_search/Panel/Top/Input", term);
        Host.Click("uiroot/panel/pt_search/Panel/Top/Sure");
    }

    static List<GameObject> Chips()
    {
        // Only active children of RecomendP count, in sibling order, which is the order the
        // history chips are compared in.
        return Screen("pt_search").transform.Find("Panel/Body/RecomendP").Cast<Transform>()
            .Where(t => t.gameObject.activeSelf).Select(t => t.gameObject).ToList();
    }

    [Fact]
    public void NewerVersionShowsTheDialogAndUpdateDownloadsAndInstalls()
    {
        // The server reports 1.1.0 against the app's 1.0.0, which is newer in the minor part, so
        // the update dialog must appear.
        ServerVersion("1.1.0");
        AndroidJavaObject.Installed.Clear();
        try
        {
            App.Boot(true);
            App.Until(() => CheckNew != null && App.Texts(CheckNew).Contains("检测到新版本：1.1.0"));
            var texts = App.Texts(CheckNew);
            Assert.Contains("检测到新版本：1.1.0", texts);
            Assert.Contains(texts, t => t.Contains("家居百科改版"));
            Host.Click("立即更新");
            // The download hint appears at once after the click; once the install prompt shows,
            // the dialog and the hint are both gone.
            Assert.True(Showing("正在下载安装包"));
            App.Until(() => Showing("安装提示!"));
            Assert.Null(CheckNew);
            Assert.False(Showing("正在下载安装包"));
            // The saved package must hash to the MD5 given in the version settings, and confirming
            // the prompt installs exactly that one file.
            Assert.Equal(AppVersion.appSeting.newVersionMD5_Android, BundleSys.GetMD5HashFromFile(Apk("1.1.0")));
            Host.Click("确定");
            Assert.Equal(new[] { Apk("1.1.0") }, AndroidJavaObject.Installed);
        }
        finally
        {
            ServerVersion(null);
        }
    }

    // 启动时的版本检查先读应用签名，这时还没连过 Java 桥
    [Fact]
    public void AppHashIsReadBeforeTheBridgeIsFirstUsed()
    {
        // Resetting and attaching the engine loop without booting means the Java bridge has not
        // been used yet, which is the state this read must work in.
        EngineLoop.Reset();
        EngineLoop.Attach();
        int hash = AndroidJavaObject.AppHash;
        AndroidJavaObject.AppHash = 7;
        try
        {
            // A fresh AndroidConnect must return the value set just before, 7, not a stale one;
            // the old hash is restored afterwards.
            Assert.Equal(7, new GameObject("other").AddComponent<AndroidConnect>().GetAppHash());
        }
        finally
        {
            AndroidJavaObject.AppHash = hash;
        }
    }

    // 只有前两位更新才提示；“以后再说”关掉对话框，启动照常走完
    [Fact]
    public void OnlyANewerMajorOrMinorVersionAsksAndLaterGoesOn()
    {
        ServerVersion("2.0.0");
        try
        {
            App.Boot(true);
            App.Until(() => CheckNew != null);
            Host.Click("以后再说");
            Assert.Null(CheckNew);
            // Choosing later still ends the check in checkEnd, and start-up goes on to the wizard.
            Assert.Equal(VersionCheckST.checkEnd, VersionCheck.appVersionState);
            App.Until(() => Screen("pt_ps_a") != null);

            // 应用是 1.0.0
            var cases = new Dictionary<string, bool> { ["1.0.0"] = false, ["1.0.9"] = false, ["0.9.0"] = false, ["0.9.9"] = false, ["1.1.0"] = true, ["2.0.0"] = true };
            foreach (var c in cases)
            {
                ServerVersion(c.Key);
                bool? due = null;
                // due stays null until CheckVersion calls back, so App.Until waits for the answer;
                // the key in the message names the failing version.
                X_SingletonMonoBehaviour<AppVersion>.Instance.CheckVersion(b => due = b);
                App.Until(() => due != null);
                Assert.True(c.Value == due, c.Key);
            }
        }
        finally
        {
            ServerVersion(null);
        }
    }

    // 下载的包 MD5 不符：删掉，不安装；已下好的包 MD5 相符：不再下载，直接安装
    [Fact]
    public void ApkWithAnotherMd5IsDroppedAndAGoodOneKeptIsInstalledAtOnce()
    {
        ServerVersion("1.1.0");
        AndroidJavaObject.Installed.Clear();
        try
        {
            App.Boot(true);
            App.Until(() => CheckNew != null);
            // 发布了新包：安装包已是 1.2.0，设置仍说 1.1.0 的 MD5
            ServerVersion("1.2.0");
            Host.Click("立即更新");
            App.Until(() => !Showing("正在下载安装包"));
            // The extra wait lets the MD5 check finish after the hint goes; the bad file must be
            // deleted, with no prompt and no install.
            App.Wait(0.5f);
            Assert.False(File.Exists(Apk("1.1.0")));
            Assert.False(Showing("安装提示!"));
            Assert.Empty(AndroidJavaObject.Installed);

            ServerVersion("1.1.0");
            var check = X_SingletonMonoBehaviour<VersionCheck>.Instance;
            // With matching data the first call downloads and shows the install prompt, which is
            // left unconfirmed.
            check.ToNewVersion();
            App.Until(() => Showing("安装提示!"));
            bool downloading = false;
            // The second call finds the good file already saved, reports no download and installs
            // at once, so Installed holds that single package.
            check.ToNewVersion(b => downloading = b);
            Assert.False(downloading);
            Assert.Equal(new[] { Apk("1.1.0") }, AndroidJavaObject.Installed);
        }
        finally
        {
            ServerVersion(null);
        }
    }

    [Fact]
    public void WizardKeepsSexStylesAndColoursAndDoesNotComeBack()
    {
        App.Boot(true);
        App.Until(() => Screen("pt_ps_a") != null);
        Host.Click("uiroot/panel/pt_ps_a/Panel/Togs/ManT");
        Host.Click("下一步");
        App.Until(() => Screen("pt_ps_b") != null && Screen("pt_ps_a") == null);
        Host.Click("uiroot/panel/pt_ps_b/Panel/Togs/Tog1");
        Host.Click("uiroot/panel/pt_ps_b/Panel/Togs/Tog5");
        Host.Click("uiroot/panel/pt_ps_b/Panel/OkB");
        App.Until(() => Screen("pt_ps_c") != null && Screen("pt_ps_b") == null);
        Host.Click("uiroot/panel/pt_ps_c/Panel/Togs/Tog1");
        Host.Click("uiroot/panel/pt_ps_c/Panel/OkB");
        App.Until(() => Screen("pt_kanjia") != null && Screen("pt_ps_c") == null);
        var mem = UserDataMgr.PlayerMemory;
        // sex is true after ManT, and the two style toggles are joined with a comma into one
        // string.
        Assert.True(mem.sex);
        Assert.Equal("现代简约,日式风格", mem.style);
        Assert.Equal("黑白灰色系", mem.color);
        Assert.False(mem.IsFirstSelectLike);
        // 记住的账号留下，密码不写进偏好
        mem.account = "13800000000";
        mem.password = "pw123456";
        UserDataMgr.PlayerMemory = mem;
        // The account and password are assigned in memory, but the serialized PlayerMemoryInfo
        // preference must not contain the password.
        Assert.DoesNotContain("pw123456", PlayerPrefs.GetString("PlayerMemoryInfo"));

        // Boot(false) restarts over the saved preferences; the wizard must stay away even after a
        // second, and style and account must survive.
        App.Boot(false);
        App.Until(() => Screen("pt_kanjia") != null);
        App.Wait(1f);
        Assert.Null(Screen("pt_ps_a"));
        Assert.Equal("现代简约,日式风格", UserDataMgr.PlayerMemory.style);
        Assert.Equal("13800000000", UserDataMgr.PlayerMemory.account);
    }

    [Fact]
    public void TabsOpenLearnAndStoreAndTheBarSlides()
    {
        BootHome();
        Assert.Contains("和家居", App.Texts(Screen("pt_kanjia")));
        var bar = GameObject.Find("uiroot/popup/pt_rootbottom/Panel/Bar").transform;
        var home = GameObject.Find("uiroot/popup/pt_rootbottom/Panel/Bar/Bg/Tog0").GetComponent<Toggle>();
        // The bar rests at y 0 on home, slides to -150 while the store is open and returns to 0
        // once back on home with the home toggle on.
        App.Until(() => bar.localPosition.y == 0);
        Host.Click("商城");
        App.Until(() => PageShown("pt_store", "shop.mainsite.example/"));
        App.Until(() => bar.localPosition.y == -150);
        Host.Click("uiroot/panel/pt_store/Panel/Top/BackB");
        App.Until(() => Screen("pt_kanjia") != null && Screen("pt_store") == null);
        App.Until(() => bar.localPosition.y == 0);
        Assert.True(home.isOn);
        Host.Click("生活");
        App.Until(() => Screen("pt_drabevan") != null && Screen("pt_kanjia") == null);
        App.Wait(0.5f);
        // The learn tab replaces home but leaves the bar at 0.
        Assert.Equal(0, bar.localPosition.y);
    }

    // 没有相机权限：提示，回到原标签，再申请；允许后 AR 才打开
    [Fact]
    public void ArTabAsksForTheCameraFirst()
    {
        BootHome();
        var home = GameObject.Find("uiroot/popup/pt_rootbottom/Panel/Bar/Bg/Tog0").GetComponent<Toggle>();
        // Only the two storage permissions are granted, and requests are refused while
        // GrantOnRequest is false.
        Permission.Granted = new HashSet<string> { Permission.ExternalStorageRead, Permission.ExternalStorageWrite };
        Permission.GrantOnRequest = false;
        try
        {
            Host.Click("AR");
            App.Until(() => Showing("没用通过数据或相机使用权限!"));
            Host.Click("确定");
            App.Wait(0.5f);
            // Confirming the hint puts the home toggle back on, and no AR screen opens while the
            // camera is not granted.
            Assert.True(home.isOn);
            Assert.Null(Screen("pt_ar"));
            Assert.False(Permission.HasUserAuthorizedPermission(Permission.Camera));

            Permission.GrantOnRequest = true;
            Host.Click("AR");
            // With requests allowed the hint still comes first; confirming it requests the camera,
            // and only the next AR click opens the screen.
            App.Until(() => Showing("没用通过数据或相机使用权限!"));
            Host.Click("确定");
            App.Until(() => Permission.HasUserAuthorizedPermission(Permission.Camera));
            Host.Click("AR");
            App.Until(() => Screen("pt_ar") != null);
        }
        finally
        {
            Permission.Granted = null;
            Permission.GrantOnRequest = true;
        }
    }

    [Fact]
    public void SearchOpensTheShopResultsInTheWebScreen()
    {
        BootHome();
        Host.Click("uiroot/panel/pt_kanjia/Panel/Top/SearchB");
        App.Until(() => Screen("pt_search") != null);
        Search("沙发");
        App.Until(() => PageShown("pt_defaultweb", "搜索：沙发"));
        Host.Click("uiroot/panel/pt_defaultweb/Panel/Top/BackB");
        App.Until(() => Screen("pt_search") != null && Screen("pt_defaultweb") == null);
        // Leaving the results adds the searched term as the only chip.
        Assert.Equal(new[] { "沙发" }, Chips().Select(c => c.GetComponent<Text>().text));
    }

    // 同一个词只记一次；点历史再搜；清除后为空
    [Fact]
    public void HistoryKeepsATermOnceChipsSearchAgainAndClearEmptiesIt()
    {
        BootHome();
        Host.Click("uiroot/panel/pt_kanjia/Panel/Top/SearchB");
        App.Until(() => Screen("pt_search") != null);
        Search("沙发");
        App.Until(() => PageShown("pt_defaultweb", "搜索：沙发"));
        Host.Back();
        App.Until(() => Screen("pt_search") != null);
        Search("床");
        App.Until(() => PageShown("pt_defaultweb", "搜索：床"));
        Host.Back();
        App.Until(() => Screen("pt_search") != null);
        Search("沙发");
        App.Until(() => PageShown("pt_defaultweb", "搜索：沙发"));
        Host.Back();
        App.Until(() => Screen("pt_search") != null && Chips().Count == 2);
        // Three searches of two terms keep each term once in first-use order, stored comma-joined
        // with a leading comma.
        Assert.Equal(",沙发,床", UserDataMgr.PlayerMemory.searchs);
        Assert.Equal(new[] { "沙发", "床" }, Chips().Select(c => c.GetComponent<Text>().text));

        // Tapping the second chip searches its term again; Clear then removes every chip and
        // empties the stored string.
        Tap(Chips()[1]);
        App.Until(() => PageShown("pt_defaultweb", "搜索：床"));
        Host.Back();
        App.Until(() => Screen("pt_search") != null);
        Host.Click("清除");
        App.Until(() => Chips().Count == 0);
        Assert.Equal("", UserDataMgr.PlayerMemory.searchs);
    }

    // 网页：页面要求关闭与返回键都回到首页
    [Fact]
    public void StorePageLoadsAndItsCloseRequestAndTheBackKeyReturn()
    {
        BootHome();
        Host.Click("商城");
        App.Until(() => PageShown("pt_store", "shop.mainsite.example/"));
        // 商城全屏：状态栏藏起，离开时复原
        Assert.Equal(AndroidStatusBar.States.Hidden, AndroidStatusBar.statusBarState);
        // The test expects RequestClose to return false, yet the store still closes to home and
        // the status bar shows again.
        Assert.False(Web("pt_store").RequestClose());
        App.Until(() => Screen("pt_kanjia") != null && Screen("pt_store") == null);
        Assert.Equal(AndroidStatusBar.States.Visible, AndroidStatusBar.statusBarState);
        Host.Click("商城");
        App.Until(() => PageShown("pt_store", "shop.mainsite.example/"));
        Host.Back();
        App.Until(() => Screen("pt_kanjia") != null && Screen("pt_store") == null);
    }

    // 取页失败：错误面板，倒计时后自己重试，服务器回来后页面出现
    [Fact]
    public void WebErrorShowsThePanelAndRetriesUntilThePageLoads()
    {
        BootHome();
        string server = Environment.GetEnvironmentVariable("UNITY_STUB_SERVER");
        // Redirecting the server variable makes the store page fail, so the error panel shows and
        // the web view stays hidden.
        Environment.SetEnvironmentVariable("UNITY_STUB_SERVER", "http://127.0.0.1:1");
        try
        {
            Host.Click("商城");
            App.Until(() => GameObject.Find("uiroot/panel/pt_store/Panel/ViewError") != null);
            Assert.False(Web("pt_store").Shown);
            // The second of waiting keeps the failure in place while the panel counts down;
            // restoring the variable lets the next retry load the page.
            App.Wait(1f);
        }
        finally
        {
            Environment.SetEnvironmentVariable("UNITY_STUB_SERVER", server);
        }
        App.Until(() => PageShown("pt_store", "shop.mainsite.example/"));
        App.Wait(0.5f);
        // Half a second after the page shows, the error panel must be gone.
        Assert.Null(GameObject.Find("uiroot/panel/pt_store/Panel/ViewError"));
    }

    // 没有网络：网络错误面板；网络回来后点“刷新”载入
    [Fact]
    public void OfflineShowsTheNetworkPanelAndRefreshLoads()
    {
        BootHome();
        // Reporting no reachability gives the network panel and creates no web view; null hands
        // reachability back before Refresh loads the page.
        Application.SetInternetReachability(NetworkReachability.NotReachable);
        Host.Click("商城");
        App.Until(() => GameObject.Find("uiroot/panel/pt_store/Panel/NetError") != null);
        Assert.Contains("网络连接失败，请检查网络设置", App.Texts(Screen("pt_store")));
        Assert.Null(Web("pt_store"));
        Application.SetInternetReachability(null);
        Host.Click("刷新");
        App.Until(() => PageShown("pt_store", "shop.mainsite.example/"));
        Assert.Null(GameObject.Find("uiroot/panel/pt_store/Panel/NetError"));
    }

    // 页面取不到时按返回键（网页没显示，键由应用接）回到搜索页；再搜新词，结果页给出新词
    [Fact]
    public void BackKeyOnAFailedResultPageThenANewTermShowsTheNewResults()
    {
        BootHome();
        Host.Click("uiroot/panel/pt_kanjia/Panel/Top/SearchB");
        App.Until(() => Screen("pt_search") != null);
        string server = Environment.GetEnvironmentVariable("UNITY_STUB_SERVER");
        Environment.SetEnvironmentVariable("UNITY_STUB_SERVER", "http://127.0.0.1:1");
        try
        {
            Search("沙发");
            App.Until(() => GameObject.Find("uiroot/panel/pt_defaultweb/Panel/ViewError") != null);
            // The failed page is not shown, so the back key reaches the app and closes the result
            // screen.
            Host.Back();
            App.Until(() => Screen("pt_search") != null && Screen("pt_defaultweb") == null);
        }
        finally
        {
            Environment.SetEnvironmentVariable("UNITY_STUB_SERVER", server);
        }
        Search("床");
        // The longer limit given to App.Until leaves time for the new term's page to load after
        // the failure.
        App.Until(() => PageShown("pt_defaultweb", "搜索：床"), 10f);
    }
}
