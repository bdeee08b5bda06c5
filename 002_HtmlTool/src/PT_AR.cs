/*
 * Runs the AR screen. OnEnable hooks every button and toggle to ARMgr, the camera and the capture
 * and share services, then opens AR; OnDisable removes those hooks and closes AR. The result that
 * ARMgr.Open passes back says whether AR can run. It shows or hides the not-supported panel, the
 * real/sham toggle and the first-use hint. The real/sham toggle switches the AR camera between
 * device tracking and a fixed view moved by SimpleMouseScrollWheel. Flags stop a second screenshot
 * or share from starting while one is under way. Back keys close any open hint panel before
 * leaving the screen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.XR.ARFoundation;
using UnityEngine.SpatialTracking;

public class PT_AR:X_UIBase
{
    #region 静态变量
    public const string UIName = "pt_ar";
    #endregion 静态变量

#region 属性
    public Button backB;
    public Toggle RotateT;
    public GameObject NotSupportArP;
    public Toggle GyroT;
    public Toggle SelectT;
    public Toggle realshamT;
    public Button tishiB;
    public Button toZeroB;
    public Button cameraTexB;
    public Button goodsB;
    public Button delB;
    public Button shareB;
    public Button resetB;
    public Button rePosB;
    public Scroll_ARGoods scroll_ARGoods;

    /// <summary> 截屏保存成功或失败的回调提示 </summary>
    [Space (10)]
    public GameObject jt_Panel;
    public Text jt_Panel_title;
    public Text jt_Panel_url;

    /// <summary>
    /// 平面位子移动 -提示及回调
    /// </summary>
    [Space (10)]
    public GameObject position_Panel;
    public Button positionCloseB;

    /// <summary>
    /// 进入ar时的提示界面
    /// </summary>
    [Space (10)]
    public GameObject ts_Panel;
    public Button ts_CloseB;

    /// <summary> 重置提示界面 </summary>
    [Space (10)]
    public GameObject cz_Panel;
    public Button cz_cancleB;
    public Button cz_sureB;

    #endregion 属性
    #region 字段

    /// <summary>
    /// 防止截屏多次提交
    /// </summary>
    bool isCameraShot = false;
    /// <summary>
    /// Set when a share starts. OnShareOk clears it, either from the share-done callback or from
    /// the two-second Invoke, whichever comes first.
    /// </summary>
    bool isShare = false;
    /// <summary>
    /// True when turning the gyro on also switched glow selection on. Turning the gyro off then
    /// switches glow selection back off.
    /// </summary>
    bool isSelectGyro = false;
    bool isrealshambtnOn = false;
    /// <summary>
    /// The first switch to sham mode calls SimpleMouseScrollWheel.DoStart. Later switches only set
    /// canOperate back to true.
    /// </summary>
    bool isStart = true;

    /// <summary>
    /// Found by scene path in Start. Realshambtn changes nothing on the camera while this is still
    /// null.
    /// </summary>
    Camera arCamera;

    protected override void OnEnable()
    {
        backB.onClick.AddListener(Return);
        // Back navigation through UndoMgr stays off while this screen is active; OnDisable turns
        // it back on.
        UndoMgr.canBack = false;
        EnterAr(true);
        RotateT.onValueChanged.AddListener(RotateBtnOnclick);
        cameraTexB.onClick.AddListener(OnCameraTexB);
        goodsB.onClick.AddListener(OnGoodsB);
        delB.onClick.AddListener(OnDelB);
        shareB.onClick.AddListener(OnShareB);
        // Anonymous handlers cannot be removed by reference, so OnDisable clears these buttons
        // with RemoveAllListeners.
        resetB.onClick.AddListener(() =>
        {
            cz_Panel.gameObject.SetActive(true);
        });
        rePosB.onClick.AddListener(OnRePosB);
        cz_cancleB.onClick.AddListener(() =>
        {
            cz_Panel.gameObject.SetActive(false);
        });
        cz_sureB.onClick.AddListener(OnResetB);
        SelectT.onValueChanged.AddListener(SelectTOnclick);
        positionCloseB.onClick.AddListener(OnPositionCloseB);
        GyroT.onValueChanged.AddListener(GyroTOnclick);
        toZeroB.onClick.AddListener(ToZeroBOnclick);
        ts_CloseB.onClick.AddListener(() => {
            OnTsCloseB(false);
        });
        tishiB.onClick.AddListener(() => {
            OnTsCloseB(true);
        });
        realshamT.onValueChanged.AddListener(Realshambtn);
        // These are static events, so a handler that is not unsubscribed in OnDisable would still
        // run after the screen closes.
        CaptureAndSaveEventListener.onError += OnError;
        CaptureAndSaveEventListener.onSuccess += OnSuccess;
    }
    protected override void OnDisable()
    {
        backB.onClick.RemoveListener(Return);
        UndoMgr.canBack = true;
        EnterAr(false);
        RotateT.onValueChanged.RemoveListener(RotateBtnOnclick);
        cameraTexB.onClick.RemoveListener(OnCameraTexB);
        goodsB.onClick.RemoveListener(OnGoodsB);
        delB.onClick.RemoveListener(OnDelB);
        shareB.onClick.RemoveListener(OnShareB);
        resetB.onClick.RemoveAllListeners();
        rePosB.onClick.RemoveListener(OnRePosB);
        cz_cancleB.onClick.RemoveAllListeners();
        cz_sureB.onClick.RemoveListener(OnResetB);
        positionCloseB.onClick.RemoveListener(OnPositionCloseB);
        ts_CloseB.onClick.RemoveAllListeners();
        realshamT.onValueChanged.RemoveListener(Realshambtn);
        try
        {
            SelectT.onValueChanged.RemoveListener(SelectTOnclick);
            tishiB.onClick.RemoveAllListeners();
            GyroT.onValueChanged.RemoveListener(GyroTOnclick);
            toZeroB.onClick.RemoveListener(ToZeroBOnclick);
        }
        catch
        {

        }
        CaptureAndSaveEventListener.onError -= OnError;
        CaptureAndSaveEventListener.onSuccess -= OnSuccess;
    }

    protected override void Start()
    {
        base.Start();
        arCamera = GameObject.Find("ARCamP/AR Camera").GetComponent<Camera>();
    }
    #endregion 字段
    #region 方法

    /// <summary>
    /// 返回按钮事件
    /// </summary>
    void Return()
    {
        // Any exception from hiding the goods list or closing AR is ignored, so Undo still runs.
        try
        {
            scroll_ARGoods.Display(false);
            EnterAr(false);
        } catch { }

        X_Singleton<X_UIEnterMgr>.Instance.Undo();
    }

    void EnterAr(bool b)
    {
        if (b)
        {
            try
            {
                // b1 is true when AR can run. Positioning starts first, then the panels are set
                // for support. After that the real/sham toggle is shown only when supported and is
                // switched on.
                X_SingletonMonoBehaviour<ARMgr>.Instance.Open((bool b1) => {
                    OnRePosB();
                    RealshamAr(b1);
                    if (b1)
                    {
                        // The first-use hint appears only when AR is supported and this is the
                        // device's first AR session.
                        CheckFirstOpenAR();
                    }
                    if (realshamT != null && realshamT.gameObject != null)
                    {
                        realshamT.gameObject.SetActive(b1);
                        if (realshamT.isOn == false)
                        {
                            // The field is set before isOn changes, so the Realshambtn call fired
                            // by the toggle sees no change and returns early.
                            isrealshambtnOn = true;
                            realshamT.isOn = isrealshambtnOn;
                        }
                    }
                });
            }
            catch
            {
                // If ARMgr cannot open, the screen leaves at once.
                Return();
            }
        }
        else
        {
            // Scene content is cleared with Clear(true) before AR closes. The reset button uses
            // Clear(false) instead.
            X_SingletonMonoBehaviour<ARMgr>.Instance.Clear(true);
            X_SingletonMonoBehaviour<ARMgr>.Instance.Close();
        }
    }
    void OnTsCloseB(bool b)
    {
        if (ts_Panel)
        {
            ts_Panel.SetActive(b);
        }
    }

    /// <summary>
    /// 检测是否是第一次进入AR场景
    /// </summary>
    void CheckFirstOpenAR()
    {
        // The flag is cleared and the record assigned back, so the hint opens by itself on the
        // first supported session and stays closed on later ones.
        if (UserDataMgr.PlayerMemory.IsFirstUseAR)
        {
            OnTsCloseB(true);
            PlayerMemoryInfo playerMemoryInfo = UserDataMgr.PlayerMemory;
            playerMemoryInfo.IsFirstUseAR = false;
            UserDataMgr.PlayerMemory = playerMemoryInfo;
        }
        else
        {
            OnTsCloseB(false);
        }
    }

    /// <summary>
    /// 自由移动
    /// </summary>
    /// <param name="b"></param>
    void RotateBtnOnclick(bool b)
    {
        if (b)
        {
            // Toggle on makes drags rotate the selected item; off makes them move it.
            X_SingletonMonoBehaviour<ARMgr>.Instance.arState = ARState.rotate;
        }
        else
        {
            X_SingletonMonoBehaviour<ARMgr>.Instance.arState = ARState.move;
        }
    }
    /// <summary>
    /// 使用陀螺仪
    /// </summary>
    /// <param name="b"></param>
    void GyroTOnclick(bool b)
    {
        // Gyro on while glow is not shown: the glow toggle is switched on, which calls
        // SelectTOnclick(true). Gyro off: the glow toggle is switched off only if gyro had
        // switched it on. GyroOC runs in every case.
        if (b)
        {
            if (!X_SingletonMonoBehaviour<ARMgr>.Instance.isShowGlow)
            {
                isSelectGyro = true;
                if (SelectT.isOn != b)
                {
                    SelectT.isOn = b;
                }
            }
            else
            {
                isSelectGyro = false;
            }
        }else
        {
            if(isSelectGyro && SelectT.isOn != b)
            {
                SelectT.isOn = b;
            }
        }
        SingletonMonoBehaviour<MT_Camera>.Instance.GyroOC(b);
    }
    /// <summary>
    /// 选取泛光
    /// </summary>
    /// <param name="b"></param>
    void SelectTOnclick(bool b)
    {
        X_SingletonMonoBehaviour<ARMgr>.Instance.SetSelectGlow(b);
        if (!b)
        {
            // Setting GyroT off re-enters GyroTOnclick(false). SelectT is already off there, so
            // the two handlers do not loop.
            GyroT.isOn = false;
        }
    }
    /// <summary>
    /// 定位家居模型到平面z轴上
    /// </summary>
    void ToZeroBOnclick()
    {
        X_SingletonMonoBehaviour<ARMgr>.Instance.SetPos_S(Vector3.zero, 0.3f);
    }
    /// <summary>
    /// 截屏
    /// </summary>
    void OnCameraTexB()
    {
        // This flag blocks repeat taps. Only OnError or OnSuccess clears it.
        if (isCameraShot)
        {
            return;
        }
        isCameraShot = true;
        // Window UI is hidden before the capture. Both capture callbacks call SetUIDisplay(true,
        // false) to bring it back.
        X_SingletonMonoBehaviour<X_WindowManager>.Instance.SetUIDisplay(false, true);
        SingletonMonoBehaviour<CaptureSetting>.Instance.Capture();
    }

    /// <summary>
    /// 加载商品列表
    /// </summary>
    void OnGoodsB()
    {
        scroll_ARGoods.Display(true);
    }

    /// <summary>
    /// 删除家居
    /// </summary>
    void OnDelB()
    {
        X_SingletonMonoBehaviour<ARMgr>.Instance.DeleteSelect();
    }

    void OnShareB()
    {
        if (isShare)
        {
            return;
        }
        isShare = true;
        X_SingletonMonoBehaviour<X_WindowManager>.Instance.SetUIDisplay(false, true);
        // A null url means nothing was captured, and no share happens. Without a current item, the
        // text and link stay at their defaults. With one, they use its name and type and a link
        // with its goods_id.
        SingletonMonoBehaviour<CaptureSetting>.Instance.CaptureTex((url) =>
        {
            X_SingletonMonoBehaviour<X_WindowManager>.Instance.SetUIDisplay(true, false);
            if (url != null)
            {
            model_goods goods = X_SingletonMonoBehaviour<ARMgr>.Instance.currGoods;
            string content = "家居";
            string url2 = "https://m.shop.example/";
            if (goods != null)
            {
                content = goods.name + " /" + RectTool.RectStringCET(goods.goods_type);
                url2 = "https://www.shop.example/goods/index?id=" + goods.goods_id;
            }
                X_SingletonMonoBehaviour<ShareSdkMgr>.Instance.Share("3D、AR和家居商品展示", content, url, url2, () => {
                    OnShareOk();
                });
            }
        });
        // This runs even if the share callback never fires, so isShare can never stay set for more
        // than two seconds.
        Invoke("OnShareOk", 2f);
    }
    void OnShareOk()
    {
        isShare = false;
    }
    /// <summary>
    /// 重置场景
    /// </summary>
    void OnResetB()
    {
        // The confirm panel closes first, then scene content is cleared.
        cz_Panel.gameObject.SetActive(false);
        X_SingletonMonoBehaviour<ARMgr>.Instance.Clear(false);
    }
    /// <summary>
    /// 重定位家居
    /// </summary>
    void OnRePosB()
    {
        // Also called from the ARMgr.Open callback, so entering AR always begins with the
        // positioning panel open.
        if (position_Panel)
        {
            position_Panel.SetActive(true);
        }
        DoRePosStart();
    }

    void DoRePosStart()
    {
        try
        {
            // Exceptions from the plane manager are swallowed, so a missing plane manager does not
            // break the UI flow.
            SingletonMonoBehaviour<ARPlaneMgrX>.Instance.ARPositionStart();
        }catch {
        }
    }

    void DoRePosEnd()
    {
        try
        {
            SingletonMonoBehaviour<ARPlaneMgrX>.Instance.ARPositionEnd();
        }
        catch
        {
        }
    }

    void OnPositionCloseB()
    {
        if (position_Panel)
        {
            position_Panel.SetActive(false);
        }
        try {
            // The panel is hidden first, so an exception in ARPositionEnd still leaves it closed.
            SingletonMonoBehaviour<ARPlaneMgrX>.Instance.ARPositionEnd();
        } catch {
        }
    }
    #region 回调
    /// <summary>
    /// Failure path: UI is restored, the result panel shows the failure title with the error text,
    /// and screenshots are allowed again.
    /// </summary>
    void OnError(string error)
    {
        X_SingletonMonoBehaviour<X_WindowManager>.Instance.SetUIDisplay(true, false);

        if (jt_Panel && jt_Panel.activeInHierarchy == false)
        {
            jt_Panel.SetActive(true);
        }
        if (jt_Panel_title)
        {
            jt_Panel_title.text = "保存图片失败";
        }
        if (jt_Panel_url)
        {
            jt_Panel_url.text = error;
        }
        isCameraShot = false;
    }

    /// <summary>
    /// Success path: the same steps as OnError, with the success title and the message text.
    /// </summary>
    void OnSuccess(string msg)
    {
        X_SingletonMonoBehaviour<X_WindowManager>.Instance.SetUIDisplay(true, false);

        if (jt_Panel && jt_Panel.activeInHierarchy == false)
        {
            jt_Panel.SetActive(true);
        }
        if (jt_Panel_title)
        {
            jt_Panel_title.text = "保存图片成功";
        }
        if (jt_Panel_url)
        {
            jt_Panel_url.text = msg;
        }
        isCameraShot = false;
    }

    /// <summary>
    /// 能进ar为true
    /// 不能为false
    /// </summary>
    void RealshamAr(bool b)
    {
        // Supported: the panel is hidden and glow selection is switched on, which calls
        // SelectTOnclick(true) through the toggle.
        if (!b)
        {
            NotSupportArP.SetActive(true);
        }
        else
        {
            NotSupportArP.SetActive(false);
            if (SelectT != null)
            {
                SelectT.isOn = true;
            }
        }
    }
    /// <summary>
    /// 切换
    /// </summary>
    /// <param name="b"></param>
    void Realshambtn(bool b)
    {
        // Setting isOn to the value already held returns here without touching the camera.
        if (isrealshambtnOn == b)
        {
            return;
        }
        isrealshambtnOn = b;
        RealshamAr(b);
        if(arCamera != null)
        {
            // Sham mode: the camera takes a fixed local pose, ARMgr is told AR is off, and the
            // TrackedPoseDriver and ARSessionOrigin are disabled so device tracking no longer
            // moves the camera.
            if (!b)
            {
                arCamera.transform.localPosition = new Vector3(0, 1.268967f, -1.622812f);    
                arCamera.transform.localRotation = Quaternion.Euler(new Vector3(35.766f, 0, 0));
                X_SingletonMonoBehaviour<ARMgr>.Instance.isArTrue = false;
                if (isStart)
                {
                    // The first sham switch also clears glow selection through SelectT.
                    X_SingletonMonoBehaviour<SimpleMouseScrollWheel>.Instance.DoStart(true, true, true);
                    isStart = false;
                    if(SelectT != null)
                    {
                        SelectT.isOn = false;
                    }
                }
                else
                {
                    X_SingletonMonoBehaviour<SimpleMouseScrollWheel>.Instance.canOperate = true;
                }
                if (arCamera.GetComponent<TrackedPoseDriver>())
                {
                    arCamera.GetComponent<TrackedPoseDriver>().enabled = false;
                }
                ARSessionOrigin s = GameObject.Find("ARObj/AR Session Origin").GetComponent<ARSessionOrigin>();
                if (s != null)
                {
                    s.enabled = false;
                }
            }
            else
            {
                // Real mode: the camera local pose goes back to identity and mouse/scroll control
                // is switched off. Then the TrackedPoseDriver and ARSessionOrigin are enabled so
                // tracking drives the camera again.
                X_SingletonMonoBehaviour<ARMgr>.Instance.isArTrue = true;
                arCamera.transform.localPosition = new Vector3(0, 0, 0);
                arCamera.transform.localRotation = Quaternion.identity;
                X_SingletonMonoBehaviour<SimpleMouseScrollWheel>.Instance.canOperate = false;
                if (arCamera.GetComponent<TrackedPoseDriver>())
                {
                    arCamera.GetComponent<TrackedPoseDriver>().enabled = true;
                }
                ARSessionOrigin s = GameObject.Find("ARObj/AR Session Origin").GetComponent<ARSessionOrigin>();
                if (s != null)
                {
                    s.enabled = true;
                }
            }
        }


    }
    #endregion 回调

    void Update()
    {
        // Escape counts only on Android, while LeftArrow counts on any platform. One press closes
        // every open panel; with no panel open it leaves the screen.
        if ((Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape)) || Input.GetKeyDown(KeyCode.LeftArrow))
        {
            bool isClose = false;
            if (jt_Panel && jt_Panel.activeInHierarchy)
            {
                jt_Panel.SetActive(false);
                isClose = true;
            }
            if (ts_Panel && ts_Panel.activeInHierarchy)
            {
                ts_Panel.SetActive(false);
                isClose = true;
            }
            if (position_Panel && position_Panel.activeInHierarchy)
            {
                // Going through OnPositionCloseB also ends plane positioning, not just hiding the
                // panel.
                OnPositionCloseB();
                isClose = true;
            }
            if (!isClose)
            {
                Return();
            }
        }
    }
#endregion 方法
}
