using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

// 启动：闪屏、资源包更新、热更 DLL、核心包、数据同步、首页与首次的偏好向导
[Collection("app")]
public class StartupTests
{
    static string ResDir { get { return UrlUtil.LOCAL_RES_PATH; } }

    static BundleUpdateJson LocalList()
    {
        return JsonConvert.DeserializeObject<BundleUpdateJson>(BundleSys.ReadTextFile(UrlUtil.LOCAL_PATH + BundleUpdate.VERSION_FILE, true));
    }

    static void BootToWizard(bool fresh)
    {
        App.Boot(fresh);
        App.Until(() => GameObject.Find("uiroot/panel/pt_ps_a") != null || GameObject.Find("uiroot/panel/pt_homepage") != null);
    }

    [Fact]
    public void FirstRunDownloadsBundlesRecordsTheirMd5AndReachesTheWizard()
    {
        BootToWizard(true);
        Assert.NotNull(GameObject.Find("uiroot/panel/pt_ps_a"));
        var list = LocalList();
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
        var files = Directory.GetFiles(ResDir).Append(UrlUtil.LOCAL_PATH_DATA + "hot.dll").ToDictionary(f => f, File.GetLastWriteTimeUtc);
        BootToWizard(false);
        App.Wait(2f);
        foreach (var f in files)
        {
            Assert.Equal(f.Value, File.GetLastWriteTimeUtc(f.Key));
        }
    }
}
