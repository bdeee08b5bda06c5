/*
 * Shows a scrolling list panel. On start it waits briefly, asks the network manager for item data,
 * fills a load-more scroll view with it, and then reports readiness to any caller waiting on
 * OpenUILater. A search button and the per-item handler open other panels through the UI builder
 * chain. The data classes hold each item in two shapes: kanjiames keeps attr as a List<string>,
 * and kanjiamest stores it as JSON text. Their Rect methods convert between the two.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Newtonsoft.Json;

public class PT_KanJia : X_UIBase
{
    public const string UIName = "pt_kanjia";

    public Scroll_LoadMoreDown scroll_LoadMoreDown;
    public Image loadeImg;
    public Button searchB;

    /// <summary>
    /// loaded turns true only after the scroll view finishes its first Init. actionLoaded holds the
    /// last callback given to OpenUILater so that Load can run it when loading ends.
    /// </summary>
    bool loaded;
    Action actionLoaded;
    #region UI
    protected override void Start()
    {
        Load();
    }
    protected override void OnEnable()
    {
        base.OnEnable();

        X_Singleton<X_UIEnterMgr>.Instance.Clear();
        X_SingletonMonoBehaviour<X_WindowManager>.Instance.SetRootReturn(0);

        // Listeners added here are removed in OnDisable, so enabling the panel again does not
        // stack duplicate click handlers.
        searchB.onClick.AddListener(delegate ()
        {
            OnSearchB();
        });
    }
    protected override void OnDisable()
    {
        base.OnDisable();

        searchB.onClick.RemoveAllListeners();
    }
    /// <summary>
    /// If loading has already finished, the callback runs after t seconds. Otherwise it is only
    /// stored, and Load runs it on completion without the t delay. A second call before loading
    /// ends replaces the first callback.
    /// </summary>
    public async override void OpenUILater(float t=0, Action action=null)
    {
        this.actionLoaded = action;
        if (loaded)
        {
            await new WaitForSeconds(t);
            actionLoaded?.Invoke();
        }
    }//等待时间执行逻辑
    #endregion

    async void Load()
    {
        await new WaitForSeconds(0.01f);//延迟加载组件

        SingletonMonoBehaviour<NetMgr>.Instance.LoadKanjia(delegate (kanjia _kanjia)
        {
            scroll_LoadMoreDown.Init(_kanjia,delegate () 
            {
                // The Unity object check skips the image when it was never assigned or has been
                // destroyed.
                if (loadeImg)
                    loadeImg.enabled = true;
                // The callback runs before loaded is set. An OpenUILater call made from inside it
                // still sees loaded as false, so it only stores its action.
                actionLoaded?.Invoke();
                loaded = true;
            });
        },1,10);
    }

    void OnSearchB() {
        new X_UIDo().Message("pt_search", null).UISet(false, true, false, false, false).UIInit(X_UIAnchorType.stretchAll, X_UIHierarchyType.panel, X_UIMoveType.Right).UIEnter(true).Del();
    }

    public void OnGoodsB(string id) 
    {
        // Opens the detail panel with the item id as its message, and waits 0.24 seconds during
        // its setup.
        new X_UIDo().Message("pt_kanjiacase", id).UISet(true, true, true, false, false).UISetInitWait(0.24f).UIInit(X_UIAnchorType.stretchAll, X_UIHierarchyType.panel, X_UIMoveType.Right).UIEnter(true).Del();
    }
}
public class kanjia {
    /// <summary>
    /// 列表
    /// </summary>
    private List<kanjiames> _list;
    public List<kanjiames> list { get { return _list; } set { _list = value; } }


    /// <summary>
    /// Converts each item, in order, to the form with attr as a string. list must not be null, and
    /// an empty list gives an empty result.
    /// </summary>
    public static List<kanjiamest> Rect(List<kanjiames> list) 
    {
        List<kanjiamest> _list = new List<kanjiamest>();
        for (int i = 0; i < list.Count; i++)
        {
            _list.Add(kanjiamest.Rect(list[i]));
        }

        return _list;
    }
}
/// <summary>
/// Json测试实体类
/// </summary>
public class kanjiames
{
    /// <summary>
    /// id
    /// </summary>
    private String _id;
    public String id { get { return _id; } set { _id = value; } }

    /// <summary>
    /// desc
    /// </summary>
    private String _desc;
    public String desc { get { return _desc; } set { _desc = value; } }

    /// <summary>
    /// url
    /// </summary>
    private String _url;
    public String url { get { return _url; } set { _url = value; } }

    /// <summary>
    /// cover_img
    /// </summary>
    private String _cover_img;
    public String cover_img { get { return _cover_img; } set { _cover_img = value; } }

    /// <summary>
    /// attr
    /// </summary>
    private List<string> _attr;
    public List<string> attr { get { return _attr; } set { _attr = value; } }

    /// <summary>
    /// hot_number
    /// </summary>
    private String _hot_number;
    public String hot_number { get { return _hot_number; } set { _hot_number = value; } }

    /// <summary>
    /// img
    /// </summary>
    private String _img;
    public String img { get { return _img; } set { _img = value; } }

    /// <summary>
    /// name
    /// </summary>
    private String _name;
    public String name { get { return _name; } set { _name = value; } }


   

    /// <summary>
    /// Parses the JSON attr text back into a list. Stored text of null gives a null list.
    /// </summary>
    public static kanjiames Rect(kanjiamest _kanjiamest)
    {
        return new kanjiames()
        {
            id = _kanjiamest.id,
            url = _kanjiamest.url,
            desc = _kanjiamest.desc,
            cover_img = _kanjiamest.cover_img,
            attr = JsonConvert.DeserializeObject<List<string>>(_kanjiamest.attr),
            hot_number = _kanjiamest.hot_number,
            img = _kanjiamest.img,
            name = _kanjiamest.name
        };
    }
}
/// <summary>
/// Json测试实体类
/// </summary>
public class kanjiamest
{
    /// <summary>
    /// id
    /// </summary>
    private String _id;
    /// <summary>
    /// The attributes mark id as required and as the key of each stored row.
    /// </summary>
    [NotNull, PrimaryKey]
    public String id { get { return _id; } set { _id = value; } }

    /// <summary>
    /// desc
    /// </summary>
    private String _desc;
    public String desc { get { return _desc; } set { _desc = value; } }

    /// <summary>
    /// url
    /// </summary>
    private String _url;
    public String url { get { return _url; } set { _url = value; } }

    /// <summary>
    /// cover_img
    /// </summary>
    private String _cover_img;
    public String cover_img { get { return _cover_img; } set { _cover_img = value; } }

    /// <summary>
    /// attr
    /// </summary>
    private String  _attr;
    public String attr { get { return _attr; } set { _attr = value; } }

    /// <summary>
    /// hot_number
    /// </summary>
    private String _hot_number;
    public String hot_number { get { return _hot_number; } set { _hot_number = value; } }

    /// <summary>
    /// img
    /// </summary>
    private String _img;
    public String img { get { return _img; } set { _img = value; } }

    /// <summary>
    /// name
    /// </summary>
    private String _name;
    public String name { get { return _name; } set { _name = value; } }

    /// <summary>
    /// kanjiames转kanjiamest
    /// </summary>
    /// <param name="_kanjiames"></param>
    /// <returns></returns>
    public static kanjiamest Rect(kanjiames _kanjiames) 
    {
        // attr is flattened to JSON text, so a list holding a and b becomes ["a","b"]. A null list
        // becomes the text null, which kanjiames.Rect turns back into null.
        return new kanjiamest()
        {
            id = _kanjiames.id,
            url = _kanjiames.url,
            desc = _kanjiames.desc,
            cover_img = _kanjiames.cover_img,
            attr = JsonConvert.SerializeObject(_kanjiames.attr),
            hot_number = _kanjiames.hot_number,
            img = _kanjiames.img,
            name = _kanjiames.name
        };
    }
}
