/*
 * Static iOS helpers. They declare two native imports and expose public methods that return a
 * fixed "IOS-" ID and a fixed status bar height of 44.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class IosTool
{
    #region
    /// <summary>获取广告标识符</summary>
    [DllImport("__Internal")]
    private static extern string GetIphoneADID();

    [DllImport("__Internal")]
    private static extern float _iosGetStatusHeight();
    #endregion

    /// <summary>获取手机镜id</summary>
    public static string GetetDeviceUUID()
    {
        return "IOS-";
    }

    /// <summary>获取设别系统顶部信息栏的高度</summary>
    public static float GetCurrStatusBarHeight()
    {
        return 44f;
    }
}
