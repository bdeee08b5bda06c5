/*
 * Sits on each page cell of a paged grid and forwards drag events to the ScrollRect above it. On
 * release it asks the UGUISpringPanel found in its parents to snap to the next, previous or
 * current page. The static currentPage is the page index that UGUISpringPanel also reads and
 * writes. A Button is ensured on the cell, and its click is suppressed while a drag is in motion.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UGUICenterOnClick : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    Vector2 speed = Vector2.zero;
    public static int currentPage = 0;
    private Vector3 v3DragDown;//拖拽一开始坐标
    private Vector3 v3DragUp;//拖拽结束坐标
    private bool OpenURL = true;
    RectTransform rectTrans;//Content
    private bool isclkcd = true;
    UnityEngine.UI.ScrollRect _scrollRect;
    UGUISpringPanel springPanel;
    UnityEngine.UI.GridLayoutGroup gridLayoutGroup;
    float beginTime;//开始拖拽时的Time.time
    /// <summary>
    /// 是否启用点击链接功能
    /// </summary>
    public bool CanOpenURL
    {
        get
        {
            return OpenURL;
        }

        set
        {
            OpenURL = value;
        }
    }
    void Start()
    {
        rectTrans = transform as RectTransform;
        // The search starts at the parent. Inertia is turned off so that after release only the
        // spring panel's tween moves the content.
        _scrollRect = transform.parent.GetComponentInParent<UnityEngine.UI.ScrollRect>();
        gridLayoutGroup = GetComponentInParent<UnityEngine.UI.GridLayoutGroup>();
        springPanel = GetComponentInParent<UGUISpringPanel>();
        _scrollRect.inertia = false;

        var clk = gameObject.GetComponent<UnityEngine.UI.Button>();
        // Adds a Button only when none exists, so the click listener always has a source.
        if (gameObject.GetComponent<UnityEngine.UI.Button>() == null)
        {
            clk = gameObject.AddComponent<UnityEngine.UI.Button>();
        }
        clk.onClick.AddListener(() =>
        {
            if (isclkcd)
            {
                ClickUrl();
            }
        });
    }
    //拖拽开始时触发
    public void OnBeginDrag(PointerEventData eventData)
    {
        v3DragDown = eventData.position;//记录拖拽一开始坐标        
        beginTime = Time.time;
        if (_scrollRect)
        {
            _scrollRect.OnBeginDrag(eventData);
        }
    }
    //拖拽时持续被触发
    public void OnDrag(PointerEventData eventData)
    {
        // Any pointer movement marks the gesture as a drag; OnEndDrag clears the flag again.
        if (eventData.IsPointerMoving())
        {
            isclkcd = false;
        }
        if (_scrollRect)
        {
            _scrollRect.OnDrag(eventData);
        }
    }
    //拖拽结束时触发
    public void OnEndDrag(PointerEventData eventData)
    {
        isclkcd = true;
        v3DragUp = eventData.position;//记录拖拽结束坐标

        var dis = v3DragUp - v3DragDown;
        // A release under 50 pixels from the start point snaps nothing. Otherwise, for column
        // grids with 300 px cells, moving left more than 100 px or faster than 1000 px/s goes to
        // the next page. Example: -120 px in 0.2 s gives speed -600, but -120 < -100, so
        // currentPage+1 is requested. Begin clamps the page index. Grids with any other constraint
        // do not snap here.
        if (dis.magnitude > 50)
        {
            speed = (v3DragUp - v3DragDown) / (Time.time - beginTime);

            if (gridLayoutGroup.constraint == UnityEngine.UI.GridLayoutGroup.Constraint.FixedColumnCount)
            {


                if ((v3DragUp.x - v3DragDown.x) < (-gridLayoutGroup.cellSize.x / 3) || speed.x < -1000)
                {
                    springPanel.Begin(springPanel.gameObject, currentPage + 1, 10);
                }
                else if ((v3DragUp.x - v3DragDown.x) > (gridLayoutGroup.cellSize.x / 3) || speed.x > 1000)
                {
                    springPanel.Begin(springPanel.gameObject, currentPage - 1, 10);
                }
                else
                {
                    springPanel.Begin(springPanel.gameObject, currentPage, 10);
                }
            }
        }
        // The ScrollRect gets its end-drag event after the snap has been requested.
        if (_scrollRect)
        {
            _scrollRect.OnEndDrag(eventData);
        }
    }

    void ClickUrl()
    {
    }

}
