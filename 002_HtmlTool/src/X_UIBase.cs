/*
 * Base behaviour for UI windows. On Awake it forces the object active, records its GameObject name
 * as uiName and moves basePanel's top edge down below the status bar. Subclasses override the
 * lifecycle and hook methods; OpenUILater, MoveUILater and BeforeCloseUI run a supplied callback,
 * and OpenUILater first awaits a Unity wait. Closing deactivates the object and, by default, asks
 * X_UIManager to release it under that same name, while ClearCommand passes cleanup to the
 * attached command.
 */
using System;
using UnityEngine;

public class X_UIBase : MonoBehaviour
{
    public X_ICommand mCommand;
    [SerializeField]
    float StatusHeightAdd = 10;
    [HideInInspector]    public string uiName;
    [HideInInspector]
    public float openUILaterTime = 0;
    public RectTransform basePanel;
    protected virtual void Awake()
    {
        gameObject.SetActive(true); uiName = gameObject.name;

        if (basePanel != null)
        {
            // offsetMax.y is the top inset, so with StatusHeight 60 and the default add of 10 it
            // becomes -70, keeping the panel clear of the status bar.
            basePanel.offsetMax = new Vector2(basePanel.offsetMax.x, -AppConst.StatusHeight - StatusHeightAdd);
        }
    }

    protected virtual void Start()
    {

    }

    protected virtual void OnDisable()
    {

    }

    protected virtual void OnEnable()
    {

    }

    public virtual void Init()
    {
    }

    public virtual async void OpenUILater(float t = 0, Action action = null)
    {
        openUILaterTime = t;
        // When the object is inactive the callback is skipped, although the delay has already been
        // stored.
        if (gameObject.activeInHierarchy)
        {
            await new WaitForSeconds(openUILaterTime);
            action?.Invoke();
        }
    }

    public virtual void MoveUILater(Action action = null)
    {
        action?.Invoke();
    }
    public virtual void BeforeCloseUI(Action action = null)
    {
        action?.Invoke();
    }
    public virtual void onShow()
    {
    }

    public virtual void onShowUI()
    {
        gameObject.SetActive(true);
    }
    public virtual void onCloseUI(bool release = true)
    {
        gameObject.SetActive(false);
        if (release)
        {
            X_Singleton<X_UIManager>.Instance.ReleaseUI(gameObject.name, true);
        }
    }

    public virtual void ClearCommand()
    {
        if (mCommand != null)
        {
            mCommand.Clear();
        }
    }

    public bool IsFullFaceScreen
    {
        get
        {
            bool b = false;
            // Tall screens count as full-face: 1080x2340 gives 0.46, below 0.5, so true, while
            // 1080x1920 gives 0.5625, so false.
            if (Screen.width >= 1080 && (float)Screen.width / Screen.height < 0.5f)
            {
                return true;
            }


            return b;
        }
    }

    public bool IsFullFaceScreen_HasHome()
    {
        string deviceName = SystemInfo.deviceModel;
        bool b = false;
        return b;
    }

}
