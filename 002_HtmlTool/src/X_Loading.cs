/*
 * Waits for BundleUpdate to report progress and readiness, then loads the scene bundles in a fixed
 * order and attaches PT_Loading. Start calls UpdateDataCheck, which hands three callbacks to the
 * BundleUpdate singleton: the first calls wxb.hotMgr.Init, the second starts LoadMainIE, and the
 * third forwards progress to the splash screen. Local flags make the first two act once, however
 * often they are invoked.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;

public class X_Loading : MonoBehaviour {

    private void Awake()
    {
        AppConst.isWebHome = false;
    }

    void Start () {
        UpdateDataCheck();
    }

    /// <summary>
    /// 检查游戏数据资源更新
    /// </summary>
    public void UpdateDataCheck()
    {
        // Both flags are captured by the lambdas below, so they persist between callback
        // invocations and block repeat runs.
        bool isInit_S = false;
        bool isInit = false;
        X_SingletonMonoBehaviour<BundleUpdate>.Instance.Init((b) =>
        {
            if (!isInit_S)
            {
                isInit_S = true;
                wxb.hotMgr.Init(new XILResLoad());
            }
        }, (b) =>
        {
            if (!isInit)
            {
                isInit = true;
                StartCoroutine(LoadMainIE());
            }
        }, (f) =>
        {
            // Instance stays null until a UISplash component has run Awake, so progress arriving
            // earlier is dropped.
            if (X_SingletonMonoBehaviour<UISplash>.Instance)
            {
                X_SingletonMonoBehaviour<UISplash>.Instance.Updating(f);
            }
        });
    }

    async void LoadAsync()
    {
        await Order();
    }

    async Task< bool> Order()
    {
        return await Task.Run(() =>
        {
            return true;
        });
    }

    /// <summary>
    /// 协程
    /// </summary>
    /// <returns></returns>
    IEnumerator LoadMainIE()
    {
        yield return new WaitForSeconds(0.01f);
        ///所有环境加载后再加载场景控制脚本
        BundleUpdate.LoadAsyncSuccessively(new List<string>() {
            "cameramgr.bin",
            "other.bin",
            "model.bin",
            "ar.bin",
            "uiroot.bin"
        }, true, true,
        () => {

            ///所有环境加载后再加载场景控制脚本
            if (GetComponent<PT_Loading>() == null)
            {
                // The guard keeps a second PT_Loading from being added if one is already attached.
                gameObject.AddComponent<PT_Loading>();
            }
        }
        );
        yield return null;

        StopCoroutine(LoadMainIE());
    }

}
