/*
 * A singleton that places UI windows under root transforms, choosing the root by
 * X_UIHierarchyType. It opens a window from an asset bundle or from Resources, reparents it,
 * applies an anchor layout, and positions it a screen away according to the move type. Static
 * helpers show, close or release all windows under a root, and clear inactive windows under the
 * panel root when memory runs low. It also slides the panel with DOTween, toggles the canvas alpha
 * and forwards calls to the bottom blocking layer.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

public class X_WindowManager : X_SingletonMonoBehaviour<X_WindowManager>
{
    [SerializeField]
    private List<Transform> rootParentList = new List<Transform>();

    [SpaceAttribute(10)]
    [SerializeField]
    private Transform panel;

    /// <summary>
    /// Static copy of the inspector list so the static methods can resolve roots. It is only
    /// assigned in Awake, and only when the inspector list is non-empty.
    /// </summary>
    private static List<Transform> _rootParentList;

    /// <summary>
    /// Filled in Start from this object's RectTransform. Until then it is zero, so the move types
    /// place windows at the origin.
    /// </summary>
    private static Vector2 screenSize;

    /// <summary>
    /// Always true here, so the Resources branch below runs only if this is changed.
    /// </summary>
    private static bool loadBundle = true;

    public override void Awake()
    {
        base.Awake();
        if (rootParentList != null && rootParentList.Count > 0)
        {
            _rootParentList = rootParentList;
        }
    }

    private void Start()
    {
        screenSize = new Vector2(GetComponent<RectTransform>().rect.width, GetComponent<RectTransform>().rect.height);
    }

    private void OnEnable()
    {
        Application.lowMemory += OnLowMemory;
    }

    private void OnDisable()
    {
        Application.lowMemory -= OnLowMemory;
    }

    private void OnLowMemory()
    {
        ClearAllHideChildTransBy(X_UIHierarchyType.panel);
    }

    private static Transform GetUIRoot(X_UIHierarchyType hierarchy)
    {
        // The enum value is used directly as the list index. A value past the end of the list
        // yields null, and a window opened with it is then parented to the scene root.
        int index = (int)hierarchy;
        if (index < _rootParentList.Count)
        {
            return _rootParentList[(int)hierarchy];
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// 打开消息窗口
    /// </summary>
    /// <param name="windowName"></param>
    /// <param name="anchorType"></param>
    /// <param name="hierarchy"></param>
    /// <param name="uIMoveType"></param>
    /// <param name="action"></param>
    public static void OpenUIMessageWindow(string windowName, X_UIAnchorType anchorType, X_UIHierarchyType hierarchy, X_UIMoveType uIMoveType, Action<GameObject> action = null)
    {
        if (loadBundle)
        {
            // The load completes later in the callback, so this method returns before the window
            // exists. The action receives null when loading fails.
            BundleUpdate.LoadAsync(windowName + X_UIManager.UI_Ad, false, true,
                obj =>
                {
                    if (obj != null)
                    {
                        RectTransform trans = obj.GetComponent<RectTransform>();
                        trans.SetParent(GetUIRoot(hierarchy));
                        DoUIAnchorType(trans, anchorType);
                        // Runs after the anchor setup, so an off-screen start position overrides
                        // the zero position set by the center layout.
                        DoUIMoveType(trans, uIMoveType);
                        // SetParent keeps world transforms by default, so scale is reset to 1
                        // after reparenting.
                        trans.localScale = Vector3.one;

                        action?.Invoke(obj);
                    }
                    else
                    {
                        Debug.LogError("没有找到这个窗口的预制对象");
                        action?.Invoke(obj);
                    }
                });
            return;
        }

        string path = (X_UIManager.UI_Dir + "/" + windowName);
        GameObject obj1 = Resources.Load<GameObject>(path);
        if (obj1 != null)
        {
            obj1 = UnityEngine.Object.Instantiate(obj1);
            RectTransform trans = obj1.GetComponent<RectTransform>();
            trans.SetParent(GetUIRoot(hierarchy));
            DoUIAnchorType(trans, anchorType);
            DoUIMoveType(trans, uIMoveType);
            trans.localScale = Vector3.one;
            action?.Invoke(obj1);
        }
        else
        {
            Debug.LogError("没有找到这个窗口的预制对象，请将预制件放在Resources/UI/目录下");
            action?.Invoke(obj1);
        }
    }

    /// <summary>
    /// 设置所有的子节点的显现和回收方式
    /// </summary>
    /// <param name="visible">actiab or not</param>
    /// <param name="del">recycle or not</param>
    /// <param name="extraN">not recycle window</param>
    public static void SetAllChildTransBy(X_UIHierarchyType hierarchy, bool visible = false, bool del = false, List<string> extraN = null)
    {
        Transform trans = GetUIRoot(hierarchy);
        if (trans == null) return;

        for (int i = 0; i < trans.childCount; i++)
        {
            X_UIBase temper = trans.GetChild(i).GetComponent<X_UIBase>();

            bool isAgent = false;
            // The stripped name is used both to match extraN and as the key passed to ReleaseUI.
            string name = temper.name.Replace("(clone)", "");
            if (extraN != null && extraN.Contains(name))
            {
                isAgent = true;
            }

            // With del, windows not listed in extraN are released. Otherwise, visible true shows
            // the unlisted windows and closes the listed ones, and visible false does the reverse.
            if (del)
            {
                if (SetAllChildBF(del, isAgent))
                {
                    X_Singleton<X_UIManager>.Instance.ReleaseUI(name, true);
                }
            }
            else
            {
                if (SetAllChildBF(visible, isAgent))
                {
                    temper.onShowUI();
                }else{
                    // del is always false on this branch.
                    temper.onCloseUI(del);
                }
            }
        }
    }

    /// <summary>
    /// 清理下面的所有的非active节点
    /// </summary>
    /// <param name="hierarchy"></param>
    public static void ClearAllHideChildTransBy(X_UIHierarchyType hierarchy)
    {
        Transform trans = GetUIRoot(hierarchy);
        if (trans == null) return;
        for (int i = 0; i < trans.childCount; i++)
        {
            // Only children that carry an X_UIBase and are inactive are destroyed.
            if (trans.GetChild(i).GetComponent<X_UIBase>() != null && !trans.GetChild(i).gameObject.activeInHierarchy)
            {
                UnityEngine.Object.Destroy(trans.GetChild(i).gameObject);
            }
        }
        // Frees assets no longer referenced after the destroyed windows are gone.
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// 显现或者回收
    /// </summary>
    /// <param name="b"></param>
    private static bool SetAllChildBF(bool b, bool b1)
    {
        // Returns true when exactly one argument is true, for example b = true with b1 = false, or
        // b = false with b1 = true.
        if ((b && !b1) || (!b && b1))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 窗口布局方式
    /// </summary>
    /// <param name="rectTrans"></param>
    /// <param name="anchorType"></param>
    public static void DoUIAnchorType(RectTransform rectTrans, X_UIAnchorType anchorType)
    {
        switch (anchorType)
        {
            // stretchAll zeroes the offsets so the window fills its anchor area. center zeroes
            // position and sizeDelta. leftBottom pins both anchors to the bottom-left corner. left
            // changes only anchorMax. Any other value leaves the transform as it is.
            case X_UIAnchorType.stretchAll:
                rectTrans.offsetMax = Vector2.zero;
                rectTrans.offsetMin = Vector2.zero;
                break;

            case X_UIAnchorType.center:
                rectTrans.localPosition = Vector3.zero;
                rectTrans.sizeDelta = new Vector2(0, 0);
                break;

            case X_UIAnchorType.leftBottom:
                rectTrans.anchorMax = Vector2.zero;
                rectTrans.anchorMin = Vector2.zero;
                rectTrans.sizeDelta = new Vector2(0, 0);
                break;

            case X_UIAnchorType.left:
                rectTrans.anchorMax = new Vector2(0, 1);
                break;
        }
    }

    /// <summary>
    /// 设置UI的进出方式
    /// </summary>
    /// <param name="trans"></param>
    public static void DoUIMoveType(Transform trans, X_UIMoveType uIMoveType)
    {
        switch (uIMoveType)
        {
            case X_UIMoveType.Right:
                // Each case starts the window one screen width or height off the named edge. Other
                // values keep the current position.
                trans.localPosition = new Vector2(screenSize.x, 0);
                break;

            case X_UIMoveType.Left:
                trans.localPosition = new Vector2(-screenSize.x, 0);
                break;

            case X_UIMoveType.Top:
                trans.localPosition = new Vector2(0, screenSize.y);
                break;

            case X_UIMoveType.Bottom:
                trans.localPosition = new Vector2(0, -screenSize.y);
                break;
        }
    }
    /// <summary>
    /// Fire-and-forget wrapper: callers cannot await it, and the action is the only way to learn
    /// that the move ended.
    /// </summary>
    public async void MoveWindow(Action action = null, bool leftRight = true, float time = 0.3f, bool correct = false)
    {
        await MoveWindowAsync(action, leftRight, time, correct);
    }

    private async Task MoveWindowAsync(Action action, bool leftRight, float time, bool correct)
    {
        // The target is relative to the current x. With x = 0 and a width of 1080, leftRight true
        // moves the panel to 1080 and false moves it to -1080.
        float move = this.panel.localPosition.x + (leftRight ? screenSize.x : -screenSize.x);
        this.panel.DOLocalMoveX(move, time, true).SetEase(Ease.OutCubic).OnComplete(() =>
         {
             if (correct)
             {
                 // With correct, the panel is snapped back to the origin once the tween ends,
                 // before the action runs.
                 this.panel.localPosition = Vector2.zero;
             }
             action?.Invoke();
         });
        // Waits a little longer than the tween duration so awaiting callers resume after it.
        await Task.Delay(TimeSpan.FromSeconds(time + 0.01f));
    }

    /// <summary>
    /// 最底端遮挡，防止误点击
    /// </summary>
    /// <param name="d"></param>
    public void SetRootDisable(bool d = true, bool doing = true)
    {
        try
        {
            PT_RootBottom PT;
            // Looks up the bottom layer by name. If it is absent and d is true, it is opened in
            // the popup hierarchy instead. Any exception is swallowed.
            PT = (X_Singleton<X_UIManager>.Instance.GetUI("pt_rootbottom") as PT_RootBottom);
            if (PT != null)
            {
                PT.DoMove(d, doing);
            }
            else
            {
                if (d)
                {
                    X_Singleton<X_UIManager>.Instance.OpenUI("pt_rootbottom", X_UIAnchorType.stretchAll, X_UIHierarchyType.popup, X_UIMoveType.Default);
                }
            }
        }
        catch { }
    }

    /// <summary>
    /// 防止返回太快
    /// </summary>
    /// <param name="i"></param>
    public void SetRootReturn(int i)
    {
        PT_RootBottom PT;
        PT = (X_Singleton<X_UIManager>.Instance.GetUI("pt_rootbottom") as PT_RootBottom);
        if (PT != null)
        {
            // Only forwards i when the bottom layer is already open. Otherwise nothing happens.
            PT.Return(i);
        }
    }

    public void SetDebug(string s)
    {
    }

    /// <param name="b"></param>
    /// <param name="isShowLater">是否稍后再显示，防止还没有加载且有渐变效果的UI显示</param>
    public void SetUIDisplay(bool b, bool isShowLater = false)
    {
        if (b)
            GetComponent<CanvasGroup>().alpha = 1;
        else
            GetComponent<CanvasGroup>().alpha = 0;

        // One second later UIDisplay sets alpha to 1 whatever b was.
        if (isShowLater)
            Invoke("UIDisplay", 1f);
    }

    private void UIDisplay()
    {
        GetComponent<CanvasGroup>().alpha = 1;
    }

    public void CheckUniWebClose()
    {
        // Collects the PT_Web components under the panel, searching only active objects by
        // default.
        PT_Web[] Pis = panel.GetComponentsInChildren<PT_Web>();
        for (int i = 0; i < Pis.Length; i++)
        {
            if (Pis[i])
            {
                try
                {
                    // Each step has its own try, so a failure while closing does not skip hiding
                    // the view's first child.
                    Pis[i].CloseNoFirst();
                }
                catch { }
                try
                {
                    if (Pis[i].view && Pis[i].view.transform.childCount > 0)
                    {
                        Pis[i].view.transform.GetChild(0).gameObject.SetActive(false);
                    }
                }
                catch { }
            }
        }
    }
}
