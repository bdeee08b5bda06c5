/*
 * Caches one X_UIBase panel per name and opens, looks up, closes and destroys panels by that name.
 * OpenUI reuses a cached panel by bringing it to the front, or asks X_WindowManager to create one
 * and caches it. Either way the caller's callback gets the panel or null. CloseUI hands closing to
 * the panel itself, while ReleaseUI destroys the panel's GameObject, drops its cache entry and
 * unloads unused assets.
 */
using UnityEngine;
using System.Collections.Generic;
//管理 UI 窗口的打开和关闭

/// <summary>
/// 整体UI管理器
/// </summary>
public class X_UIManager : X_Singleton<X_UIManager> {

    [HideInInspector]
    public static string UI_Dir = "Prefab";//prefab path
    [HideInInspector]
    public static string UI_Ad = ".bin";//prefab ad

    /// <summary>
    /// Returns the live dictionary, so callers see and can change the same cache.
    /// </summary>
    public Dictionary<string, X_UIBase> MLoadedUI => mLoadedUI;
    Dictionary<string, X_UIBase> mLoadedUI = new Dictionary<string, X_UIBase>();
    Dictionary<string, Object> mLoadedUIRes = new Dictionary<string, Object>();

    /// <summary>
    /// 打开一个UI
    /// </summary>
    /// <param name="szName">string UI Name</param>
    /// <param name="anchor">X_UIAnchorType</param>
    /// <param name="hierarchy">X_UIHierarchyType</param>
    /// <param name="uIMoveType">X_UIMoveType</param>
    /// <param name="action">回调当前UI</param>
    public void OpenUI(string szName, X_UIAnchorType anchor, X_UIHierarchyType hierarchy, X_UIMoveType uIMoveType = X_UIMoveType.None, System.Action<X_UIBase> action = null)
    {
        // An empty name with a callback reports null at once; with no callback it still goes on to
        // _OpenUI.
        if (szName == "" && action != null)
        {
            action(null);//如果打开 “” 返回null
            return;
        }
        _OpenUI(szName, anchor, hierarchy, uIMoveType, action);
    }

    private void _OpenUI(string szName, X_UIAnchorType anchor, X_UIHierarchyType hierarchy, X_UIMoveType uIMoveType, System.Action<X_UIBase> action)
    {
        // A missing key and a destroyed panel both take the create path, because a destroyed Unity
        // object compares equal to null.
        if (!mLoadedUI.ContainsKey(szName) || mLoadedUI[szName] == null)
        {
            X_WindowManager.OpenUIMessageWindow(szName, anchor, hierarchy, uIMoveType, obj => {
                if (obj == null) {
                    if (action != null) {
                        action(null);
                    }
                    return;
                }
                // The created object is renamed to the UI name. A stale entry under that name is
                // overwritten rather than added, since Add would throw on the duplicate key.
                obj.name = szName;
                X_UIBase uibase = obj.GetComponent<X_UIBase>();
                if (uibase != null) {
                    if (mLoadedUI.ContainsKey(szName)) {
                        mLoadedUI[szName] = uibase;
                    } else {
                        mLoadedUI.Add(szName, uibase);
                    }
                    uibase.onShowUI();
                    if (action != null) {
                        action(uibase);
                    }
                } else {
                    if (action != null) {
                        action(null);
                    }
                }
            });
            // The created panel is reported from inside the window callback, so this path must not
            // reach the shared callback below.
            return;
        }
        else if (mLoadedUI[szName] != null)
        {
            // Moving to the last sibling draws the reused panel above its siblings before the move
            // and onShowUI run.
            mLoadedUI[szName].gameObject.transform.SetAsLastSibling();
            X_WindowManager.DoUIMoveType(mLoadedUI[szName].transform, uIMoveType);
            mLoadedUI[szName].onShowUI();
        }

        if (action != null)
        {
            action(mLoadedUI[szName]);
        }
    }


    /// <summary>
    /// 获得UI对象
    /// </summary>
    /// <param name="szName"></param>
    /// <returns></returns>
    public X_UIBase GetUI(string szName)
    {
        if (mLoadedUI.ContainsKey(szName) &&  mLoadedUI[szName] != null)
        {
            return mLoadedUI[szName];
        }

        return null;
    }


    /// <summary>
    /// 获得UI 的prefab
    /// </summary>
    /// <param name="szName"></param>
    /// <returns></returns>
    public GameObject GetUIObj(string szName)
    {
        // The as cast yields null if the stored object is not a GameObject.
        if (mLoadedUIRes.ContainsKey(szName) && mLoadedUIRes[szName] != null)
        {
            return mLoadedUIRes[szName] as GameObject;
        }

        return null;
    }


    /// <summary>
    /// 关闭UI窗口,释放资源
    /// </summary>
    /// <param name="szName"></param>
    public void CloseUI(string szName, bool release = true)
    {
        // Returns early when GameObjectEx.IsValid rejects the name.
        if (!GameObjectEx.IsValid(szName))
        {
            return;
        }
        if (mLoadedUI != null)
        {
            // A panel already destroyed (for example by the low-memory cleanup) is skipped.
            if (mLoadedUI.ContainsKey(szName) && mLoadedUI[szName] != null)
            {
                // The release flag is passed on, so the panel itself decides what closing does.
                mLoadedUI[szName].onCloseUI(release);
            }
        }
    }

    /// <summary>
    /// 释放资源
    /// </summary>
    /// <param name="szName"></param>
    /// <param name="release"></param>
    public void ReleaseUI(string szName, bool release = true)
    {
        // With release false only the asset unload runs and the cached panel is kept.
        if (release)
        {
            if (mLoadedUI.ContainsKey(szName))
            {
                Object.Destroy(mLoadedUI[szName].gameObject);
            }
            // Remove just returns false when the name was never cached.
            mLoadedUI.Remove(szName);
        }
        Resources.UnloadUnusedAssets();
    }
}
