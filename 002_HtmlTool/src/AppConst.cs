/*
 * Holds app-wide settings as constants and mutable statics, plus properties that derive values
 * when read. URL and C_URL pick a server base address from UserNet and UserCNet on every access,
 * so assigning those statics later redirects later requests. Platform turns the Unity runtime
 * platform into a short label. outerWritePath picks a writable folder for each runtime platform,
 * and it creates that folder only on the Windows player.
 */
using UnityEngine;

/// <summary>
/// 游戏常量设置
/// </summary>
public class AppConst
{
    public const bool needClearBtn = true;

    public const bool UpdateMode = false;

    public const int TimerInterval = 1;           //定时器

    public const int GameFrameRate = 60;//游戏帧率
    public static bool isRelease = true;         //是否是 打包公布版本号,影响皮肤模式切换 &&sqlite包的版本 

    public const int company_id = 95;

    public const int company_id_JH = 32;
    public const int floorId = 183;//地面id
    public const int wallId = 189;//墙面墙取第一材质和第二材质区分

    public static bool isWebHome = true;
    public static bool isWebShow = true;

    public static bool IsFirstOpen = true;
    public static long appId = 0;

    public const string DefaultMat = "floorMaterialId";             //默认地板材质
    public const string DefaultBaseBoardMat = "baseboardMaterialId";//默认踢脚线材质
    public static string appNewVersion = "";

    public const float ScreenPixel2World = 100f;   //屏幕像素转换成世界坐标的值


    public static bool DebugTestAsset = false;//测试添加资源
    public static bool deleteAllData = true;



    public const string RemeberSoftLastTime = "RemeberSoftLastTime";

    /// <summary>
    /// 测试用
    /// </summary>
    public static string ResPassward = "YOUR_RES_PASSWORD";

    /// <summary>
    /// 编译路径
    /// </summary>
    public const string BuildsDir = "Builds";

    /// <summary>
    /// 应用程序名称
    /// </summary>
    public const string AppName = "JHframework";

    /// <summary>
    /// 应用程序前缀
    /// </summary>
    public const string AppPrefix = AppName + "_";

    /// <summary>
    /// 资源包文件扩展名
    /// </summary>
    public const string ExtName = ".unity3d";

    /// <summary>
    /// 资源文件目录
    /// </summary>
    public const string AssetDir = "AssetBundle";

    /// <summary>
    /// Chooses which base address URL returns; it is read on each access, so a later assignment
    /// changes every later URL result.
    /// </summary>
    public static NetType UserNet = NetType.wan;

    /// <summary>
    /// Chooses the base address for C_URL in the same way UserNet does for URL, but independently
    /// of it.
    /// </summary>
    public static NetType UserCNet = NetType.wan;

    /// <summary>
    /// 资源文件目录
    /// </summary>
    public const string DataDir = "data";

    public static float ScrrenWidth = 2048;
    public static float ScrrenHeigh = 1536;
    public static float StatusHeight = 80;

    /// <summary>
    /// 动态上传素材，作品密钥
    /// </summary>
    public const int furnitrueId = 1546;
    public const int adornId = 1569;
    public const int buildingsId = 1570;
    public const int electricEId = 1605;
    public const int kitchenBId = 1606;

    public static int sdkIni = 0;
    /// <summary>
    /// Computed once when the class's statics are initialized, so it keeps the dataPath seen at
    /// that moment for the rest of the run.
    /// </summary>
    public static string FrameworkRoot = Application.dataPath + "/" + AppName;

    /// <summary>
    /// 默认语言设定
    /// </summary>
    public static LangEnum DefaultLangEnum = LangEnum.Chinese;
    /// <summary>
    /// 默认皮肤设定
    /// </summary>
    public static SkinType DefaltSkin = SkinType.DefalutType;
    /// <summary>
    /// 新版本首次启动设置
    /// </summary>
    public static string IsFirstInstall = "IsFirstInstall";
    /// <summary>
    /// 皮肤配置xml名字
    /// </summary>
    public static string SkinXml = "Skin.xml";

