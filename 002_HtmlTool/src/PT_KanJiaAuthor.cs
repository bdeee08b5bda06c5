/*
 * Shows the author of a case, either a person or a company, together with that author's cases.
 * Init takes the case from the command's message body and treats head_type "1" as personal. It
 * then sets the title and the scroll mode, and starts two network loads keyed by the case's
 * head_id and the case itself, each handing its result to the scroll view in its callback. The
 * back button's listener is added on enable and cleared on disable, so re-enabling the screen does
 * not stack handlers.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PT_KanJiaAuthor : X_UIBase
{

    public const string UIName = "pt_kanjiaauthor";

    public Scroll_LoadMoreDownAuthor scroll_LoadMoreDown;
    public Button backB;
    public Text title;

    private bool isPersonal;
    kanjia mKanjia = new kanjia();
    protected override void Start()
    {
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        backB.onClick.AddListener(delegate { X_Singleton<X_UIEnterMgr>.Instance.Undo(); });
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        backB.onClick.RemoveAllListeners();
    }

    public override void Init()
    {
        kanjiacase kjc = mCommand.MsgBody() as kanjiacase;
        // No case (e.g. the author button tapped before the case arrived): no author to load.
        if (kjc == null)
        {
            return;
        }
        // Any head_type other than "1", including null, selects the company branch.
        isPersonal= kjc.head_type == "1" ? true : false;
        if (kjc!=null)
        {
            title.text = isPersonal ? "个人详情" : "公司详情";
        }
        // The scroll is told its mode before either request is issued.
        scroll_LoadMoreDown.InitPC(isPersonal);
        if (isPersonal)
        {
            SingletonMonoBehaviour<NetMgr>.Instance.LoadKanjiaAuthorPersonal((authorpersonal authorP) =>
            {
                scroll_LoadMoreDown.Init(authorP);
            }, kjc.head_id);

            SingletonMonoBehaviour<NetMgr>.Instance.LoadKanjiaAuthorCases_p((authorPcaseL _kanjia) =>
            {
                scroll_LoadMoreDown.Init(kjc, _kanjia);
            }, kjc, 1, 10);
        }
        else
        {

            SingletonMonoBehaviour<NetMgr>.Instance.LoadKanjiaAuthorCompany((authorcompany authorC) =>
            {
                scroll_LoadMoreDown.Init(authorC);
            }, kjc.head_id);



            SingletonMonoBehaviour<NetMgr>.Instance.LoadKanjiaAuthorCases_c((authorCcaseL _kanjia) =>
             {
                 scroll_LoadMoreDown.Init(kjc, _kanjia);
             }, kjc, 1, 10);

        }
      
    }

    /// <summary>
    /// Opens the case screen for the given id as a full-stretch panel that slides in from the
    /// right.
    /// </summary>
    public void OnGoodsB(string id)
    {
        new X_UIDo().Message("pt_kanjiacase", id).UISet(true, true, false, false, false).UIInit(X_UIAnchorType.stretchAll, X_UIHierarchyType.panel, X_UIMoveType.Right).UIEnter(true).Del();
    }
}
