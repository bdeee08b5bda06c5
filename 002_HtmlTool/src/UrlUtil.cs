/*
 * Collects path roots: editor AssetBundles output folders beside Assets, a remote update root with
 * resource subfolders, and local streaming-assets and persistent-data locations.
 */
using UnityEngine;

public class UrlUtil
{
    /// <summary>
    /// These properties swap the /Assets segment of dataPath and are recomputed on each access.
    /// </summary>
    public static string LOCAL_MADE_ANDROID { get { return Application.dataPath.Replace("/Assets", "/AssetBundles/android/"); } }
    public static string LOCAL_MADE_IOS { get { return Application.dataPath.Replace("/Assets", "/AssetBundles/ios/"); } }
    public static string LOCAL_MADE { get { return Application.dataPath.Replace("/Assets", "/AssetBundles/"); } }

    /// <summary>
    /// The static fields from here down are set once, when the type initializes.
    /// </summary>
    public static string SERVER_PATH_A = "http://www.appupdates.example/down/appRes/appUpdate/homeapp/homeappmr";
    public static string SERVER_RES_URL = SERVER_PATH_A + "/res/android/";

    /// <summary>
    /// The resource folders here are fixed to the android subfolder.
    /// </summary>
    public static string LOCAL_RES_URL = Application.streamingAssetsPath + "/android/";
    public static string LOCAL_RES_PATH = Application.persistentDataPath + "/data" + "/res/android/";

    public static string LOCAL_URL = Application.streamingAssetsPath + "/";
    public static string LOCAL_PATH = Application.persistentDataPath + "/";
    public static string LOCAL_PATH_DATA = Application.persistentDataPath + "/" + "Data/";
    public static string LOCAL_PATH_GEN = Application.persistentDataPath + "/";

    public static string SERVER_RES = SERVER_PATH_A + "/res/";
    public static string SERVER_RES_DLL = SERVER_PATH_A + "/res/dll_android/";
}
