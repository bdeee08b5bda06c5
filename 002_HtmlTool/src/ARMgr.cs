/*
 * Runs an AR placement session for goods models. Open shows the AR objects and polls the AR
 * Foundation session state until availability is known, switching to a plain camera view when AR
 * is unsupported or needs installing. PutObj then picks a placement point (a screen-centre hit in
 * true AR, the origin otherwise) and takes a model from the pool, from the caller's object, or
 * from a load through HttPItemX, then instantiates a copy under goodsPoolT. Each copy is keyed in
 * goodsPool by a timestamp id also given to its ARGoods component, and currGoodsObjId marks the
 * selected copy that the move, rotate, scale, glow and delete methods act on.
 */
using UnityEngine;
using UnityEngine.XR.ARFoundation;
using UnityEngine.XR.ARSubsystems;
using DG.Tweening;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Singleton scene manager; placed copies live as children of goodsPoolT and are tracked in
/// goodsPool.
/// </summary>
public class ARMgr : X_SingletonMonoBehaviour<ARMgr>
{
    public GameObject ARObj;
    public Transform goodsPoolT;
    public Camera cam;
    /// <summary>
    /// Used by SetARShowMat as the camera background material on non-iPhone platforms, the editor
    /// included.
    /// </summary>
    public UnityEngine.Material androidArMat;
    public UnityEngine.Material iosArMat;

    [Space(10)]
    public bool isSingleAr = false;

    /// <summary>
    /// Keyed by the per-placement id from currCreateObjId, not by goods_id, so one goods item can
    /// be placed several times; Dictionary.Add throws on a repeated key, so each placement needs a
    /// distinct id.
    /// </summary>
    public Dictionary<long, GameObject> goodsPool = new Dictionary<long, GameObject>();

    /// <summary>
    /// Open resets this to move each time AR starts.
    /// </summary>
    ARState currArState = ARState.move;

    public ARState arState
    {
        get { return currArState; }
        set
        {
            currArState = value;
            try
            {
                switch (currArState)
                {
                    case ARState.move:
                        break;
                    case ARState.rotate:
                        break;
                    case ARState.none:
                        break;
                }
            }
            catch
            {
                Debug.LogWarning("ARKitHitMgr is null");
            }
        }
    }

    public model_goods currGoods = null;
    public Vector3 hitPos = Vector3.zero;
    /// <summary>
    /// Set by SetPosCenter and applied as localPosition, so it is relative to goodsPoolT rather
    /// than world space.
    /// </summary>
    public Vector3 centerPos = Vector3.zero;
    public Quaternion rotation = Quaternion.identity;
    /// <summary>
    /// Time of the last accepted PutObj, read by IsCreate.
    /// </summary>
    float creatTime = 0;
    /// <summary>
    /// -1 means nothing is selected; it matches no key because keys are timestamps.
    /// </summary>
    long currGoodsObjId = -1;

    /// <summary>
    /// Resolves the selection through goodsPool on each read and gives null when the id is -1 or
    /// was removed; selection is changed through SelectObj, NoneSelectObj and DeleteSelect.
    /// </summary>
    public GameObject currGoodsObj
    {
        get
        {
            if (goodsPool.ContainsKey(currGoodsObjId))
            {
                return goodsPool[currGoodsObjId];
            }
            return null;
        }
        set
        {

        }
    }

    /// <summary>
    /// Ready object handed in by PutObj, used as the template when the pool holds no copy of the
    /// goods.
    /// </summary>
    GameObject currObj;
    /// <summary>
    /// 是否已创建
    /// </summary>
    [HideInInspector]
    public bool isCreated = false;
    /// <summary>
    /// Keeps the UpdateObjPos loop running while true.
    /// </summary>
    [HideInInspector]
    public bool isPuting = false;
    [HideInInspector]
    public bool isOpenAR = false;

    /// <summary>
    /// Stays false until CheckingAvailabilityIE finishes, so isArTrue reads false before then.
    /// </summary>
    [HideInInspector]
    public bool isSupportAr = false;

