/*
 * Drives a SuperScrollView product list that ends in a pull-up "load more" row. Init has mDataMgr
 * load data; its callback first runs the caller's action, then sets up the list with ItemCount+1
 * rows and hooks the drag callbacks on the first call, or resizes and refreshes it on later calls.
 * The extra last row is the loading tip: dragging moves mLoadingTipStatus from None to
 * WaitRelease, and releasing moves it to WaitLoad. UpdateLoadingTip redraws that row from the
 * status. While WaitLoad, mDataMgr is asked for mLoadMoreCount more items, and on success the list
 * grows and the status returns to None.
 */
using System;
using SuperScrollView;
using UnityEngine;

// 上滑加载更多 砍价二维码产品列表
public class Scroll_LoadMoreDown : MonoBehaviour
{
	public LoopListView2 mLoopListView ;
	/// <summary>
	/// Height the tip row gets when visible; also how far the user must pull past the last item
	/// before WaitRelease.
	/// </summary>
	float mLoadingTipItemHeight = 100;
	/// <summary>
	/// Number of items asked of mDataMgr per load.
	/// </summary>
	int mLoadMoreCount = 5;
	private enum LoadingTipStatus : int
	{
		None,
		WaitRelease,
		WaitLoad,
		Loaded,
		CompleteLoaded,
	}

	public DataCuoluoMgr mDataMgr = null;
	private LoadingTipStatus mLoadingTipStatus = LoadingTipStatus.None;
	private float mDataLoadedTipShowLeftTime = 0;
	/// <summary>
	/// True until the first data callback; picks InitListView over SetListItemCount.
	/// </summary>
	bool isInit=true;
    // Use this for initialization
    void Start()
	{
    }
	/// <summary>
	/// A null _kanjia returns at once, so neither the data load nor action runs.
	/// </summary>
	public void Init(kanjia _kanjia,Action action)
    {
		if (_kanjia==null)
        {
			return;
        }
		
		mDataMgr.Init(_kanjia,()=> 
		{
			action?.Invoke();
            if (isInit)
            {
				
				// The +1 is the tip row: 8 items give 9 rows, indices 0..7 for items and 8 for the
				// tip.
				mLoopListView.InitListView(mDataMgr.ItemCount+1, OnGetItemByIndex);
				mLoopListView.mOnBeginDragAction = OnBeginDrag;
				mLoopListView.mOnDragingAction = OnDraging;
				mLoopListView.mOnEndDragAction = OnEndDrag;
			}
            else
            {
				
				mLoopListView.SetListItemCount(mDataMgr.ItemCount + 1, false);
				mLoopListView.RefreshAllShownItem();
			}

            isInit = false;


		});
	}
	
	/// <summary>
	/// 刷新物品信息
	/// </summary>
	public void UpdateGoods()
    {
        if (mLoopListView==null)
        {
			return;
        }

		mLoopListView.SetListItemCount(mDataMgr.ItemCount+1, false);
		mLoopListView.RefreshAllShownItem();
	}
	//获取Item
	LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
    {
        if (index < 0)
        {
            return null;
        }
        LoopListViewItem2 item = null;
		if (index==mDataMgr.ItemCount)
        {
			item = listView.NewListViewItem("ItemUd");
			UpdateLoadingTip(item);
			return item;
		}
		ItemDataLF itemData = mDataMgr.GetItemDatasByIndex(index);
        if (itemData == null)
        {
            return null;
        }
			item = listView.NewListViewItem("Item0");
			Item_KJ_V itemScript = item.GetComponent<Item_KJ_V>();
			if (index == mDataMgr.ItemCount)
			{
				item.Padding = 0;
			}
			itemScript.Init(itemData);
        

        return item;
    }

    /// <summary>
    /// Acts only while the status is Loaded: it counts down the show time, then returns to None,
    /// redraws row 0 and relayouts it.
    /// </summary>
    void Update()
    {
        if (mLoopListView.ShownItemCount == 0)
        {
            return;
        }
		
		if (mLoadingTipStatus == LoadingTipStatus.Loaded)
		{
			mDataLoadedTipShowLeftTime -= Time.deltaTime;
			if (mDataLoadedTipShowLeftTime <= 0)
			{
				mLoadingTipStatus = LoadingTipStatus.None;
				LoopListViewItem2 item = mLoopListView.GetShownItemByItemIndex(0);
				if (item == null)
				{
					return;
				}
				UpdateLoadingTip(item);
				item.CachedRectTransform.localPosition = new Vector3(0, -mLoadingTipItemHeight, 0);
				mLoopListView.OnItemSizeChanged(0);
			}
		}
    }

