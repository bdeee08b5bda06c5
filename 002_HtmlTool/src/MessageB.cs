/*
 * A panel that shows a title, body text and a progress bar with a percentage label, and that
 * destroys itself when done. SetMes fills the texts, shows or hides the confirm button and stores
 * the confirm callback. SetScrollFloat drives the scrollbar size and slides the label along the
 * bar's width. Once progress passes 0.99, or confirm is clicked, DestroySelf removes the panel
 * after 0.02 seconds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

 
public class MessageB : MonoBehaviour
{
    [SerializeField]
    private Text title;
    [SerializeField]
    private Text cont;
    [SerializeField]
    private Scrollbar scrollbar;
    [SerializeField]
    private Text bt;

    /// <summary>
    /// 确认按钮
    /// </summary>
    [SerializeField]
    private Button sure;

    /// <summary>
    /// 确认回掉
    /// </summary>
    private Action action;

    /// <summary>
    /// 屏幕宽度。调试下的进度条移动值
    /// </summary>
    private float width = 680;

    #region Unity

    private void Start()
    {
        // Replaces the 680 default with the scrollbar's real width. Calls to SetScrollFloat made
        // before Start still use 680.
        width = scrollbar.GetComponent<RectTransform>().rect.width;
    }

    /// <summary>
    /// 绑定事件
    /// </summary>
    private void OnEnable()
    {
        sure.onClick.AddListener(OnSure);
    }

    /// <summary>
    /// 删除事件
    /// </summary>
    private void OnDisable()
    {
        sure.onClick.RemoveAllListeners();
    }

    #endregion

    #region 接口

    /// <summary>
    /// 设置内容
    /// </summary>
    /// <param name="mesSet"></param>
    /// <param name="_action"></param>
    public void SetMes(MesSet mesSet, Action _action)
    {
        if (mesSet != null)
        {
            if (sure)
            {
                sure.gameObject.SetActive(mesSet.B_hasSure);
            }

            if (title)
            {
                title.text = mesSet.title;
            }

            if (cont)
            {
                cont.text = mesSet.cont;
            }
        }

        action = _action;
    }

    /// <summary>
    /// 进度条设置
    /// </summary>
    /// <param name="f"></param>
    public void SetScrollFloat(float f)
    {
        if (scrollbar)
        {
            // Only the bar size is capped at 1. The label position and text use the raw f. With
            // width 680, f = 0.5 puts the label at x = 340 showing "50%", while f = 1.2 gives size
            // 1, x = 816 and "120%".
            scrollbar.size = f > 1 ? 1 : f;
        }
        if (bt)
        {
            bt.GetComponent<RectTransform>().anchoredPosition = new Vector2(width * f, bt.GetComponent<RectTransform>().anchoredPosition.y);
            bt.text = Mathf.RoundToInt(f * 100) + "%";
        }
        // Any value above 0.99 counts as finished, so 0.995 already schedules removal. Invoke
        // finds the method by name, so the string must match DestroySelf.
        if (f > 0.99f)
        {
            Invoke("DestroySelf", 0.02f);
        }
    }

    #endregion

    /// <summary>
    /// 确认回调
    /// </summary>
    private void OnSure()
    {
        action?.Invoke();
        // The callback runs first, then destruction is deferred by 0.02 seconds through the same
        // by-name Invoke.
        Invoke("DestroySelf", 0.02f);
    }

    /// <summary>
    /// 删除自己
    /// </summary>
    private void DestroySelf()
    {
        Destroy(this.gameObject);
    }
}