    bool _isArTrue = true;

    /// <summary>
    /// 是否为真 AR
    /// </summary>
    [HideInInspector]
    public bool isArTrue
    {
        get
        {
            // Without AR support the stored flag is ignored and the scene is treated as non-AR.
            if (!isSupportAr)
                return false;
            return _isArTrue;
        }
        set
        {
            // A value set before support is known is stored as false and is not restored once
            // support is confirmed.
            if (!isSupportAr)
            {
                _isArTrue = false;
                return;
            }
            _isArTrue = value;

        }
    }

    /// <summary>
    /// 是否显示选中高光
    /// </summary>
    [HideInInspector]
    public bool isShowGlow = true;

    [HideInInspector]
    public bool isTouchScale = false;

    public override void Awake()
    {
        base.Awake();
    }

    void SetARShowMat()
    {
        // Expects an ARCameraBackground on cam; the iPhone player gets iosArMat and every other
        // platform gets androidArMat.
        cam.GetComponent<UnityEngine.XR.ARFoundation.ARCameraBackground>().useCustomMaterial = true;
        cam.GetComponent<UnityEngine.XR.ARFoundation.ARCameraBackground>().customMaterial = Application.platform == RuntimePlatform.IPhonePlayer ? iosArMat : androidArMat;
    }

    /// <summary>
    /// 开启AR
    /// </summary>
    public void Open(Action<bool> action = null)
    {
        // Repeated calls while open return at once, so the availability check and the callback run
        // only on the first call.
        if (isOpenAR)
        {
            return;
        }
        isOpenAR = true;
        isTouchScale = false;

        ARObj.SetActive(true);
        arState = ARState.move;
        CheckingAvailability(action);

        // Turns multisampling off while AR is shown; Close writes its own value back.
        QualitySettings.antiAliasing = 0;
        SetARShowMat();
    }

    /// <summary>
    /// 关闭AR
    /// </summary>
    public void Close()
    {
        if (!isOpenAR)
        {
            return;
        }
        isOpenAR = false;
        if (ARObj != null)
        {
            ARObj.SetActive(false);
        }
        
        QualitySettings.antiAliasing = 11;
        SingletonMonoBehaviour<MT_Camera>.Instance.OnCam(false);
    }

    async void CheckingAvailability(Action<bool> action)
    {
        await CheckingAvailabilityIE(action);
    }

    IEnumerator CheckingAvailabilityIE(Action<bool> action)
    {
        var state = ARSession.state;
        var change = false;
        // Polls once per frame until the session leaves None and CheckingAvailability, so the
        // switch below sees a settled state.
        while (!change)
        {
            state = ARSession.state;
            if (state != ARSessionState.None && state != ARSessionState.CheckingAvailability)
                change = true;
            yield return null;
        }
        // Assumed true first; only Unsupported and NeedsInstall clear it through DoNoSupportAr, so
        // Installing still counts as supported.
        isSupportAr = true;
        switch (state)
        {
            case ARSessionState.Unsupported:
                DoNoSupportAr();
                GUIConsole.Instance.HandleLog("ARSystemState...  当前设备不支持AR", "", LogType.Log);
                break;
            case ARSessionState.NeedsInstall:
                DoNoSupportAr();
                GUIConsole.Instance.HandleLog("ARSystemState...  AR在当前设备上受支持，但需要额外安装", "", LogType.Log);
                break;
            case ARSessionState.Installing:
                GUIConsole.Instance.HandleLog("ARSystemState...  正在安装AR软件", "", LogType.Log);
                break;
            case ARSessionState.Ready:
                GUIConsole.Instance.HandleLog("ARSystemState...  支持就绪AR并就绪", "", LogType.Log);
                break;
            case ARSessionState.SessionTracking:
                GUIConsole.Instance.HandleLog("ARSystemState...  这通常意味着AR正在工作，但没有收集到足够的环境信息", "", LogType.Log);
                break;
            case ARSessionState.SessionInitializing:
                GUIConsole.Instance.HandleLog("ARSystemState...  AR会话正在运行并正在跟踪", "", LogType.Log);
                break;
        }
        // Reports whether the device supports AR; PT_AR shows the 3D fallback when it does not.
        action?.Invoke(isSupportAr);
        StopCoroutine(CheckingAvailabilityIE(action));
    }

