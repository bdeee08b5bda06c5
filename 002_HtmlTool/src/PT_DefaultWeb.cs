using UnityEngine;
using UnityEngine.UI;

public class PT_DefaultWeb:PT_Web
{
    #region 静态变量
    public const string UIName = "pt_defaultweb";
    #endregion 静态变量

    public Button backB;

    protected override void Start()
    {
        base.Start();
        filter.Add(0);
        isGoBackUnity = true;
        Init();
    }

    public override void Init()
    {
        base.Init();
        if (AppConst.isWebHome)
        {
            InitWeb();
        }
        else
        {
#if !UNITY_WEBGL
            InitWeb(mCommand.MsgBody().ToStringSafe());
#endif
        }
    }

    protected override void OnEnable ()
    {
        base.OnEnable ();
		backB.onClick.AddListener (delegate {
			OnBack ();
		});
	}

	protected override void OnDisable ()
    {
        base.OnDisable ();
		backB.onClick.RemoveAllListeners ();
	}

	void OnBack(){
        X_Singleton<X_UIEnterMgr> .Instance.Undo(); 
        if(!AppConst.isWebHome)
        {
            onCloseUI(true);
        }
	}

	public override void ShouldClose ()
    {
        base.ShouldClose ();
		OnBack ();
	}
}