	/// <summary>
	/// None hides the root and collapses the row to height 0 so it takes no space; WaitRelease
	/// shows the arrow and the "load more" text; WaitLoad shows the spinner and the "loading" text.
	/// Other statuses leave the row as it is.
	/// </summary>
	void UpdateLoadingTip(LoopListViewItem2 item)
	{
		if (item == null)
		{
			return;
		}
		Item_Update itemScript = item.GetComponent<Item_Update>();
		if (itemScript == null)
		{
			return;
		}
		if (mLoadingTipStatus == LoadingTipStatus.None)
		{
			itemScript.mRoot.SetActive(false);
			item.CachedRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 0);
		}
		else if (mLoadingTipStatus == LoadingTipStatus.WaitRelease)
		{
			
			itemScript.mRoot.SetActive(true);
			itemScript.mText.text = "加载更多";
			itemScript.mArrow.SetActive(true);
			itemScript.mWaitingIcon.SetActive(false);
			item.CachedRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, mLoadingTipItemHeight);
		}
		else if (mLoadingTipStatus == LoadingTipStatus.WaitLoad)
		{
			itemScript.mRoot.SetActive(true);
			itemScript.mArrow.SetActive(false);
			itemScript.mWaitingIcon.SetActive(true);
			itemScript.mText.text = "加载中 ...";
			item.CachedRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, mLoadingTipItemHeight);
		}
	}
	void OnBeginDrag()
	{
	}

	/// <summary>
	/// Works only in None or WaitRelease, and only when both the tip row and the last data row are
	/// on screen.
	/// </summary>
	void OnDraging()
	{
		if (mLoopListView.ShownItemCount == 0)
		{
			return;
		}
		if (mLoadingTipStatus != LoadingTipStatus.None && mLoadingTipStatus != LoadingTipStatus.WaitRelease)
		{
			return;
		}
		LoopListViewItem2 item = mLoopListView.GetShownItemByItemIndex(mDataMgr.ItemCount);
		if (item == null)
		{
			return;
		}
		LoopListViewItem2 curLastItem = mLoopListView.GetShownItemByItemIndex(mDataMgr.ItemCount-1);
		if (curLastItem == null)
		{
			return;
		}
		// The last item's bottom-left y plus the viewport size is the gap below it: with y = -700
		// and a viewport of 800 the gap is 100, which reaches the tip height and arms WaitRelease;
		// at y = -750 the gap is only 50.
		if (mLoopListView.GetItemCornerPosInViewPort(curLastItem, ItemCornerEnum.LeftBottom).y + mLoopListView.ViewPortSize >= mLoadingTipItemHeight)
		{
			if (mLoadingTipStatus != LoadingTipStatus.None)
			{
				return;
			}
			mLoadingTipStatus = LoadingTipStatus.WaitRelease;
			UpdateLoadingTip(item);
		}
		else
		{
			if (mLoadingTipStatus != LoadingTipStatus.WaitRelease)
			{
				return;
			}
			mLoadingTipStatus = LoadingTipStatus.None;
			UpdateLoadingTip(item);
		}
	}
	void OnEndDrag()
	{
		if (mLoopListView.ShownItemCount == 0)
		{
			return;
		}
		if (mLoadingTipStatus != LoadingTipStatus.None && mLoadingTipStatus != LoadingTipStatus.WaitRelease)
		{
			return;
		}
		LoopListViewItem2 item = mLoopListView.GetShownItemByItemIndex(mDataMgr.ItemCount);
		if (item == null)
		{
			return;
		}
		// Tells the list the tip row's size may have changed so it relays out before the status
		// check.
		mLoopListView.OnItemSizeChanged(item.ItemIndex);
		if (mLoadingTipStatus != LoadingTipStatus.WaitRelease)
		{
			return;
		}
		mLoadingTipStatus = LoadingTipStatus.WaitLoad;
		UpdateLoadingTip(item);
		// A failed load shows the "no more data" text but leaves the status at WaitLoad, so later
		// drags stop at the status check.
		mDataMgr.RequestLoadMoreDataList(mLoadMoreCount, (b) => {
			if (b)
			{
				if (mLoopListView.ShownItemCount == 0)
				{
					return;
				}
				if (mLoadingTipStatus != LoadingTipStatus.WaitLoad)
				{
					return;
				}
				mLoadingTipStatus = LoadingTipStatus.None;
				mLoopListView.SetListItemCount(mDataMgr.ItemCount + 1, false);
				mLoopListView.RefreshAllShownItem();
			}
			else
			{
				Item_Update itemScript = item.GetComponent<Item_Update>();
				if (itemScript != null)
				{
					itemScript.mRoot.SetActive(true);
					itemScript.mArrow.SetActive(false);
					itemScript.mWaitingIcon.SetActive(false);
					itemScript.mText.text = "~ 暂无更多数据 ~";
					item.CachedRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, mLoadingTipItemHeight);
				}
			}
		});
	}
}
