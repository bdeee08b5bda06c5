/*
 * Shows a case page. Init reads an ID from the incoming command and fetches that case's details
 * into item_KJCase. After a short delay it loads the first list page into the scroll view, and
 * OnGoodsB passes a tapped item's id on to the scroll view.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 砍价案例
/// </summary>
public class PT_KanJiaCase : X_UIBase
{
    public const string UIName = "pt_kanjiacase";
    private kanjia mKanjia = new kanjia();
    
    public Scroll_LoadMoreDownCase scroll_LoadMoreDown;
    public Button backB;

    public Item_KJCase item_KJCase;

    protected override void Start()
    {
    }
    protected override void OnEnable()
    {
        base.OnEnable();
        // The listener is added on every enable and removed in OnDisable, so enabling the panel
        // again does not stack handlers.
        backB.onClick.AddListener(() => { X_Singleton<X_UIEnterMgr>.Instance.Undo(); });
      
    }
    protected override void OnDisable()
    {
        base.OnDisable();
        backB.onClick.RemoveAllListeners();
  
       
    }

    public override void Init()
    {
        var data=mCommand.MsgBody();
        // ID is null if the message body is not a string, and it is still passed on to
        // LoadKanjiaCase.
        string ID = data as string;

        // LoadKanjia fires after 0.12 s and only sends its request if scroll_LoadMoreDown.isInit
        // is true by then; otherwise no list data is loaded.
        Invoke("LoadKanjia", 0.12f);
        scroll_LoadMoreDown.UpdateFisrt();

        SingletonMonoBehaviour<NetMgr>.Instance.LoadKanjiaCase((kanjiacase m) =>
        {
          
            item_KJCase.Init(m);
        },ID);
    }

    void LoadKanjia()
    {
        if (scroll_LoadMoreDown.isInit)
        {
            SingletonMonoBehaviour<NetMgr>.Instance.LoadKanjia((kanjia _kanjia) =>
            {
                scroll_LoadMoreDown.Init(_kanjia);
            }, 1,10);
        }
    }

    public void OnGoodsB(string id)
    {
        scroll_LoadMoreDown.UpdateObj(id);
    }

}
