/*
 * Builds a content page from one network fetch: on Start it asks NetMgr for a ralvilio payload,
 * fills a paged banner strip from banner_list and a category menu from cat_list, and hands the
 * payload to a load-more scroll list. Tapping a banner opens pt_drabevancase with the banner's
 * url, and tapping a category opens pt_drabevanclassify with that category object. The scroll
 * list's callback fetches news through LoadNewtext and re-initialises the list with the returned
 * entries. Each time the panel is enabled, it also sets the window manager's return root to 2.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.EventSystems;
public class PT_DrabeVan : X_UIBase {
	public const string UIName = "pt_drabevan";
	public PageScrollDisplay pageScrollDisplay;
    public MenuItemCtrl menuItemCtrl;
    public Scroll_LoadMoreDownS scroll_LoadMoreDownS;
    private int n;
    /// <summary>
    /// Holds the payload from LoadDrabevan, and is set only when the callback gets a non-null
    /// result.
    /// </summary>
    ralvilio mshj;
    ralviliomesL mshjnt;
	protected override void OnEnable()
    {
        base.OnEnable();
        X_SingletonMonoBehaviour<X_WindowManager>.Instance.SetRootReturn(2);
    }

    protected override void Start()
    {
        base.Start();
        Load();
    }

    private void Load()
    {
        SingletonMonoBehaviour<NetMgr>.Instance.LoadDrabevan((ralvilio shj)=>
        {
            // When the callback gets null, nothing is built, so the banner strip, menu and scroll
            // list stay uninitialised.
            if (shj != null)
            {
                mshj = shj;
                if (mshj.banner_list != null) {
                    // Banner images become dictionary keys, so two banners with the same img make
                    // Add throw and stop the rest of this setup. The value is the banner's url, the
                    // article a tap opens.
                    Dictionary<string, string> dic = new Dictionary<string, string>();
                    for (int i = 0; i < mshj.banner_list.Count; i++) {
                        dic.Add(mshj.banner_list[i].img, mshj.banner_list[i].url);
                    }
                    pageScrollDisplay.Init(dic, (string url) =>
                    {
                        OnText(url);
                    });
                }
                if (mshj.cat_list != null)
                {
                    menuItemCtrl.Init(mshj.cat_list, (ralviliocat url) =>
                        {
                            OnClassify(url);
                        });
                }
                scroll_LoadMoreDownS.Init(mshj, () => {
                    // The page and size are fixed at 1 and 10, so each call of this callback
                    // reloads the same first page.
                    LoadNewtext((ralviliomesL shjnt)=> {
                        if (shjnt != null)
                        {
                            mshjnt = shjnt;
                            scroll_LoadMoreDownS.Init(shjnt.list);
                        }
                    }, 1, 10);
                });
            }
        });      
    }
    public void LoadNewtext(System.Action<ralviliomesL> action,int page,int pageCount=10) {
            SingletonMonoBehaviour<NetMgr>.Instance.LoadDrabevanCats((ralviliomesL obj) =>
            {
                action?.Invoke(obj);
            },null, "", page, pageCount);
    }
    public void OnClassify(ralviliocat _shjc)
    {

        new X_UIDo().Message("pt_drabevanclassify", _shjc).UISet(true, true, true, false, false).UIInit(X_UIAnchorType.stretchAll, X_UIHierarchyType.panel, X_UIMoveType.Right).UIEnter().Del();
    }
    public void OnText(string id)
    {
        // Only ids that pass IsValid open a panel; any other tap does nothing.
        if (id.IsValid())
        {
            new X_UIDo().Message("pt_drabevancase", id).UISet(true, true, true, false, false).UIInit(X_UIAnchorType.stretchAll, X_UIHierarchyType.panel, X_UIMoveType.Right).UIEnter().Del();
        }
    }
}
