/*
 * Web-view page. Start lowers the view's top edge by a 60-unit tab bar, or by nothing on full-face
 * screens, and sets filter values. Init then loads either the default web content or the command
 * body as a string, depending on AppConst.isWebHome.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 我要变美
/// </summary>
public class PT_Learn : PT_Web
{
    public const string UIName = "pt_learn";
    

	protected override void Start() 
	{
        base.Start();

        float tabHeight = 60;
        if (IsFullFaceScreen)
        {
            tabHeight = 0;
        }
        // A negative offsetMax.y pulls the top edge down, for example by 60 units when the tab bar
        // is shown.
        view.GetComponent<RectTransform>().offsetMax = new Vector2(0, -tabHeight);
        filter.Add(0);
        if (!AppConst.isWebHome)
        {
            filter.Add(2);
        }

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
            InitWeb(mCommand.MsgBody().ToStringSafe());
        }
    }
    

}
