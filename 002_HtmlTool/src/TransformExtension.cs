using UnityEngine;

/// <summary>
/// Transform 扩展
/// </summary>
public static class TransformExtension
{
    /// <summary>
    /// 销毁全部子物体（帧末真正移除）
    /// </summary>
    public static void DestroyChildren(this Transform trans)
    {
        if (trans == null)
        {
            return;
        }
        for (int i = trans.childCount - 1; i >= 0; i--)
        {
            Object.Destroy(trans.GetChild(i).gameObject);
        }
    }
}

/// <summary>
/// Color 扩展
/// </summary>
public static class ColorExtension
{
    /// <summary>
    /// 转成 Android 的 ARGB 颜色值（0xAARRGGBB）
    /// </summary>
    public static uint ColorToUint(this Color color)
    {
        Color32 c = color;
        return ((uint)c.a << 24) | ((uint)c.r << 16) | ((uint)c.g << 8) | c.b;
    }
}