    void DoNoSupportAr()
    {
        // Also turns off the selection glow and switches on the MT_Camera component on this
        // GameObject as the non-AR view.
        isSupportAr = false;
        isShowGlow = false;
        GetComponent<MT_Camera>().OnCam(true);
    }

    void CreateGoods(Callback callback = null)
    {
        // The new placement id is taken before loading so AddToPool keys the copy with it even
        // when the model arrives later.
        currCreateObjId = RectTool.GetTimeStamp(true);
        CreateGoods(currGoods, null, (GameObject go) =>
        {
            // Leaving AR or deselecting clears currGoods while the model loads, and a failed load
            // gives no model; nothing is placed then.
            if (currGoods == null || go == null)
            {
                callback?.Invoke();
                return;
            }
            AddToPool(currGoods.goods_id.ToString(), go, callback);
        });
    }

    TaskX loadObjTask;
    HttPItemX httPItemX = new HttPItemX();
    long currCreateObjId = -1;

    void CreateGoods(model_goods data, Callback<float> processCallback, Callback<GameObject> endCallback)
    {
        // Looks up by goods_id, so a goods item that is already placed is cloned from its existing
        // copy instead of loaded again.
        GameObject go = GetGoodsGoFromPool(data.goods_id);//判断对象池是否存在读取
        if (go == null)
        {
            if (currObj != null)
            {
                endCallback(currObj);
            }
            else
            {
                // Only the latest load is kept in loadObjTask; an earlier one is stopped before
                // the new task starts.
                if (loadObjTask != null)
                {
                    loadObjTask.Stop();
                }
                loadObjTask = new TaskX(httPItemX.LoadGoodsModel(data, processCallback, endCallback, true), true);
            }
        }
        else
        {
            // A pooled hit is ready at once, so progress is reported as complete before the end
            // callback.
            if (processCallback != null)
            {
                processCallback(1f);
            }
            endCallback(go);
        }
    }

    /// <summary>
    /// True only when more than one second has passed since the last PutObj; with creatTime 10.0, a
    /// call at 10.5 is refused and one at 11.2 goes ahead.
    /// </summary>
    public bool IsCreate { get { return Time.time - creatTime > 1; } }

    /// <summary>
    /// 摆放
    /// </summary>
    /// <param name="arGoodsMes"></param>
    public void PutObj(ArGoodsMes arGoodsMes, Callback callback = null)
    {
        // A refused request still invokes callback, so callers always get an answer.
        if (arGoodsMes.model_Goods == null || !isOpenAR || !IsCreate)
        {
            callback?.Invoke();
            return;
        }
        // Stamped before the async steps, so a second PutObj within one second is refused even if
        // this one later fails.
        creatTime = Time.time;
        currGoods = arGoodsMes.model_Goods;
        currObj = arGoodsMes.currObj;
        SetPosCenter((bool b) =>
        {
            if (!b)
            {
                callback?.Invoke();
                return;
            }
            CreateGoods(callback);
        });
    }

    /// <summary>
    /// 射线识别并定位到交点的位置
    /// </summary>
    /// <param name="pos"></param>
    public ArTrans SetPos(Vector3 pos)
    {
        if (!isOpenAR)
            return null;
        // Gives null while AR is closed; otherwise the ray is cast from the given screen position.
        return ARHit.Instance.RayFree(pos);
    }

    public void SetPosCenter(Action<bool> action = null)
    {
        if (!isOpenAR)
        {
            action?.Invoke(false);
            return;
        }

        // In true AR the point comes from ARHit's centre ray; otherwise the model goes to the
        // pool's origin with no rotation.
        if (isArTrue)
        {
            ARHit.Instance.Ray_Center((ArTrans arT) =>
            {
                centerPos = arT.pos;
                rotation = arT.rot;
                action?.Invoke(true);
            });
        }
        else
        {
            centerPos = Vector3.zero;
            rotation = Quaternion.identity;
            action?.Invoke(true);
        }
    }

