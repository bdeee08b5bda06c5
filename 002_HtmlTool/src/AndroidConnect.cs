/*
 * Bridges Unity to a native Android helper object and the current activity it hands back. Through
 * them it gets the SDK version, fullscreen mode, status bar height, APK install, a device
 * identifier and the app's signature hash. Every public method first calls Connect, which creates
 * and caches both Java handles and swallows any failure. Each method then makes its JNI calls
 * inside its own try/catch. A missing handle or a Java exception therefore never propagates:
 * getters fall back to 0, and void methods do nothing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 安卓API连接
/// </summary>
public class AndroidConnect : X_SingletonMonoBehaviour<AndroidConnect> {
    /// <summary>
    /// Cached handle to the native helper. It stays null if creating it failed, so later calls on
    /// it throw and land in their catch blocks.
    /// </summary>
    AndroidJavaObject myCall;
    AndroidJavaObject currentAct;
    // Start is called before the first frame update
    void Start() {
    }
    /// <summary>
    /// 连接
    /// </summary>
    void Connect() {
        try {
            if (myCall == null) {
                // The helper is fetched through its static GetInstance, passing this GameObject's
                // name.
                myCall = new AndroidJavaClass("com.zaltevan.androidcall.MyCall")
                    .CallStatic<AndroidJavaObject>("GetInstance", name);
            }
        } catch {

        }
        try {
            // The activity is requested only once the helper exists, and each later Connect
            // retries it while it is still null.
            if (currentAct == null && myCall != null) {
                currentAct = myCall.Call<AndroidJavaObject>("getCurrActivity");
            }
        } catch { }
    }
    /// <summary>
    /// 获取安卓SDK版本
    /// </summary>
    /// <returns></returns>
    public int GetSdkIni() {
        int result = 0;
        Connect();
        try {
            result = myCall.Call<int>("getAndroidSdk");
        } catch {

        }
        return result;
    }
    //切换安卓全屏
    public void SetFullScreen() {
        Connect();
        try {
            myCall.Call("SetFullScreen");
        } catch {

        }
    }
    /// <summary>
    /// 获取 StatusBar 高度
    /// </summary>
    /// <returns></returns>
    public int GetStatusHeight() {
        int result = 0;
        Connect();
        try {
            result = myCall.Call<int>("getStatusBarHeight");
        } catch {

        }
        return result;
    }
    /// <summary>
    /// 安装路径 apk
    /// </summary>
    /// <param name="path"></param>
    /// <param name="action"></param>
    public void UpdateApp(string path, Action<bool> action = null) {
        Connect();
        try {
            // A reply of "false" calls the callback with true, and any other reply calls it with
            // false; if the call throws, the callback is not called.
            if (myCall.Call<string>("InstallNewApp", path) == "false") {
                action?.Invoke(true);
            } else {
                action?.Invoke(false);
            }
        } catch (Exception) {
        }
    }
    /// <summary>
    /// 获取安卓 IMEI 设备号
    /// </summary>
    /// <returns></returns>
    public string GetDeviceIMEI() {
        string result = "";
        string result1 = "";
        string result2 = "";
        Connect();
        try {
            // All three lookups share one try, so if slot 0 throws, slot 1 and the MEID are never
            // queried.
            result = currentAct.Call<AndroidJavaObject>("getSystemService", "phone").Call<string>("getImei", 0);
            result1 = currentAct.Call<AndroidJavaObject>("getSystemService", "phone").Call<string>("getImei", 1);
            result2 = currentAct.Call<AndroidJavaObject>("getSystemService", "phone").Call<string>("getMeid");
        } catch { }
        // The first value passing IsValid wins, in the order slot 0, slot 1, MEID, with Unity's
        // device identifier as the last fallback.
        if (result.IsValid()) return result;
        if (result1.IsValid()) return result1;
        if (result2.IsValid()) return result2;
        return SystemInfo.deviceUniqueIdentifier;
    }
    /// <summary>
    /// 获取应用签名
    /// </summary>
    /// <returns></returns>
    public int GetAppHash() {
        // Returns 0 on any exception or when no signatures exist.
        Connect();
        try {
            string packageName = currentAct.Call<string>("getPackageName");
            AndroidJavaObject packageManager = currentAct.Call<AndroidJavaObject>("getPackageManager");
            int flags = packageManager.GetStatic<int>("GET_SIGNATURES");
            AndroidJavaObject[] sig = packageManager.Call<AndroidJavaObject>("getPackageInfo", packageName, flags).Get<AndroidJavaObject[]>("signatures");
            if (sig != null && sig.Length != 0) {
                // Only the first signature's Java hashCode is returned.
                return sig[0].Call<int>("hashCode");
            }
        } catch { }
        return 0;
    }
}
