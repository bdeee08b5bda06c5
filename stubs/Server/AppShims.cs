// 替身：编入服务器的应用文件（BundleSys 等）所需的最少外部成员，非 Unity 源码
using System.Globalization;

// BundleSys.cs / AssetBundleSes.cs 写有 using UnityEngine，但服务器用到的部分不需要引擎
namespace UnityEngine
{
}

/// <summary>
/// BundleSys 调用的 string 扩展（应用里在 GameObjectEx）
/// </summary>
public static class AppStringEx
{
    public static bool IsValid(this string source)
    {
        return !string.IsNullOrEmpty(source);
    }

    public static float ToFloatSafe(this string source)
    {
        float result;
        return float.TryParse(source, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : 0f;
    }
}
