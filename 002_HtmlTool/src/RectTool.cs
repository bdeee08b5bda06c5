/*
 * Static helpers for Unix timestamps and for matching selected category ids against a product's
 * category strings. They also build id-to-name tables from the category database, make cache-file
 * suffixes from URLs, and rebind shaders by name on images and models.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 杂项工具：时间戳、分类 id 与名称、缓存文件名、材质重绑
/// </summary>
public static class RectTool
{
    /// <summary>
    /// 地址里文件名的起止标记（CutoutStr 用）：最后一个 / 之后、最后一个 . 之前
    /// </summary>
    public const string RectMarkeX = "/";
    public const string RectMarkeY = ".";

    /// <summary>
    /// “全部”项的 id（同 Sys_MoreOrOne_Scroll.allId）
    /// </summary>
    const int allId = -2;

    /// <summary>
    /// 当前时间戳：bflag 为 true 时是毫秒，否则是秒
    /// </summary>
    public static long GetTimeStamp(bool bflag)
    {
        // Based on UTC, so the value does not depend on the device time zone.
        var now = DateTimeOffset.UtcNow;
        return bflag ? now.ToUnixTimeMilliseconds() : now.ToUnixTimeSeconds();
    }

    /// <summary>
    /// 两组 id 是否有交集（ids 为选中的分类，strs 为商品字段里逗号分开的分类）
    /// </summary>
    public static bool Intersect(List<int> ids, List<string> strs)
    {
        if (ids == null || strs == null)
        {
            return false;
        }
        for (int i = 0; i < strs.Count; i++)
        {
            // Entries are trimmed and non-numeric ones skipped. Example: ids {20, 22} with strs
            // {"21", " 22"} returns true on the second entry.
            if (int.TryParse(strs[i].Trim(), out int id) && ids.Contains(id))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 分类 id → 分类名，最前面加上“全部”（allId）
    /// </summary>
    public static Dictionary<int, string> RectDicCET(List<int> ids)
    {
        // The all entry is added before anything else, so the result is never empty, even for a
        // null or empty id list.
        var dic = new Dictionary<int, string>() { { allId, "全部" } };
        if (ids == null || ids.Count == 0)
        {
            return dic;
        }
        var keys = new Dictionary<int, string>();
        foreach (var id in ids)
        {
            // Only the keys matter for the lookup; duplicate ids collapse into one key.
            keys[id] = "";
        }
        foreach (var cate in X_SingletonMonoBehaviour<X_SqlMgr>.Instance.GetCategoryByDicKey(keys))
        {
            // Each category found writes its name under its id; ids the database does not return
            // get no entry.
            dic[cate.category_id] = cate.category_name;
        }
        return dic;
    }

    /// <summary>
    /// 商品类型（分类 id）的名称，查不到时为空串
    /// </summary>
    public static string RectStringCET(int goods_type)
    {
        // A category the lookup does not find gives an empty string rather than null.
        var cate = SingletonMonoBehaviour<SqlMgr>.Instance.GetCategoryById(goods_type);
        return cate != null ? cate.category_name : "";
    }

    /// <summary>
    /// 缓存文件名里接在哈希后面的部分：_ + 原文件名，便于认出是哪张图
    /// </summary>
    public static string RectExOther(string url)
    {
        return "_" + Util.GetFileNamePrefix(url);
    }

    /// <summary>
    /// 图片材质按着色器名重新绑定（资源包里来的材质着色器会丢）
    /// </summary>
    public static void UpdateImgMat(ref RawImage img)
    {
        if (img != null && img.material != null && img.material.shader != null)
        {
            // Shader.Find swaps in the shader of the same name that is available at runtime.
            img.material.shader = Shader.Find(img.material.shader.name);
        }
    }

    /// <summary>
    /// 模型（含子物体）的材质按着色器名重新绑定
    /// </summary>
    public static void UpdateModelMat(GameObject go)
    {
        if (go == null)
        {
            return;
        }
        // The true argument includes inactive children. Reading Renderer.material gives each
        // renderer its own material instance before the shader is replaced.
        foreach (var r in go.GetComponentsInChildren<Renderer>(true))
        {
            if (r.material != null && r.material.shader != null)
            {
                r.material.shader = Shader.Find(r.material.shader.name);
            }
        }
    }
}
