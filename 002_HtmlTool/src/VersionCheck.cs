/*
 * Checks for a new app version and installs it. CheckVersion asks AppVersion for the result,
 * records the web-show flag and, when an update exists, opens the check UI. ToNewVersion then
 * either opens the iOS store or handles an Android APK under persistentDataPath/apk. For the APK
 * it reuses a cached file whose MD5 matches, or downloads one with a progress box, checks its MD5
 * and asks the user to install. appVersionState and isBackgroundUpdate carry state between these
 * steps.
 */
using System.IO;
using UnityEngine;

public class VersionCheck : X_SingletonMonoBehaviour<VersionCheck>
{
    public GameObject iosC;
    public GameObject androidC;
    public Platform platform;
    public UnityEventSys.E_bool OnCheckAstoreUpdate;
    public UnityEventSys.E_string OnAPPNewVersion;
    /// <summary>
    /// Static, so every instance and caller shares it. It is set to checking at the start of a
    /// check and to checkEnd when the user dismisses the download box.
    /// </summary>
    public static VersionCheckST appVersionState;
    const string releasePath = "http://www.appupdates.example/down/app.apk";
    const string interiorPath = "http://www.appupdates.example/down/app_interior.apk";

    private string saveP = "";
    /// <summary>
    /// Becomes true when the user confirms the download box, so the download goes on in the
    /// background.
    /// </summary>
    public bool isBackgroundUpdate = false;
    public override void Awake()
    {
        base.Awake();
        saveP = Application.persistentDataPath + "/apk";
        // Forces android no matter what value was set on the component.
        platform = Platform.android;
    }

    void Start()
    {
        if (!Directory.Exists(saveP))
        {
            Directory.CreateDirectory(saveP);
        }
    }

    /// <summary>
    /// Both branches are the same except for which isWebShow setting they copy. The caller's action
    /// runs before DoCheckVersion.
    /// </summary>
    public void CheckVersion(System.Action<bool> action = null)
    {
        appVersionState = VersionCheckST.checking;
        if (platform == Platform.android)
        {
            X_SingletonMonoBehaviour<AppVersion>.Instance.CheckVersion((bool b) =>
            {
                action?.Invoke(b);
                if (b)
                {
                    DoCheckVersion();
                }
                AppConst.isWebShow = AppVersion.appSeting.isWebShow_Android;
            });
        }
        else
        {
            X_SingletonMonoBehaviour<AppVersion>.Instance.CheckVersion((bool b) =>
            {
                action?.Invoke(b);
                if (b)
                {
                    DoCheckVersion();
                }
                AppConst.isWebShow = AppVersion.appSeting.isWebShow_Ios;
            });
        }
    }

    public void DoCheckVersion()
    {
        X_UIManager.Instance.OpenUI("ui_checknew", X_UIAnchorType.stretchAll, X_UIHierarchyType.mesout);
        // Raises the event with true each time the update UI opens.
        OnCheckAstoreUpdate?.Invoke(true);
    }

    public void ToNewVersion(System.Action<bool> action = null)
    {
        if (platform == Platform.android)
        {
            // The version string builds the file name, for example "2.1" gives /app2.1.apk inside
            // saveP.
            var apkN = "/app" + AppVersion.appSeting.newVersion_Android + ".apk";
            var isInStream = false;
            if (File.Exists(saveP + apkN))
            {
                var md5 = BundleSys.GetMD5HashFromFile(saveP + apkN);
                // A cached APK is installed directly only when its MD5 matches the expected value.
                // In that case the action is not invoked.
                if (AppVersion.appSeting.newVersionMD5_Android == md5)
                {
                    isInStream = true;
                    X_SingletonMonoBehaviour<AndroidConnect>.Instance.UpdateApp(saveP + apkN, (bool b) => { });
                }
            }
            if (!isInStream)
            {
                action?.Invoke(true);
                // Shows a download box with the package size in megabytes. Confirming it marks the
                // check as ended and switches to background mode.
                var mesc = X_SingletonMonoBehaviour<MesMgr>.Instance.CreateSb(new MesSet("", "正在下载安装包,大小:" + AppVersion.appSeting.newVersionSize_Android + "m") { B_hasSure = true }
                   , () =>
                   {
                       appVersionState = VersionCheckST.checkEnd;
                       isBackgroundUpdate = true;
                   });
                var webUrl = releasePath;
                if (!AppConst.isRelease)
                {
                    webUrl = interiorPath;
                }

                SingletonMonoBehaviour<NetMgr>.Instance.DownloadData(webUrl, saveP + apkN, (f) =>
                {
                    // Progress values above 1 are ignored.
                    if (mesc != null && f <= 1)
                    {
                        mesc.SetScrollFloat(f);
                    }
                },
                (b) =>
                {
                    // Errors from destroying the box are swallowed so that verification still
                    // runs.
                    try
                    {
                        if (mesc != null)
                        {
                            if (mesc.gameObject)
                            {
                                Destroy(mesc.gameObject);
                            }
                        }
                    }
                    catch
                    {
                    }
                    var downloadedMd5 = File.Exists(saveP + apkN) ? BundleSys.GetMD5HashFromFile(saveP + apkN) : null;
                    // A missing or mismatched file is deleted, and the method returns without
                    // showing the install prompt.
                    if (AppVersion.appSeting.newVersionMD5_Android != downloadedMd5)
                    {
                        try
                        {
                            if (File.Exists(saveP + apkN))
                            {
                                File.Delete(saveP + apkN);
                            }
                        }
                        catch
                        {
                        }
                        return;
                    }
                    // After a background download, the web view is closed before the install
                    // prompt appears. Choosing the second option reopens it.
                    if (isBackgroundUpdate)
                    {
                        X_SingletonMonoBehaviour<UniWebMgr>.Instance.OpenClose(false);
                    }
                    X_SingletonMonoBehaviour<MesMgr>.Instance.CreateBt(new MesSet("", "安装提示!", false), () =>
                    {
                        X_SingletonMonoBehaviour<AndroidConnect>.Instance.UpdateApp(saveP + apkN);
                    },
                    () =>
                    {
                        X_SingletonMonoBehaviour<UniWebMgr>.Instance.OpenClose(true);
                    });
                });
            }
        }
        else
        {
            // iOS has no local package, so it only opens the store page for AppConst.appId.
            SingletonMonoBehaviour<IOSConnect>.Instance.IosToAstoreUpdate(AppConst.appId);
        }
    }

    public enum Platform
    {
        ios, android
    }
}