    /// <summary>
    /// 更新物体的位置,持续更新，跟随射线
    /// </summary>
    /// <returns></returns>
    IEnumerator UpdateObjPos()
    {
        while (isPuting)
        {
            if (currGoodsObj != null)
            {
                // Follows centerPos, which SetPosCenter updates, once per frame until isPuting is
                // cleared.
                currGoodsObj.transform.localPosition = centerPos;
            }
            yield return null;
        }
    }

    public void SetSelectGlow(bool b)
    {
        // Skips repeated values so the glow component and the rotate flag are touched only on a
        // change.
        if (b == isShowGlow)
            return;
        isShowGlow = b;
        if (currGoodsObj != null)
        {
            currGoodsObj.GetComponent<ARGoods>().SetSelectGlowShow(b);
        }
        try
        {
           // Scroll-wheel rotation is allowed only while the glow is off; an exception here is
           // swallowed so the glow change still holds.
           X_SingletonMonoBehaviour<SimpleMouseScrollWheel>.Instance.canRotate = !b;
        }
        catch { }
    }

    public void SetPos_S(Vector3 v3, float t = 0)
    {
        if (currGoodsObj != null)
        {
            currGoodsObj.transform.DOLocalMove(v3, t);
        }
    }

    public void SetRot(Vector3 v3)
    {
        if (currGoodsObj != null)
        {
            // Sets an absolute rotation from Euler angles instead of adding to the current one.
            currGoodsObj.transform.localRotation = Quaternion.Euler(v3);
        }
    }

    public void SetScl(float f)
    {
        // The range is checked before the step, so x=1 with f=1 becomes 1.2, but x=4.9 with f=1
        // becomes 5.1 and after that no call changes the scale in either direction.
        if (currGoodsObj != null && currGoodsObj.transform.localScale.x > 0.1 && currGoodsObj.transform.localScale.x < 5f)
        {
            currGoodsObj.transform.localScale += Vector3.one * f * 0.2f;
        }
    }

    public void Clear(bool b = true)
    {
        if (b)
            currGoods = null;
        goodsPool.Clear();
        currGoodsObjId = -1;
        // Children are destroyed only while goodsPoolT is active in the hierarchy; otherwise the
        // dictionary is emptied but the objects stay.
        if (goodsPoolT && goodsPoolT.gameObject.activeInHierarchy)
            goodsPoolT.DestroyChildren();
    }

    /// <summary>
    /// 把当前选中删掉
    /// </summary>
    public void DeleteSelect()
    {
        if (currGoodsObj == null)
            return;

        long id = currGoodsObj.GetComponent<ARGoods>().id;
        goodsPool.Remove(id);
        // Expects every child to carry ARGoods; Destroy is deferred to the end of the frame, so
        // childCount and indices stay valid during the loop.
        for (int i = 0; i < goodsPoolT.childCount; i++)
        {
            if (goodsPoolT.GetChild(i).GetComponent<ARGoods>().id == id)
            {
                Destroy(goodsPoolT.GetChild(i).gameObject);
            }
        }
        currGoodsObjId = -1;

    }

    public void SelectObj(long id)
    {
        // The matching copy is highlighted and every other pooled copy is unhighlighted.
        if (currGoodsObjId == id) return;
        currGoodsObjId = id;
        foreach (var item in goodsPool)
        {
            if (item.Value.GetComponent<ARGoods>().id != id)
            {
                item.Value.GetComponent<ARGoods>().SetSelectShow(false);
            }
            else
            {
                item.Value.GetComponent<ARGoods>().SetSelectShow(true);
            }
        }
    }

