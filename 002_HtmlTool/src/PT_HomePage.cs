/*
 * Web-view home screen. Start moves the view's top edge down 60 units, or 0 on full-face screens,
 * then runs Init, which calls InitWeb. MoveUILater also calls UpFrame.
 */
using UnityEngine;

public class PT_HomePage:PT_Web
{
    #region 静态变量
    public const string UIName = "pt_homepage";
    #endregion 静态变量

    protected override void Start ()
    {
        base.Start ();
		float h = 60;

		if (IsFullFaceScreen) {
			h = 0;
		}
		view.GetComponent<RectTransform>().offsetMax = new Vector2(0,-h);

		filter.Add (0);
		isGoBackUnity = true;
		Init();
	}

	public override void Init ()
    {
        base.Init ();
        InitWeb();
	}

	public override void MoveUILater (System.Action action = null)
    {
        base.MoveUILater (action);
		UpFrame ();
	}
}
