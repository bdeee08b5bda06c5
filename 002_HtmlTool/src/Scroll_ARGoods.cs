/*
 * A drill-down goods browser for the search screen. Category id lists are read from the database
 * off the main thread. currSelectType is the depth from 0 to 3. Each pick on type adds a filter to
 * goodsMode, pushes a label and moves one level deeper. Back pops one level, and SelectId jumps to
 * a given level. Every change queries the goods again, sorts them by goods_order and shows them
 * three per row through Scroll_ARGoods_ES. Display slides and fades the list panel in or out.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

//搜索界面的物品滚动条
public class Scroll_ARGoods : MonoBehaviour
{
    public Transform panel;
    public Sys_Label sys_Label;
    public Sys_MoreOrOne_Scroll type;
    public Scroll_ARGoods_ES scroll_ARGoods_ES;
    public Button backB;
    public Button downB;
    private int count = 0;
    public float scrollStartPosY = -620;
    private bool isListShowed = false;
    private bool isLoaded = false;//是否已从数据库中获取物品
    DG.Tweening.Tweener listPanelTW;
    List<model_goods> goodsList = new List<model_goods>();
    GoodsMode goodsMode = new GoodsMode();
    List<int> kj = new List<int>(), pl = new List<int>(), fg = new List<int>();
    /// <summary>
    /// currSelectType is also the index of the category list shown: 0 uses fg (style), 1 uses kj
    /// (space), 2 uses pl, 3 uses an empty list.
    /// </summary>
    private int currSelectType = 0;//0,default   1.kj 2.pl
    void Start()
    {
        StartLoadAsync();
    }
    void OnEnable()
    {
        type.selectTypeId.AddListener((id) =>
        {
            FurnitureMode.GoodsType g = FurnitureMode.GoodsType.Style;
            // The depth is raised first, and the new depth names the filter key. The first pick
            // (0→1) sets Style from the fg list, the second (1→2) sets Space from kj, and the
            // third (2→3) sets GoodsType from pl.
            currSelectType=(currSelectType+1);
            switch (currSelectType)
            {
                case 1:
                    g = FurnitureMode.GoodsType.Style;
                    break;
                case 2:
                    g = FurnitureMode.GoodsType.Space;
                    break;
                case 3:
                    g = FurnitureMode.GoodsType.GoodsType;
                    break;
            }
            Selectid(g, id);
            InitTypeName();
        });
        type.selectTypeString.AddListener((str) =>
        {
            sys_Label.Add(str);
        });
        backB.onClick.AddListener(() =>
        {
            // At depth 0 nothing happens. Otherwise the depth drops by one and ReBack removes the
            // deeper filters. For example, going back from depth 2 to 1 drops Space and GoodsType
            // and keeps Style.
            if (type != null&& currSelectType > 0)
            {
                currSelectType--;
                sys_Label.RemoveLast();
                InitTypeName();
                ReBack();
                OnOverrideGoods(goodsMode);
            }
        });
        downB.onClick.AddListener(() =>
        {
            Display(false);
        });
    }
    void InitTypeName()
    {
        switch (currSelectType)
        {
            case 0:
                type.Init(fg);
                break;
            case 1:
                type.Init(kj);
                break;
            case 2:
                type.Init(pl);
                break;
            case 3:
                type.Init(new List<int>());
                break;
        }
        type.InitDo();
    }
    void OnDisable()
    {
        type.selectTypeId.RemoveAllListeners();
        type.selectTypeString.RemoveAllListeners();
        backB.onClick.RemoveAllListeners();
        downB.onClick.RemoveAllListeners();
    }
    void Selectid(FurnitureMode.GoodsType type, int id)
    {
        // An id of 0 or less removes the filter for that level. Any other id replaces the level's
        // filter with a single-id list.
        if (id <= 0)
        {
            goodsMode.goodsMode.Remove(type);
        }
        else
            if (goodsMode.goodsMode.ContainsKey(type))
        {
            goodsMode.goodsMode[type] = new List<int>() { id };
        }
        else
        {
            goodsMode.goodsMode.Add(type, new List<int>() { id });
        }
        OnOverrideGoods(goodsMode);
    }
    void ReBack()
    {
        // Keeps only the filters above the current depth: depth 0 clears them all, depth 1 keeps
        // Style, depth 2 keeps Style and Space. Depth 3 keeps everything.
        switch (currSelectType)
        {
            case 0:
                goodsMode.goodsMode.Clear();
                break;
            case 1:
                OnRemoveType(FurnitureMode.GoodsType.Space);
                OnRemoveType(FurnitureMode.GoodsType.GoodsType);
                break;
            case 2:
                OnRemoveType(FurnitureMode.GoodsType.GoodsType);
                break;
        }
    }
    void OnRemoveType(FurnitureMode.GoodsType type)
    {
        if (goodsMode.goodsMode.ContainsKey(type))
        {
            goodsMode.goodsMode.Remove(type);
        }
    }
    public void Display(bool b)
    {
        // isListShowed changes only when the slide finishes, so the check compares against the
        // last finished state.
        if (b != isListShowed)
        {
            if (b)
            {
                // Showing activates the panel first, fades its CanvasGroup to 1 over 0.2 s and
                // slides the parent to y 0 in 0.26 s. Mouse-wheel scrolling is then enabled.
                panel.gameObject.SetActive(true);
                DOTween.To(() => panel.GetComponent<CanvasGroup>().alpha
                    , x => panel.GetComponent<CanvasGroup>().alpha = x ,1,0.2f);
                listPanelTW = panel.parent.GetComponent<RectTransform>().DOAnchorPosY(0, 0.26f).
                OnComplete(() => { isListShowed = true;
                    X_SingletonMonoBehaviour<SimpleMouseScrollWheel>.Instance.canArea = true;
                });
            }
            else
            {
                DOTween.To(() => panel.GetComponent<CanvasGroup>().alpha
                     , x => panel.GetComponent<CanvasGroup>().alpha = x, 0, 0.26f);
                    // Hiding slides the parent down to scrollStartPosY (−620 by default). Only
                    // after that does it turn off wheel scrolling and deactivate the panel.
                    listPanelTW = panel.parent.GetComponent<RectTransform>().DOAnchorPosY(scrollStartPosY, 0.3f).
                OnComplete(() =>
                {
                    isListShowed = false;
                    X_SingletonMonoBehaviour<SimpleMouseScrollWheel>.Instance.canArea = false;
                    panel.gameObject.SetActive(false);
                });
            }

        }
    }
    public void SelectId(int id)
    {
        if(type != null)
        {
            // Jumping to the current level does nothing. Otherwise RemoveLastAt trims the labels
            // to that level and ReBack drops the deeper filters. For example, SelectId(1) from
            // depth 3 leaves only Style.
            if (currSelectType == id)
            {
                return;
            }
            currSelectType = id;
                sys_Label.RemoveLastAt(id);
            InitTypeName();
            ReBack();
            OnOverrideGoods(goodsMode);
        }
    }

    void StartLoadAsync()
    {
        StartLoad();//异步加载数据
    }
    async void StartLoad()
    {
        // Runs on a worker thread; the fields are assigned there and read on the main thread once
        // it has finished: the grid is first built 0.6 s after that.
        await System.Threading.Tasks.Task.Run(() =>
        {
            fg = X_SingletonMonoBehaviour<X_SqlMgr>.Instance.GetAllCategoryToInt((int)FurnitureMode.GoodsType.Style);
            if (type != null)
                type.Init(fg);
            // pl comes from the "goodsJJCategory" type list. fg and kj are the Style and Space
            // categories.
            pl = X_SingletonMonoBehaviour<X_SqlMgr>.Instance.GetGoodsCategoryType("goodsJJCategory");
            kj = X_SingletonMonoBehaviour<X_SqlMgr>.Instance.GetAllCategoryToInt((int)FurnitureMode.GoodsType.Space);
        }
        );
        // Invoke finds StartLoadDo by its name as a string, so renaming that method breaks the
        // first load.
        Invoke("StartLoadDo", 0.6f);
    }
    void StartLoadDo()
    {
        type.InitDo();
        OnOverrideGoods(goodsMode);
    }
    void OnOverrideGoods(GoodsMode goodsMode)
    {
        goodsList = X_SingletonMonoBehaviour<X_SqlMgr>.Instance.GetGoodsListByType(goodsMode);//加载物品
        // Sorts ascending by goods_order before the list is shown three per row.
        goodsList.Sort((a,b) => { return a.goods_order < b.goods_order ? -1 : 1; });//按顺序排序
        scroll_ARGoods_ES.Init(goodsList, 3);
    }
}
