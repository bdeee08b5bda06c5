/*
 * Shows one article category: the title comes from the message body, a banner carousel comes from
 * one request and a paged article list (newest or hottest) comes from another. Init starts both
 * requests, and each callback raises the shared counter n. WaitLoadIE polls every frame until both
 * have finished and then fills the list. Switching the new/hot toggles reloads page 1 of the
 * chosen type straight into the list. Tapping a banner opens the article detail screen. Listeners
 * are added in OnEnable and removed in OnDisable, so enabling the screen again does not stack
 * them.
 */
using DG.Tweening;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PT_DrabeVanClassify : X_UIBase
{
    public const string UIName = "pt_drabevanclassify";
    public Text titleT;
    public Button backB;
    public PageScrollDisplay pageScrollDisplay;
    public Scroll_LoadMoreDownSA scroll_LoadMoreDownS;
    public Toggle newT;
    public Toggle hotT;
    /// <summary>
    /// "1" selects newest and "2" hottest; it is passed to LoadDrabevanCats as the list type.
    /// </summary>
    private string typeName = "1";
    /// <summary>
    /// Counts finished requests; WaitLoadIE waits for it to reach 2. The banner request counts even
    /// when it fails (it has no offline cache), so the article list still shows.
    /// </summary>
    private int n = 0;
    private ralvilio mshj;
    private List<ralviliomes> mshjnt = new List<ralviliomes>(); 
    private ralviliocat mralviliocat;
    protected override void Start()
    {
    }
    protected override void OnEnable()
    {
        base.OnEnable();
        backB.onClick.AddListener(() =>
        {
            X_Singleton<X_UIEnterMgr>.Instance.Undo();
        });
        // The bool argument is ignored. The typeName guard skips the request when this type is
        // already selected, so repeated events for the same type do not fetch again.
        newT.onValueChanged.AddListener((b) =>
        {
            if (typeName == "1")
                return;
            typeName = "1";
            // Fetches page 1 with 10 items; Init on the scroller replaces whatever list it showed
            // before.
            LoadNewtext((List<ralviliomes> shjnt) =>
            {
                if (shjnt == null)
                    return;
                scroll_LoadMoreDownS.Init(shjnt);
            },1,10);
        });
        hotT.onValueChanged.AddListener((b)=>
        {
            if (typeName == "2")
                return;
            typeName = "2";
            LoadNewtext((List<ralviliomes> shjnt) =>
            {
                if (shjnt == null)
                    return;
                scroll_LoadMoreDownS.Init(shjnt);
            }, 1, 10);
        });
    }
    protected override void OnDisable()
    {
        base.OnDisable();
        backB.onClick.RemoveAllListeners();
        newT.onValueChanged.RemoveAllListeners();
        hotT.onValueChanged.RemoveAllListeners();
    }
    public override void Init()
    {
        // The screen is reused when reopened: the count starts again for this category.
        n = 0;
        // This is null when the message body is not a ralviliocat. It is set before LoadNewtext
        // runs because it is passed on as the category of the list request.
        mralviliocat = mCommand.MsgBody() as ralviliocat;
        if (mralviliocat != null && titleT)
        {
            titleT.text = mralviliocat.cat_name;
        }
        LoadDrabevan((ralvilio shj) =>
        {
            n++;
            if (shj == null)
                return;
            mshj = shj;
            if (mshj.banner_list != null)
            {
                // Maps each banner image to its link; the carousel hands that link back on click,
                // and OnText then opens it as the article id.
                Dictionary<string, string> pageInfoList = new Dictionary<string, string>();
                for (int i = 0; i < mshj.banner_list.Count; i++)
                {
                    pageInfoList.Add(mshj.banner_list[i].img, mshj.banner_list[i].url);
                }
                pageScrollDisplay.Init(pageInfoList, (url) =>
                {
                    OnText(url);
                });
            }
        });

        LoadNewtext((List<ralviliomes> shjnt) =>
        {
            if (shjnt == null)
                return;
            // The list is only stored here; WaitLoadIE shows it once the banner request has also
            // counted.
            mshjnt = shjnt;
            n++;
        },1,10);
        StartCoroutine(WaitLoadIE());
    }
    /// <summary>
    /// Checks n once per frame, then waits one more frame before Init so both callbacks have
    /// finished assigning their fields.
    /// </summary>
    IEnumerator WaitLoadIE()
    {
        while (n<2)
        {
            yield return null;
        }
        yield return null;
        scroll_LoadMoreDownS.Init(mshjnt);
        yield return null;
        StopCoroutine(WaitLoadIE());
    }
    #region Http
    public void LoadDrabevan(Action<ralvilio> action)
    {
        NetMgr.Instance.LoadTxt("https://www.homeshop.example/api/app.json.php?act=jjbk_index", (obj) =>
        {
            try
            {
                // The response is an envelope whose data field is turned back into a string and
                // parsed again as ralvilio. Any exception reports null, so the caller still counts
                // the request.
                GetedHttp getedHttp = JsonConvert.DeserializeObject<GetedHttp>(obj.ToStringSafe());
                ralvilio m_shj = JsonConvert.DeserializeObject<ralvilio>(getedHttp.data.ToStringSafe());
                action?.Invoke(m_shj);
            }
            catch
            {
                action?.Invoke(null);
            }
        });
    }
    /// <summary>
    /// typeName is read when this is called, which is why the toggle handlers set it first.
    /// </summary>
    public void LoadNewtext(Action<List<ralviliomes>> action,int page,int pageCount = 10)
    {
        NetMgr.Instance.LoadDrabevanCats((ralviliomesL obj) =>
        {
            action?.Invoke(obj.list);
        }, mralviliocat, typeName, page, pageCount);
    }
    #endregion

    public void OnText(string id)//去文章详情
    {
        // Only opens the detail screen when IsValid returns true. The id goes as the message body,
        // and the screen is stretched on the panel layer and enters from the right.
        if (id.IsValid())
            new X_UIDo().Message(PT_DrabeVanCase.UIName,id).UISet(true, true, true, false, false).UIInit(X_UIAnchorType.stretchAll, X_UIHierarchyType.panel, X_UIMoveType.Right).UIEnter().Del();
    }
}
