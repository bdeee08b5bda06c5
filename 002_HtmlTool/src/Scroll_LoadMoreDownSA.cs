/*
 * Drives a SuperScrollView LoopListView2 whose rows are two fixed headers ("Item0", "Item1"), one
 * "Item4" row per entry of mshjnt, and a trailing load-more tip row. Init installs or replaces the
 * data. Dragging far enough past the last data row arms the tip, and releasing turns it into a
 * request to the parent PT_DrabeVanClassify for the next page. UpdateGoods appends the answer and
 * the tip then collapses, or it shows a no-more-data message when the page is empty.
 * mLoadingTipStatus is the shared state that gates every drag handler.
 */
using System.Collections.Generic;
using SuperScrollView;
using UnityEngine;
using System;


 

public class Scroll_LoadMoreDownSA : MonoBehaviour {
    public LoopListView2 mLoopListView;

    public List<ralviliomes> mshjnt;

    /// <summary>
    /// State of the tip row: None collapses it, WaitRelease shows the pull prompt, and WaitLoad
    /// shows the waiting icon while a request is outstanding.
    /// </summary>
    private enum LoadingTipStatus {
        None,
        WaitRelease,
        WaitLoad,
        Loaded,
    }

    LoadingTipStatus mLoadingTipStatus = LoadingTipStatus.None;

    /// <summary>
    /// Used both as the tip row's visible height and as the drag distance needed to arm loading.
    /// </summary>
    float mLoadingTipItemHeight = 100;
    // 与第一页（PT_DrabeVanClassify 取 1, 10）同样每页 10 条，下一页才不与之重叠
    int mLoadMoreCount = 10;
    private bool isInit = true;
    /// <summary>
    /// Rows before the tip: the data entries plus the two headers, so the tip sits at index mCount
    /// and the list holds mCount + 1 rows.
    /// </summary>
    private int mCount = 4;
    private int page = 1;
    private float mDataLoadedTipShowLeftTime;
    private bool isLoaded = true;
    private void Start()
    {
    }

    /// <summary>
    /// Keeps a reference to the given list, so later UpdateGoods calls append into the caller's
    /// list. The first call creates the view and hooks the drag callbacks; later calls only resize
    /// and redraw. Example: 10 entries give mCount 12 and 13 rows, with data at indices 2 to 11 and
    /// the tip at 12.
    /// </summary>
    public void Init(List<ralviliomes> _ralvilionewtext,Action action = null)
    {
        if (_ralvilionewtext == null)
            return;
        mshjnt = _ralvilionewtext;
        mCount = mshjnt.Count + 2;
        page = 1;
        // 换了列表（最新/最热、另一个栏目）：提示行回到初始状态，可再上拉加载
        mLoadingTipStatus = LoadingTipStatus.None;
        if (isInit) {
            mLoopListView.InitListView(mCount + 1, OnGetItemByIndex);
            mLoopListView.mOnBeginDragAction = OnBeginDrag;
            mLoopListView.mOnDragingAction = OnDraging;
            mLoopListView.mOnEndDragAction = OnEndDrag;
        }
        else {
            mLoopListView.SetListItemCount(mCount + 1, false);
            mLoopListView.RefreshAllShownItem();
        }

        isInit = false;
        action?.Invoke();
    }
    

    /// <summary>
    /// Appends a page and grows the row count; for example, mCount 12 plus 10 entries becomes 22,
    /// so the tip moves to index 22.
    /// </summary>
    public void UpdateGoods(List<ralviliomes> _ralvilionewtext)
    {
        if (mLoopListView == null)
            return;
        if (_ralvilionewtext == null)
            return;
        mshjnt.AddRange(_ralvilionewtext);
        mCount += _ralvilionewtext.Count;
        mLoopListView.SetListItemCount(mCount + 1, false);
        mLoopListView.RefreshAllShownItem();
    }


    LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index) {

        if (index < 0) {
            return null;
        }

        LoopListViewItem2 item = null;
        if (index == 0) {
            item = listView.NewListViewItem("Item0");
            return item;
        }

        if (index == 1) {
            item = listView.NewListViewItem("Item1");
            return item;
        }

        // The data index is offset by the two header rows, and a null entry yields no row.
        if (index > 1 && index < mCount) {

            var data = mshjnt[index - 2];
            if (data == null) {
                return null;
            }
            item = listView.NewListViewItem("Item4");
            var pt  = item.GetComponent<Item_NewText>();
            // Each data row forwards its clicked url to the parent PT_DrabeVanClassify.
            pt.Init(data, (url)=> {
                GetComponentInParent<PT_DrabeVanClassify>().OnText(url);
            });

            return item;
        }

        if (index == mCount) {
            item = listView.NewListViewItem("ItemUd");
            UpdateLoadingTip(item);
            return item;
        }

        return item;
    }

    void Update() {
        if (mLoopListView.ShownItemCount == 0) {
            return;
        }

        // While in Loaded, counts down mDataLoadedTipShowLeftTime, then resets to None and
        // collapses the row shown at index 0.
        if (mLoadingTipStatus == LoadingTipStatus.Loaded) {
            mDataLoadedTipShowLeftTime -= Time.deltaTime;
            if (mDataLoadedTipShowLeftTime <= 0) {
                mLoadingTipStatus = LoadingTipStatus.None;
                LoopListViewItem2 item = mLoopListView.GetShownItemByItemIndex(0);
                if (item == null) {
                    return;
                }

                UpdateLoadingTip(item);
                item.CachedRectTransform.localPosition = new Vector3(0, -mLoadingTipItemHeight);
                mLoopListView.OnItemSizeChanged(0);
            }
        }
    }

    void UpdateLoadingTip(LoopListViewItem2 item) {
        if (item == null) {
            return;
        }

        Item_Update itemUpdate = item.GetComponent<Item_Update>();
        if (itemUpdate == null) {
            return;
        }

        // Height 0 in None keeps the hidden tip from taking space or scroll range.
        if (mLoadingTipStatus == LoadingTipStatus.None) {
            itemUpdate.mRoot.SetActive(false);
            item.CachedRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 0);
        } else if (mLoadingTipStatus == LoadingTipStatus.WaitRelease) {
            itemUpdate.mRoot.SetActive(true);
            itemUpdate.mText.text = "加载更多";
            itemUpdate.mArrow.SetActive(true);
            itemUpdate.mWaitingIcon.SetActive(false);
            item.CachedRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, mLoadingTipItemHeight);
        } else if (mLoadingTipStatus == LoadingTipStatus.WaitLoad) {
            itemUpdate.mRoot.SetActive(true);
            itemUpdate.mArrow.SetActive(false);
            itemUpdate.mWaitingIcon.SetActive(true);
            itemUpdate.mText.text = "加载中 ...";
            item.CachedRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, mLoadingTipItemHeight);
        }
    }

    void OnBeginDrag() {
    }

    /// <summary>
    /// Only None and WaitRelease react to dragging; during WaitLoad the tip stays as it is.
    /// </summary>
    void OnDraging() {
        if (mLoopListView.ShownItemCount == 0) {
            return;
        }
        if (mLoadingTipStatus != LoadingTipStatus.None && mLoadingTipStatus != LoadingTipStatus.WaitRelease) {
            return;
        }
        LoopListViewItem2 item = mLoopListView.GetShownItemByItemIndex(mCount);
        if (item == null) {
            return;
        }

        LoopListViewItem2 itemLast = mLoopListView.GetShownItemByItemIndex(mCount - 1);
        if (itemLast == null) {
            return;
        }

        Vector3 pos = mLoopListView.GetItemCornerPosInViewPort(itemLast, ItemCornerEnum.LeftBottom);
        // Arms the tip once this offset of the last data row's bottom corner reaches one tip
        // height; dragging back below it disarms only a WaitRelease tip.
        if (pos.y + mLoopListView.ViewPortSize >= mLoadingTipItemHeight) {
            if (mLoadingTipStatus != LoadingTipStatus.None) {
                return;
            }

            mLoadingTipStatus = LoadingTipStatus.WaitRelease;
            UpdateLoadingTip(item);
        } else {
            if (mLoadingTipStatus != LoadingTipStatus.WaitRelease) {
                return;
            }
            mLoadingTipStatus = LoadingTipStatus.None;
            UpdateLoadingTip(item);
        }
    }

    void OnEndDrag() {
        if (mLoopListView.ShownItemCount == 0) {
            return;
        }
        if (mLoadingTipStatus != LoadingTipStatus.None && mLoadingTipStatus != LoadingTipStatus.WaitRelease) {
            return;
        }
        LoopListViewItem2 item = mLoopListView.GetShownItemByItemIndex(mCount);
        if (item == null) {
            return;
        }
        // Lets the view re-lay out with the tip's current height before the state changes.
        mLoopListView.OnItemSizeChanged(item.ItemIndex);

        if (mLoadingTipStatus == LoadingTipStatus.WaitRelease) {
            mLoadingTipStatus = LoadingTipStatus.WaitLoad;
            UpdateLoadingTip(item);
            isLoaded = false;
            if (isLoaded == false) {
                // Requests page + 1 with mLoadMoreCount entries; page advances after every
                // accepted answer, even an empty one.
                GetComponentInParent<PT_DrabeVanClassify>().LoadNewtext((shj)=> {
                    // 等待中换了列表（Init 把提示行复位）：这是旧列表的回答，丢掉
                    if (mLoadingTipStatus != LoadingTipStatus.WaitLoad)
                        return;
                    UpdateGoods(shj);
                    // An empty page leaves the status at WaitLoad, so later drags are ignored
                    // until Init resets it to None.
                    if (shj == null || shj.Count == 0) {
                        Item_Update itemUpdate = item.GetComponent<Item_Update>();
                        if (itemUpdate != null) {
                            itemUpdate.mRoot.SetActive(true);
                            itemUpdate.mArrow.SetActive(false);
                            itemUpdate.mWaitingIcon.SetActive(false);
                            itemUpdate.mText.text = "~ 暂无更多数据 ~";
                            item.CachedRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, mLoadingTipItemHeight);
                        }

                    } else {
                        OnDataSourceLoadMoreFinished();
                    }
                    page++;
                    isLoaded = true;
                }, page + 1, mLoadMoreCount);
            }
        }
    }

    /// <summary>
    /// Returning to None collapses the tip on refresh and allows another pull; UpdateGoods has
    /// already grown the row count.
    /// </summary>
    void OnDataSourceLoadMoreFinished() {
        if (mLoopListView.ShownItemCount == 0) {
            return;
        }

        if (mLoadingTipStatus == LoadingTipStatus.WaitLoad) {
            mLoadingTipStatus = LoadingTipStatus.None;
            mLoopListView.SetListItemCount(mCount + 1, false);
            mLoopListView.RefreshAllShownItem();
        }
    }

}
