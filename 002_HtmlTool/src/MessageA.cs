/*
 * A modal message box that shows a title and body text with either a single confirm button or a
 * confirm/cancel pair. A caller configures it through SetMes, which fills the texts, picks the
 * button layout and stores the two callbacks. The buttons are wired to OnSure and OnCancel while
 * the object is enabled. Confirm runs its callback and then destroys the box unless the settings
 * turned closing off. Cancel runs its callback and always destroys the box.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 信息框
/// </summary>
public class MessageA : MonoBehaviour
{
    [SerializeField]
    private Text title;
    [SerializeField]
    private Text cont;
    [SerializeField]
    private Button onlySureB;
    [SerializeField]
    private Button sureB;
    [SerializeField]
    private Button cancelB;
    [SerializeField]
    private GameObject sureObj;
    [SerializeField]
    private GameObject sureCanObj;

    /// <summary>
    /// Set by SetMes. Either callback may be null, and then a click only closes the box.
    /// </summary>
    private Action sureAction;
    private Action cancelAction;

    /// <summary>
    ///  是否点击确认后关闭窗口
    /// </summary>
    private bool sureClose = true;

    #region 事件处理

    /// <summary>
    /// 事件处理
    /// </summary>
    void OnEnable()
    {
        // OnDisable removes these listeners again, so a disable/enable cycle does not register the
        // handlers twice.
        onlySureB.onClick.AddListener(OnSure);
        sureB.onClick.AddListener(OnSure);
        cancelB.onClick.AddListener(OnCancel);
    }

    /// <summary>
    /// 事件处理撤销
    /// </summary>
    void OnDisable()
    {
        onlySureB.onClick.RemoveAllListeners();
        sureB.onClick.RemoveAllListeners();
        cancelB.onClick.RemoveListener(OnCancel);
    }

    /// <summary>
    /// 确认按键
    /// </summary>
    void OnSure()
    {
        sureAction?.Invoke();
        if (sureClose)
        {
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// 取消按键
    /// </summary>
    void OnCancel()
    {
        cancelAction?.Invoke();
        Destroy(this.gameObject);
    }


    #endregion

    #region 接口

    /// <summary>
    /// 设置窗口
    /// </summary>
    /// <param name="mesSet"></param>
    public void SetMes(MesSet mesSet, Action _sure, Action _cancel)
    {
        // A null mesSet leaves the texts and sureClose unchanged and falls through to the
        // single-button layout below.
        if (mesSet != null)
        {
            if (title)
            {
                title.text = mesSet.title;
                title.fontSize = mesSet.titleSize;
                title.color = mesSet.titleColor;
            }

            if (cont)
            {
                cont.text = mesSet.cont;
                cont.fontSize = mesSet.contSize;
                cont.color = mesSet.contColor;
            }

            sureClose = mesSet.A_sureClose;
        }

        sureAction = _sure;
        cancelAction = _cancel;
        // For example, a null mesSet or A_onlySure true shows sureObj only, while A_onlySure false
        // shows the confirm/cancel pair in sureCanObj.
        if (mesSet == null || mesSet.A_onlySure)
        {
            sureObj.SetActive(true);
            sureCanObj.SetActive(false);
        }
        else
        {
            sureCanObj.SetActive(true);
            sureObj.SetActive(false);
        }
    }

    #endregion
}
