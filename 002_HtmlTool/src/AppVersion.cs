/*
 * Reads the app's update settings as JSON, first from the copy cached in player memory at Start
 * and then from a file downloaded by CheckVersion, and tells a callback whether an update should
 * be forced. The settings live in the shared static appSeting. Awake fills it with defaults that
 * keep both web flags on until a parse replaces it. Each successful parse also caches the raw text
 * and passes the ShareSDK settings to ShareSdkMgr.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;
public class AppVersion : X_SingletonMonoBehaviour<AppVersion>
{
    //动态下载版本号
    public static string appVT = "selvovan.txt";

    //当前的手机应用版本号
    public string appVersion
    {
        get
        {
            return Application.version;
        }
    }

    //App配置文件
    public static APPSetting appSeting;

    public override void Awake()
    {
        base.Awake();

        appSeting = new APPSetting();
        appSeting.isWebShow_Android = true;
        appSeting.isWebShow_Ios = true;
    }

    /// <summary>
    /// Passes no callback, so the cached settings only fill appSeting and ShareSDK; no update
    /// result is reported.
    /// </summary>
    void Start()
    {
        string str = UserDataMgr.PlayerMemory.APPSet;
        ParseTxt(str, null);


    }

    /// <summary>
    /// The callback gets false when there is no network, the download returns null, or anything
    /// throws; otherwise ParseTxt decides the result.
    /// </summary>
    public void CheckVersion(Action<bool> action)
    {
        try
        {
            if(Application.internetReachability == NetworkReachability.NotReachable)
            {
                action?.Invoke(false);
            }
            else
            {
                SingletonMonoBehaviour<NetMgr>.Instance.DownDataFile(UrlUtil.SERVER_RES + appVT, (byte[] obj) =>
               {
                   if (obj == null)
                   {
                       action?.Invoke(false);
                       return;
                   }
                   // The downloaded bytes are decoded with BundleSys before parsing; the second
                   // argument false is passed as given.
                   string str = BundleSys.DataEnDes(obj, false);
                   ParseTxt(str, action);
               },
               null, false);
            }
           
        }

        catch
        {
            action?.Invoke(false);
            return;
        }

    }
    /// <summary>
    /// 解析json数据
    /// </summary>
    public void ParseTxt(string str, Action<bool> action)
    {
        if (!str.IsValid())
        {
            action?.Invoke(false);
            return;
        }

        try
        {
            // If deserializing throws, the early return leaves the previous appSeting in place and
            // nothing is cached.
            appSeting = JsonConvert.DeserializeObject<APPSetting>(str);
        }
        catch
        {
            action?.Invoke(false);
            return;
        }

        //检测更新
        var isAutoUpDate = !BundleSys.CompareVersion(appVersion, appSeting.newVersion_Ios, 1);
        if (isAutoUpDate) //如果是true   ios强更
        {

            if (!IsCorrect())
            {
                action?.Invoke(false);
            }
            else
            {
                action?.Invoke(isAutoUpDate);
            }
        }
        else
        {
            action?.Invoke(isAutoUpDate);
        }

        // The callback has already run at this point. Caching happens after it, and only for text
        // that parsed.
        var mem = UserDataMgr.PlayerMemory;
        if (str != mem.APPSet)
        {
            mem.APPSet = str;
        }

        try
        {
            // Any exception here, including one from a missing ssdk value, is swallowed. The
            // stored ShareSDK settings and DevInfo then stay as they were. DevInfo is reassigned
            // only when the ssdk text differs from the stored copy.
            var setting = JsonConvert.DeserializeObject<cn.sharesdk.unity3d.DevInfoSet>(appSeting.ssdk);
            if (appSeting.ssdk != mem.ShareSdkSet)
            {
                mem.ShareSdkSet = appSeting.ssdk;
                ShareSdkMgr.Instance.DevInfo = setting;
            }
        }
        catch { }

        // The edited memory object is assigned back through the property setter so that the
        // changes to APPSet and ShareSdkSet are written.
        UserDataMgr.PlayerMemory = mem;
    }
    /// <summary>
    /// 在线数据是否正确，1.appHash
    /// </summary>
    public static bool IsCorrect()
    {
        // The check passes only when the Android app hash equals appHash_Android read as an int. A
        // conversion or platform exception makes it return false.
        try
        {
            return AndroidConnect.Instance.GetAppHash() == appSeting.appHash_Android.ToInt();
        }
        catch
        {
        }

        return false;
    }
}

/// <summary>
/// Newtonsoft fills this from the public property names, so the JSON keys must match them; the
/// private backing fields are not read directly.
/// </summary>
public class APPSetting
{
    private bool isWebShowIos;
    //ios是否显示web界面
    public bool isWebShow_Ios { get { return isWebShowIos; } set { isWebShowIos = value; } }

    private bool isWebShowAndroid;
    //android是否显示web界面
    public bool isWebShow_Android { get { return isWebShowAndroid; } set { isWebShowAndroid = value; } }

    private string newVersionIos;
    //ios新版应用版本号
    public string newVersion_Ios { get { return newVersionIos; } set { newVersionIos = value; } }

    private string newVersionAndroid;
    //android新版应用地址
    public string newVersion_Android { get { return newVersionAndroid; } set { newVersionAndroid = value; } }

    private string newVersionMD5;
    //android新版应用MD5
    public string newVersionMD5_Android { get { return newVersionMD5; } set { newVersionMD5 = value; } }

    private string newVersionSize;
    //android新版应用大小
    public string newVersionSize_Android { get { return newVersionSize; } set { newVersionSize = value; } }

    private string newVersionIntroAndroid;
    //andorid新版应用简介
    public string newVersionIntro_Android { get { return newVersionIntroAndroid; } set { newVersionIntroAndroid = value; } }

    private string newVersionIntroIos;
    //ios新版应用简介
    public string newVersionIntro_Ios { get { return newVersionIntroIos; } set { newVersionIntroIos = value; } }

    private string newVersionInstantIntroAndroid;
    //andorid新版更新通知
    public string newVersionInstantIntro_Android { get { return newVersionInstantIntroAndroid; } set { newVersionInstantIntroAndroid = value; } }

    private string newVersionInstantIntroIos;
    //ios新版更新通知
    public string newVersionInstantIntro_Ios { get { return newVersionInstantIntroIos; } set { newVersionInstantIntroIos = value; } }

    private string isUpdateNew;
    //是否开启app自动更新 "1"为开启   其余为关闭
    public string isUpdatenew { get { return isUpdateNew; } set { isUpdateNew = value; } }

    private string appHash;
    //android应用签名
    public string appHash_Android { get { return appHash; } set { appHash = value; } }

    private string ssdkset;
    //androidssdk设置
    public string ssdk { get { return ssdkset; } set { ssdkset = value; } }
}
