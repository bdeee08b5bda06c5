/*
 * Prompts about a new app version: on start it shows the new Android version number, and while
 * enabled it wires three buttons and fills the notes text. The exit and cancel buttons mark
 * version checking as finished and close the window. The confirm button calls
 * VersionCheck.ToNewVersion and closes only when its callback reports true. Listeners added in
 * OnEnable are removed in OnDisable, so enabling again does not stack duplicates.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_CheckNew : X_UIBase
{
    public const string UIName = "ui_checknew";
    public Button exitBtn;
    public Button cancleBtn;
    public Button sureBtn;
    public Text mesT;
    public Text mesSjT;

    protected override void Start()
    {
        base.Start();
        mesT.text = "检测到新版本：" + AppVersion.appSeting.newVersion_Android;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        exitBtn.onClick.AddListener(() =>
        {
            VersionCheck.appVersionState = VersionCheckST.checkEnd;
            onCloseUI(true);
        });
        cancleBtn.onClick.AddListener(() =>
        {
            VersionCheck.appVersionState = VersionCheckST.checkEnd;
            onCloseUI(true);
        });
        sureBtn.onClick.AddListener(OnSureBtn);
        DoWS();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        exitBtn.onClick.RemoveAllListeners();
        cancleBtn.onClick.RemoveAllListeners();
        sureBtn.onClick.RemoveListener(OnSureBtn);
    }

    private void DoWS()
    {
        if (mesSjT)
        {
            // Release builds show the regular notes, other builds the instant notes.
            if (AppConst.isRelease)
            {
                mesSjT.text = AppVersion.appSeting.newVersionIntro_Android;
            }
            else
            {
                mesSjT.text = AppVersion.appSeting.newVersionInstantIntro_Android;
            }
        }
    }

    public void OnSureBtn()
    {
        X_SingletonMonoBehaviour<VersionCheck>.Instance.ToNewVersion((b)=> {
            if (b)
            {
                onCloseUI(true);
            }
        });
    }

}
