/*
 * Startup loading screen. Start schedules the permission request, the splash and Load, and uses a
 * shorter delay when permissions already pass. Load resets the stored update time when the local
 * database needs filling, marks the app as opened, and starts the data check, version check and
 * resource update. When the version check finishes, ToScene opens the home panel, adds the
 * sex-selection panel for first-time users, and ends the splash.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 加载界面
/// </summary>
public class PT_Loading : MonoBehaviour
{
    /// <summary>
    /// Both the version-check callback and CheckLoadingIE call ToScene; this flag makes sure the
    /// home panel is opened only once.
    /// </summary>
    bool loaded = true;
    bool isFirstSelectLike = false;
    private void Awake()
    {
        if (X_SingletonMonoBehaviour<UISplash>.Instance) X_SingletonMonoBehaviour<UISplash>.Instance.ResetSize();
    }

    void Start()
    {
        float delay = 0.45f;

        // Example: if Check() passes, Permission runs at 0.1 s, the splash at 0.11 s and Load at
        // 0.14 s; otherwise these run at 0.45, 0.46 and 0.49 s.
        if (X_SingletonMonoBehaviour<PermissionMgr>.Instance.Check()) delay = 0.1f;

        Invoke("Permission", delay);
        if (X_SingletonMonoBehaviour<UISplash>.Instance) X_SingletonMonoBehaviour<UISplash>.Instance.LoadingSplash(delay+0.01f);
        Invoke("Load", delay+0.04f);
    }

    

    void Permission()
    {
        X_SingletonMonoBehaviour<PermissionMgr>.Instance.SetPermission();
    }

    void Load()
    {
        PlayerMemoryInfo playerMemory = UserDataMgr.PlayerMemory;
        AppConst.IsFirstOpen = playerMemory.IsFirstOpenApp;

        if (playerMemory.IsFirstLoadSql || (!X_SingletonMonoBehaviour<X_SqlMgr>.Instance.CheckData()))
        {
            playerMemory.lastUpdateVersionTime = 0;
        }

        // 赋值我的判断变量
        playerMemory.IsFirstOpenApp = false;
        // The flag is captured now because ToScene's callback reads it later, and PT_PS_A.SaveLike
        // sets the stored value to false.
        isFirstSelectLike = playerMemory.IsFirstSelectLike;
        // The modified copy is assigned back, so the opened-app flag and any reset update time are
        // stored.
        UserDataMgr.PlayerMemory = playerMemory;
      
        X_SingletonMonoBehaviour<DataCheck>.Instance.Check(() =>
        {
            X_SingletonMonoBehaviour<VersionCheck>.Instance.CheckVersion((bool b) =>
            {
                Invoke("ToScene", 0.3f);
            });
            StartCoroutine(CheckLoadingIE());
        });

        // Progress values from the resource update are forwarded to DataCheck while its check is
        // running.
        X_SingletonMonoBehaviour<ResourceManager>.Instance.UpdateData((float f) =>
        {
            X_SingletonMonoBehaviour<DataCheck>.Instance.SetDataProgress(f);
        });


        LoadStatusHeight();
    }


    void LoadStatusHeight()
    {
        float n = 0;
        
            n=X_SingletonMonoBehaviour<AndroidConnect>.Instance.GetStatusHeight();
        // A negative status height from the platform call falls back to 40.
        AppConst.StatusHeight =n < 0 ? 40 : n;
    }

    IEnumerator CheckLoadingIE()
    {
        // Polls once per frame until the version state reaches checkEnd, then waits 0.3 s before
        // calling ToScene.
        while (VersionCheck.appVersionState != VersionCheckST.checkEnd)
        {
            yield return null;
        }

        yield return new WaitForSeconds(0.3f);
        ToScene();
        StopCoroutine(CheckLoadingIE());
    }
    void ToScene()
    {
        // ToScene also does nothing while the loading object is inactive, and it leaves loaded set
        // to true in that case.
        if (loaded && gameObject.activeInHierarchy)
        {
            loaded = false;

            // The kanjia page is the default home, and pt_homepage is used instead when the web
            // home is enabled.
            string pt_name = "pt_kanjia";
            if (AppConst.isWebHome)
            {
                pt_name = "pt_homepage";
            }

            new X_UIDo().Message(pt_name, null)
                .UISet(true, true, false, false, false)
                .UISetB(()=> {

                    //新用户弹出性别
                    if (isFirstSelectLike)
                    {
                        new X_UIDo().Message("pt_ps_a", null)
                            .UISet(false, true, false, false, false)
                            .UIInit(X_UIAnchorType.stretchAll, X_UIHierarchyType.panel, X_UIMoveType.Default)
                            .UIEnter(true)
                            .Del();
                    }
                    X_SingletonMonoBehaviour<UISplash>.Instance.LoadedSplash(0.1f);

            })
                .UIInit(X_UIAnchorType.stretchAll, X_UIHierarchyType.panel, X_UIMoveType.Default)
                .UIEnter(true)
                .Del();
        }
    }
}
