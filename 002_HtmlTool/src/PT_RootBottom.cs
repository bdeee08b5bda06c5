/*
 * Runs a bottom tab bar whose toggles 0 to 3 open the home, AR, learn and store panels. It also
 * slides off and back on screen when a "RootBottom Show Hide" message carries a bool pair.
 * selectId holds the current tab, so re-ticking it opens nothing, and lastSelectId keeps it for
 * rolling back. The AR tab checks camera permission first; without it, a message box appears and
 * its button re-ticks the previous tab through Return and asks for the permission again. On
 * screens where IsFullFaceScreen_HasHome is true, Awake sets the panel's first child to a height
 * of 240.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

public class PT_RootBottom : X_UIBase
{
    public const string UIName = "pt_rootbottom";
    
    public Transform panel;
    public List<Toggle> mainTogs;

    bool showHide;
    /// <summary>
    /// Starts true so the first DoMove always runs, even when it asks for showHide's default of
    /// false, and DoMove then clears it.
    /// </summary>
    bool showHideF = true;
    int selectId;
    int lastSelectId;
    
    /// <summary>
    /// Sets how far DoMove slides the panel down: hiding moves local Y to -height, and showing
    /// moves it back to 0.
    /// </summary>
    public float height = 150;
    
    bool isTurn = true;
    List<int> turnL = new List<int>();

    protected override void Awake()
    {
        base.Awake();
        
        AwakeSet();
    }

    protected override void Start()
    {
        base.Start();
    }

    protected override void OnEnable()
    {
        for (int i = 0; i < mainTogs.Count; i++)
        {
            if (mainTogs[i] != null)
            {
                int _i = i;
                mainTogs[i].onValueChanged.AddListener((b)=> { SelectTog(_i, b); });
            }
        }
        // Subscribes on each enable and unsubscribes in OnDisable, so a disabled bar ignores
        // show/hide messages.
        Messenger<bool, bool>.AddListener("RootBottom Show Hide", DoMove);
    }

    protected override void OnDisable()
    {
        for (int i = 0; i < mainTogs.Count; i++)
        {
            if (mainTogs[i] != null) mainTogs[i].onValueChanged.RemoveAllListeners();
        }
        Messenger<bool, bool>.RemoveListener("RootBottom Show Hide", DoMove);
    }

    void AwakeSet()
    {
        if (panel && IsFullFaceScreen_HasHome() && panel.childCount > 0)
        {
            panel.GetChild(0).GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 240);
        }
    }

    void SelectTog(int i, bool b)
    {
        // Only a toggle turning on with an index other than selectId acts; the previous tab's off
        // event is ignored, and an index above 3 just updates both ids.
        if (b && selectId != i)
        {
            switch (i)
            {
                case 0:
                    ToHome();
                    break;
                case 1:
                    ToAR();
                    break;
                case 2:
                    ToLearn();
                    break;
                case 3:
                    ToStore();
                    break;
            }
            // Both ids change after the panel call. For example, on tab 0 with no camera
            // permission, ToAR captures 0 and then both ids become 1. The box's button calls
            // Return(0), which sets selectId to 0 before ticking toggle 0, so the resulting
            // SelectTog(0, true) opens nothing, and lastSelectId goes back to 0.
            selectId = i;
            lastSelectId = selectId;
        }
    }
    
    public void ToHome()
    {
        string str = "pt_kanjia";
        if (AppConst.isWebHome)
        {
            str = "pt_homepage";
        }
        new X_UIDo().Message(str).UISet(true, true, false, false, false).UIInit(X_UIAnchorType.stretchAll, X_UIHierarchyType.panel, X_UIMoveType.Default).UIEnter().Del();
    }

    public void ToAR()
    {
        bool isPer = X_SingletonMonoBehaviour<PermissionMgr>.Instance.CheckCamera();
        try
        {
            if (isPer == false)
            {
                int _lastSelectId = lastSelectId;
                X_SingletonMonoBehaviour<MesMgr>.Instance.CreateBt(new MesSet("提示", "没用通过数据或相机使用权限!"), () =>
                {
                    Return(_lastSelectId);
                    lastSelectId = _lastSelectId;

                    X_SingletonMonoBehaviour<PermissionMgr>.Instance.SetPermissionCamera(0.3f);
                });
            }
            else
            {
                EnterAr();
            }
        }
        catch
        {
            if (isPer)
            {
                EnterAr();
            }
            else
            {
                // Invoke looks ArReturn up by its name string, so renaming that method silently
                // breaks this call.
                Invoke("ArReturn", 0.1f);
            }
        }
    }

    void ArReturn()
    {
        Return(lastSelectId);
    }

    void EnterAr()
    {
        new X_UIDo().Message("pt_ar").UISet(false, false, false, false, false).UIInit(X_UIAnchorType.stretchAll, X_UIHierarchyType.panel, X_UIMoveType.Default).UIEnter().Del();
    }

    public void ToLearn()
    {
        string str = "pt_drabevan";
        if (AppConst.isWebHome)
        {
            str = "pt_learn";
        }
        new X_UIDo().Message(str).UISet(true, true, false, false, false).UIInit(X_UIAnchorType.stretchAll, X_UIHierarchyType.panel, X_UIMoveType.Default).UIEnter().Del();
    }

    public void ToStore()
    {
        new X_UIDo().Message("pt_store").UISet(false, true, false, false, false).UIInit(X_UIAnchorType.stretchAll, X_UIHierarchyType.panel, X_UIMoveType.Default).UIEnter().Del();
    }

    public void Return(int i)
    {
        selectId = i;
        // Setting isOn raises onValueChanged, but because selectId already equals i, the SelectTog
        // it triggers opens no panel.
        mainTogs[selectId].isOn = true;
    }

    //RootShowHide mover
    public void DoMove(bool _showHide, bool doing = true)
    {
        // Acts only when the requested state differs from showHide or on the first call. Passing
        // doing as false makes the move instant with a duration of 0.
        if (showHide != _showHide || showHideF == true)
        {
            showHide = _showHide;
            float md = 0.26f;
            if (doing == false)
            {
                md = 0;
            }
            if (showHide == false)
            {
                // The third argument to DOTween's DOLocalMoveY snaps the tweened position to whole
                // numbers.
                panel.DOLocalMoveY(-height, md, true);
            }
            else if (showHide == true)
            {
                panel.DOLocalMoveY(0, md, true);
            }
            showHideF = false;
        }
    }
}
