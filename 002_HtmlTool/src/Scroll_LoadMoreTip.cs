/*
 * Base for lists that load more when pulled past their end. It owns the LoopListView2 setup and a
 * three-state tip row at index TipIndex. None keeps the tip collapsed, dragging the last row far
 * enough switches to WaitRelease, and releasing then switches to WaitLoad and calls the subclass's
 * LoadMore. A successful load goes back to None and updates the row count; a failed one stays in
 * WaitLoad, which blocks further drags. Subclasses call UpdateList after changing data and
 * ResetTip when the data source is replaced.
 */
using System;
using SuperScrollView;
using UnityEngine;

/// <summary>
/// 上滑加载更多列表的公共部分：最后一行是加载提示 "ItemUd"，拉过提示行高度松手即加载下一页。
/// 子类给出行数、各行内容和加载方法（同 Scroll_LoadMoreDown 的做法）
/// </summary>
public abstract class Scroll_LoadMoreTip : MonoBehaviour
{
    public LoopListView2 mLoopListView;

    /// <summary>
    /// Height of the tip row while shown, and also the pull distance needed to arm loading.
    /// </summary>
    protected float mLoadingTipItemHeight = 100;
    enum LoadingTipStatus
    {
        None,
        WaitRelease,
        WaitLoad,
    }
    LoadingTipStatus mLoadingTipStatus = LoadingTipStatus.None;
    /// <summary>
    /// Keeps the list view from being initialised more than once; later calls only change the
    /// count.
    /// </summary>
    bool isBuilt;

    /// <summary>提示行之前的行数（提示行的下标）</summary>
    protected abstract int TipIndex { get; }

    /// <summary>提示行以外各行</summary>
    protected abstract LoopListViewItem2 GetItem(LoopListView2 listView, int index);

    /// <summary>加载下一页，回调是否有新数据</summary>
    protected abstract void LoadMore(Action<bool> onLoaded);

    /// <summary>
    /// 按当前数据建立或刷新列表
    /// </summary>
    protected void UpdateList()
    {
        if (!isBuilt)
        {
            isBuilt = true;
            // The row count is TipIndex plus one for the tip row. The drag callbacks are attached
            // together with the first build.
            mLoopListView.InitListView(TipIndex + 1, OnGetItemByIndex);
            mLoopListView.mOnDragingAction = OnDraging;
            mLoopListView.mOnEndDragAction = OnEndDrag;
        }
        else
        {
            // Passing false keeps the current scroll position instead of resetting it.
            mLoopListView.SetListItemCount(TipIndex + 1, false);
            mLoopListView.RefreshAllShownItem();
        }
    }

    /// <summary>
    /// 换了数据源：提示行回到初始状态
    /// </summary>
    protected void ResetTip()
    {
        mLoadingTipStatus = LoadingTipStatus.None;
    }

    LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
    {
        // Negative indices get no row.
        if (index < 0)
        {
            return null;
        }
        if (index == TipIndex)
        {
            var tip = listView.NewListViewItem("ItemUd");
            UpdateLoadingTip(tip);
            return tip;
        }
        return GetItem(listView, index);
    }

    void UpdateLoadingTip(LoopListViewItem2 item, string text = null)
    {
        Item_Update tip = item == null ? null : item.GetComponent<Item_Update>();
        if (tip == null)
        {
            return;
        }
        // None 时提示行收起为 0 高
        bool show = text != null || mLoadingTipStatus != LoadingTipStatus.None;
        tip.mRoot.SetActive(show);
        tip.mArrow.SetActive(text == null && mLoadingTipStatus == LoadingTipStatus.WaitRelease);
        tip.mWaitingIcon.SetActive(text == null && mLoadingTipStatus == LoadingTipStatus.WaitLoad);
        // An explicit text overrides the state and hides both the arrow and the spinner, as in the
        // end-of-data message.
        tip.mText.text = text ?? (mLoadingTipStatus == LoadingTipStatus.WaitLoad ? "加载中 ..." : "加载更多");
        item.CachedRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, show ? mLoadingTipItemHeight : 0);
    }

    void OnDraging()
    {
        // Skipped while a load is running, so a drag cannot re-arm or hide the tip during a
        // request.
        if (mLoopListView.ShownItemCount == 0 || mLoadingTipStatus == LoadingTipStatus.WaitLoad)
        {
            return;
        }
        LoopListViewItem2 item = mLoopListView.GetShownItemByItemIndex(TipIndex);
        LoopListViewItem2 last = mLoopListView.GetShownItemByItemIndex(TipIndex - 1);
        // Both the tip and the last data row must be on screen; otherwise the state is left
        // unchanged.
        if (item == null || last == null)
        {
            return;
        }
        // 最后一行底边拉进视口超过提示行高度时，松手即加载
        bool pulled = mLoopListView.GetItemCornerPosInViewPort(last, ItemCornerEnum.LeftBottom).y + mLoopListView.ViewPortSize >= mLoadingTipItemHeight;
        var status = pulled ? LoadingTipStatus.WaitRelease : LoadingTipStatus.None;
        // The tip is redrawn only when the state changes, so continuous drag events do not rebuild
        // it each time.
        if (status != mLoadingTipStatus)
        {
            mLoadingTipStatus = status;
            UpdateLoadingTip(item);
        }
    }

    void OnEndDrag()
    {
        if (mLoopListView.ShownItemCount == 0 || mLoadingTipStatus != LoadingTipStatus.WaitRelease)
        {
            return;
        }
        LoopListViewItem2 item = mLoopListView.GetShownItemByItemIndex(TipIndex);
        if (item == null)
        {
            return;
        }
        // Switching to WaitLoad before LoadMore means a second release is ignored until the
        // callback arrives.
        mLoadingTipStatus = LoadingTipStatus.WaitLoad;
        UpdateLoadingTip(item);
        // Lets the list layout pick up the tip row's new height.
        mLoopListView.OnItemSizeChanged(item.ItemIndex);
        LoadMore((b) =>
        {
            if (b)
            {
                mLoadingTipStatus = LoadingTipStatus.None;
                // The state returns to None first, so the rebuilt tip row is collapsed and the
                // next pull can arm loading again.
                UpdateList();
            }
            else
            {
                // 没有更多了：停在 WaitLoad，之后不再请求
                UpdateLoadingTip(item, "~ 暂无更多数据 ~");
            }
        });
    }
}