    public void NoSelectObj(int id)
    {
        // Only clears the goods data when the id matches; placed copies and the selection id are
        // left as they are.
        if (currGoods != null && currGoods.goods_id == id)
        {
            currGoods = null;
        }
    }

    public void NoneSelectObj()
    {
        if (currGoodsObj != null)
            currGoodsObj.GetComponent<ARGoods>().SetSelectShow(false);
        if (currGoods != null)
            currGoods = null;
        currGoodsObjId = -1;
    }

    void OnNoSelectPoolObj()
    {
        currGoodsObjId = -1;
        foreach (var item in goodsPool)
        {
            item.Value.GetComponent<ARGoods>().SetSelectShow(false);
        }
    }

    /// <summary>
    /// Despite the parameter name it compares goods_id, returning the first match in dictionary
    /// enumeration order or null.
    /// </summary>
    public GameObject GetGoodsGoFromPool(int name)
    {
        foreach (var item in goodsPool)
        {
            if (item.Value.GetComponent<ARGoods>().data.goods_id == name)
            {
                return item.Value;
            }
        }
        return null;
    }

    void AddToPool(string str, GameObject go, Callback callback = null)
    {
        // Unhighlights every copy and resets the selection id, so the new copy starts unselected.
        OnNoSelectPoolObj();
        // Always places a fresh instance, so the pooled or loaded object is only a template and
        // the original is left unchanged.
        GameObject prefab = Instantiate(go, goodsPoolT);
        prefab.name = "prefab_" + str;
        prefab.transform.localScale = Vector3.one;
        prefab.transform.localPosition = centerPos;
        prefab.transform.localRotation = rotation;
        RectTool.UpdateModelMat(prefab);
        CGTools.SetLayer(prefab, "ResourceAnimation");
        if (prefab.GetComponent<ARGoods>())
        {
            // Reuses an ARGoods already on the template, as on copies cloned from the pool, and
            // adds one only when missing.
            prefab.GetComponent<ARGoods>().Init(currCreateObjId, currGoods);
        }
        else
        {
            prefab.AddComponent<ARGoods>().Init(currCreateObjId, currGoods);
        }
        prefab.SetActive(true);
        goodsPool.Add(currCreateObjId, prefab);
        callback?.Invoke();
    }

    private void SetObjectAnimation(GameObject g)
    {
        BoxCollider bc = g.GetComponent<BoxCollider>();
        Transform[] trans = g.GetComponentsInChildren<Transform>();
        foreach (Transform t in trans)
        {
            // Case-sensitive substring match, so "Animation_Door" and "door_ani" both match but
            // "ANI" does not.
            if (t.name.Contains("ani") || t.name.Contains("Ani"))
            {
                // Finds the first BoxCollider on this transform or below it, skipping inactive
                // objects, and attaches the click handler and the "ResAniClick" marker there at
                // the collider's centre.
                var item = t.gameObject.GetComponentInChildren<BoxCollider>();
                if (item != null)
                {
                    item.gameObject.AddComponent<Click_ResourceAnimation>().Init(t.gameObject);
                    var res = GameObject.Instantiate(Resources.Load<GameObject>("ResAniClick"));
                    res.transform.SetParent(item.gameObject.transform);
                    res.transform.localScale = Vector3.one;
                    res.transform.localPosition = item.center;
                    CGTools.SetLayer(res, "ResourceAnimation");
                }
            }
        }
    }
}

/// <summary>
/// Request passed to PutObj: the goods data, which must not be null, plus an optional ready object
/// used instead of loading the model.
/// </summary>
public class ArGoodsMes
{
    model_goods model_Goods_i;

    public model_goods model_Goods
    {
        get { return model_Goods_i; }
        set
        {
            model_Goods_i = value;
        }
    }

    GameObject CurrObj_i;

    public GameObject currObj
    {
        get { return CurrObj_i; }
        set
        {
            CurrObj_i = value;
        }
    }

    public ArGoodsMes()
    { }

    public ArGoodsMes(model_goods mg, GameObject co)
    {
        model_Goods = mg;
        currObj = co;

    }
}