    /// <summary>
    /// 第一次下载
    /// </summary>
    public static string IsFisrtDown = "IsFisrtDown";

    /// <summary>
    /// 版本
    /// </summary>
    public static string Version = "0";

    /// <summary>
    /// lan and wan both resolve to Url, ipv6 to IPV6_url, test to TestUrl, and any other value
    /// falls back to Url; for example, UserNet = NetType.test makes this return TestUrl.
    /// </summary>
    public static string URL
    {
        get
        {
            switch (UserNet)
            {
                case NetType.lan:
                case NetType.wan:
                    return Url;
                case NetType.ipv6:
                    return IPV6_url;
                case NetType.test:
                    return TestUrl;

                default: return Url;
            }
        }
    }
    /// <summary>
    /// Only lan, wan or an unlisted value resolve to C_Url; ipv6 and test return an empty string,
    /// and C_TestUrl and C_IPV6_url are not consulted here.
    /// </summary>
    public static string C_URL
    {
        get
        {
            switch (UserCNet)
            {

                case NetType.lan:
                case NetType.wan:
                    return C_Url;
                case NetType.ipv6:
                    return "";
                case NetType.test:
                    return "";


                default: return C_Url;
            }
        }
    }


    /// <summary>
    /// Returns "ios" only on the iPhone player; every other platform, including the editors and
    /// desktop players, gets "android".
    /// </summary>
    public static string Platform
    {
        get
        {
            RuntimePlatform pl = Application.platform;
            switch (pl)
            {

                case RuntimePlatform.IPhonePlayer:
                    return "ios";


                case RuntimePlatform.Android:
                    return "android";

                default: return "android";
            }
        }
    }

    /// <summary>
    /// Desktop cases drop "/Assets" from dataPath and append "/Data/", so a dataPath of
    /// "C:/Game/Assets" gives "C:/Game/Data/"; mobile and other platforms use Unity's cache or
    /// persistent folders.
    /// </summary>
    public static string outerWritePath
    {
        get
        {
            RuntimePlatform pl = Application.platform;
            switch (pl)
            {
                case RuntimePlatform.WindowsPlayer:
                    {
                        // Replace removes every "/Assets" occurrence in the path, not just the
                        // trailing one; the directory is created here when missing, which the
                        // editor cases below do not do.
                        string path = Application.dataPath.ToString().Replace("/Assets", "") + "/Data/";
                        if (!System.IO.Directory.Exists(path))
                        {
                            System.IO.Directory.CreateDirectory(path);
                        }
                        return path;
                    }
                case RuntimePlatform.WindowsEditor:
                    return Application.dataPath.ToString().Replace("/Assets", "") + "/Data/";
                case RuntimePlatform.OSXEditor:
                    return Application.dataPath.ToString().Replace("/Assets", "") + "/Data/";
                case RuntimePlatform.IPhonePlayer:
                    // On iOS the result lives under the temporary cache folder, not the persistent
                    // data folder used by Android and the default case.
                    return Application.temporaryCachePath + "/";
                case RuntimePlatform.Android:
                    // On Android, dataPath points inside the APK, which cannot be written; the
                    // persistent data folder can.
                    return Application.persistentDataPath + "/";

                // Any platform not listed above, such as macOS or WebGL players, uses the
                // persistent data folder.
                default: return Application.persistentDataPath + "/";
            }
        }
    }
    public const string Url = "http://www.mainsite.example/api";
    public const string TestUrl = "http://192.168.0.99:97/api";
    public const string IPV6_url = "http://[2001:2:0:aab1:119e:f379:ff83:b1b3]:97/api";
    public const string C_Url = "http://shop.mainsite.example/api.php";
    public const string C_TestUrl = "";
    public const string C_IPV6_url = "";
    public const string C_appkey = "YOUR_C_APPKEY";
    public const string KanjiaUrl_C = "http://bargain-test.example/api/app.json.php";
    public const string KanjiaUrl = "https://www.bargain.example/api/app.json.php";
    public const string X_Url = "http://shop.mainsite.example/";


    public const int FixedRotateAngle = 45;
}
