/*
 * Lays out cards in two columns, a page at a time. Init or Add turns a kanjia list into ItemData
 * entries, and ParseData loads each cover image to size its card. It then puts every card of the
 * batch in the shorter column and groups the cards into ItemDataLF slices, which callers read
 * through ItemCount and GetItemDatasByIndex. Column heights carry over between pages,
 * RequestLoadMoreDataList fetches the next page, and textures of all but the newest ten slices are
 * released.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;

/// <summary>
/// Holds one card: its source record, its index within its page, its images and the heights layout
/// uses. mImgH is the cover height scaled to itemX, mImgHM is that height clamped, and mH is the
/// whole card; the defaults stay when the cover fails to load.
/// </summary>
public class ItemData
{
    public float mImgH = 500;
    public float mImgHM = 500;
    public float mH = 800;
    public int mId;
    public int mStarCount;
    public bool mChecked;
    public bool mIsExpand;
    public kanjiames mKanjiames;
    public Texture2D mImg;
    public Texture2D mImgHead;

    public ItemData()
    {

    }
    public ItemData(kanjiames _kanjiames, int id = 0)
    {
        mKanjiames = _kanjiames;
        mId = id;
    }
}
/// <summary>
/// A horizontal slice of the layout holding cards from one or both columns. top is how far the
/// opening card sits below the taller column's end, and height is the larger of the two column
/// heights inside the slice.
/// </summary>
public class ItemDataLF
{
    public float top;
    public bool lf = true;//是否在左侧
    public List<ItemData> leftD;
    public List<ItemData> rightD;

    public float height
    {
        get
        {
            if (lh > rh) return lh;
            return rh;
        }
    }
    float lh, rh;
    public ItemDataLF()
    {

    }
    /// <summary>
    /// The opening card counts only its part below the other column's end, so with mH 700 and totop
    /// 200 its column height is 500.
    /// </summary>
    public ItemDataLF(ItemData itemData, float totop, bool lf)
    {
        this.lf = lf;
        top = totop;
        if (lf)
        {
            leftD = new List<ItemData>() { itemData };
            lh = itemData.mH - totop;
        }
        else
        {
            rightD = new List<ItemData>() { itemData };
            rh = itemData.mH - totop;
        }
    }
    /// <summary>
    /// A column's first card in this slice adds its full mH, and later cards add to the running
    /// height.
    /// </summary>
    public void AddItemData(ItemData itemData, bool _lf)
    {
        if (_lf)
        {
            if (leftD == null)
            {
                leftD = new List<ItemData>() { itemData };
                lh = itemData.mH;
            }
            else
            {
                leftD.Add(itemData);
                lh += itemData.mH;
            }
        }
        else
        {
            if (rightD == null)
            {
                rightD = new List<ItemData>() { itemData };
                rh = itemData.mH;
            }
            else
            {
                rightD.Add(itemData);
                rh += itemData.mH;
            }
        }
    }
}

public class DataCuoluoMgr : MonoBehaviour
{
    public float itemX = 486;
    //名称高度 
    public float itemBaseH0 = 112;
    //属性高度
    public float itemBaseH1 = 98;
    //简介，介绍高度
    public float itemBaseH2 = 100;
    public float minHeight = 200;
    public float maxHeight = 600;
    [Space(10)]
    public int clampLoadeimgSeries;
    public int clampLoadeimgCount = 16;//默认加载数量并发
    /// <summary>
    /// Running heights of the left (h0) and right (h1) columns over all pages, which ParseData
    /// compares.
    /// </summary>
    float h0;
    float h1;
    List<ItemData> mItemDatas;
    List<ItemDataLF> mItemDataLF;
    /// <summary>
    /// Cards of the latest batch, the only ones ParseData loads images for and lays out.
    /// </summary>
    List<ItemData> mItemDataSurplus;
    void Awake()
    {
        mItemDatas = new List<ItemData>();
        mItemDataLF = new List<ItemDataLF>();
        mItemDataSurplus = new List<ItemData>();
    }
    void Start()
    {
    }
    public void Init(List<ItemData> itemDatas)
    {
        if (itemDatas == null)
            return;
        mItemDatas = itemDatas;
    }
    public async void Init(kanjia _kanjia, Action action)
    {
        if (_kanjia == null || _kanjia.list == null)
            return;
        this.mItemDatas.Clear();
        for (var i = 0; i < _kanjia.list.Count; i++)
        {
            this.mItemDatas.Add(new ItemData(_kanjia.list[i], i));
        }
        mItemDataSurplus.Clear();
        mItemDataSurplus = new List<ItemData>(this.mItemDatas);
        await new WaitForSeconds(0.01f);
        ParseData(action);
    }

    /// <summary>
    /// Ids restart at 0 for each page. The surplus gets its own ItemData objects, so layout and
    /// images land on those rather than on the entries appended to mItemDatas.
    /// </summary>
    public async void Add(kanjia _kanjia, Action action)
    {
        if (_kanjia == null || _kanjia.list == null)
            return;
        mItemDataSurplus.Clear();
        for (var i = 0; i < _kanjia.list.Count; i++)
        {
            this.mItemDatas.Add(new ItemData(_kanjia.list[i], i));
            mItemDataSurplus.Add(new ItemData(_kanjia.list[i], i));
        }
        await new WaitForSeconds(0.01f);
        ParseData(action);
    }

    void LoadImgs(Action action)
    {
        int n0 = 0;
        // An empty page has no image to wait for, so layout runs at once.
        if (mItemDataSurplus.Count == 0) { action?.Invoke(); }
        for (var i = 0; i < mItemDataSurplus.Count; i++)
        {
            var n = i;
            var d = mItemDataSurplus[i];
            var mes = mItemDataSurplus[i].mKanjiames;
            // The callback fires even when the image is null, because the count has to reach the
            // total for layout to run.
            LoadImg(mItemDataSurplus[i].mKanjiames.cover_img, (img) =>
            {
                n0 += 1;
                mItemDataSurplus[n].mImg = img;
                if (img != null)
                {
                    // E.g. a 972x1944 cover scaled to itemX 486 gives 972, which is clamped to
                    // maxHeight 600; with a name, attributes and a description the card height is
                    // 310 + 600 = 910.
                    var h = SetSize(new Vector2(img.width, img.height));
                    mItemDataSurplus[n].mImgH = h;
                    float t = h > maxHeight ? maxHeight : h;
                    float m_ImgH = t < minHeight ? minHeight : t;
                    mItemDataSurplus[n].mImgHM = m_ImgH;
                    mItemDataSurplus[n].mH = RectH(mes) + m_ImgH;
                }
                if (n0 == mItemDataSurplus.Count)
                {
                    action?.Invoke();
                }
                img = null;
            });
            // Head images are not counted, so layout can run before they arrive, even after the
            // next page has refilled the list; each one goes to the item that asked for it.
            LoadImg(mItemDataSurplus[i].mKanjiames.img, (img) =>
            {
                d.mImgHead = img;
                img = null;
            });
        }
    }
    ImageLoad ld = new ImageLoad();
    void LoadImg(string _url, Action<Texture2D> action)
    {
        X_SingletonMonoBehaviour<TaskMgr>.Instance.AddIEX(new TaskMgr.IEX(ld.LoadImageIE(Util.Directory_Cache, "kanjia_A", _url, (sp) =>
        {
            action?.Invoke(sp);
            sp = null;
        })), clampLoadeimgSeries, clampLoadeimgCount);
    }
    /// <summary>
    /// Each card starts a new slice when the column gap is under half its height, and otherwise it
    /// joins the last slice; either way it goes to the shorter column. With heights 800, 600 and
    /// 700, the first card opens a slice on the left (h0 800). The second sees a gap of 800, not
    /// under 300, and joins that slice on the right (h1 600). The third sees a gap of 200, under
    /// 350, and opens a slice on the right with top 200.
    /// </summary>
    void ParseData(Action action)
    {
        LoadImgs(() =>
        {
            for (int i = 0; i < mItemDataSurplus.Count; i++)
            {
                float t = h0 - h1;
                if (Mathf.Abs(t) < mItemDataSurplus[i].mH * 0.5)
                {
                    if (t > 0)
                    {
                        mItemDataLF.Add(new ItemDataLF(mItemDataSurplus[i], t, false));
                    }
                    else
                    {
                        mItemDataLF.Add(new ItemDataLF(mItemDataSurplus[i], -t, true));
                    }
                }
                else
                {
                    if (t > 0)
                    {
                        mItemDataLF[mItemDataLF.Count - 1].AddItemData(mItemDataSurplus[i], false);
                    }
                    else
                    {
                        mItemDataLF[mItemDataLF.Count - 1].AddItemData(mItemDataSurplus[i], true);
                    }
                }
                if (t <= 0)
                {
                    h0 += mItemDataSurplus[i].mH;
                }
                else
                {
                    h1 += mItemDataSurplus[i].mH;
                }
            }
            // After the callback, slices older than the newest ten lose their textures and unused
            // assets are unloaded; their heights stay, so the layout is unchanged.
            action?.Invoke();
            float te = 10;

            if (mItemDataLF.Count > te)
            {
                for (int i = 0; i < mItemDataLF.Count - te; i++)
                {
                    if (mItemDataLF[i].leftD != null)
                    {
                        for (int j = 0; j < mItemDataLF[i].leftD.Count; j++)
                        {
                            mItemDataLF[i].leftD[j].mImg = null;
                            mItemDataLF[i].leftD[j].mImgHead = null;
                        }
                    }
                    if (mItemDataLF[i].rightD != null)
                    {
                        for (int j = 0; j < mItemDataLF[i].rightD.Count; j++)
                        {
                            mItemDataLF[i].rightD[j].mImg = null;
                            mItemDataLF[i].rightD[j].mImgHead = null;
                        }
                    }
                }
                Resources.UnloadUnusedAssets();
            }
        });
    }

    #region 加载更多数据
    int page = 1;
    bool loadMore;
    /// <summary>
    /// 请求加载更多数据
    /// </summary>
    /// <param name="onLoadMoreFinished">该次请求结束的回调</param>
    public void RequestLoadMoreDataList(int loadCount, Action<bool> onLoadMoreFinished)
    {
        // loadMore blocks overlapping requests. It is cleared when no page arrives, with the page
        // number rolled back, or after the new cards are laid out. An empty page leaves it set, so
        // later calls return at once.
        if (loadMore) return;
        loadMore = true;
        page++;

        SingletonMonoBehaviour<NetMgr>.Instance.LoadKanjia((kanjia obj) =>
        {
            if (obj == null)
            {
                page--;
                loadMore = false;
                return;
            }
            if (obj.list.Count == 0)
            {
                onLoadMoreFinished?.Invoke(false);
            }
            else
            {
                Add(obj, () =>
                 {
                     loadMore = false;
                     onLoadMoreFinished?.Invoke(true);
                 });
            }
        }, page, 10);
    }
    #endregion
    /// <summary>
    /// Returns null for an index outside the slice list.
    /// </summary>
    public ItemDataLF GetItemDatasByIndex(int index)
    {
        if (index < 0 || mItemDataLF.Count <= index)
        {
            return null;
        }
        return mItemDataLF[index];
    }
    public int ItemCount
    {
        get
        {
            return mItemDataLF.Count;
        }
    }

    /// <summary>
    /// Returns the cover height when scaled to width itemX, e.g. 972x1944 gives 972.
    /// </summary>
    float SetSize(Vector2 size)
    {
        var v0 = itemX / size.x * size.y;
        var v1 = size.y * itemX / size.x;
        if (size.x < itemX)
        {
            return v0;
        }
        else
        {
            return v1;
        }
    }

    /// <summary>
    /// Sums the text block heights: the name always, attributes only when present, the description
    /// only when valid. A null record counts all three, 310 with the defaults.
    /// </summary>
    float RectH(kanjiames _kanjiames)
    {
        if (_kanjiames == null)
        {
            return itemBaseH0 + itemBaseH1 + itemBaseH2;
        }
        float t = itemBaseH0;
        if (_kanjiames.attr != null && _kanjiames.attr.Count > 0)
        {
            t += itemBaseH1;
        }
        if (_kanjiames.desc.IsValid())
        {
            t += itemBaseH2;
        }
        return t;
    }
}
