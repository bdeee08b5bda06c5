/*
 * Shows an author's case list in a SuperScrollView list: row 0 is the "Item0" header, rows 1..n
 * are cases from the personal or company list, and row mCount is the "ItemUd" load-more tip.
 * ShowAB switches to a two-row mode (header plus "Item1") in which the drag handlers do nothing.
 * Pulling past the last case and releasing requests page+1 from NetMgr with the personal or
 * company call. Received cases are appended through UpdateGoods, and page advances after each
 * answer. InitPC resets page and the tip status before the view is reused.
 */
using System;
using System.Collections.Generic;
using SuperScrollView;
using UnityEngine;

// 用户端我的上滑加载更多，刷新
public class Scroll_LoadMoreDownAuthor : MonoBehaviour
{
	public LoopListView2 mLoopListView;
	/// <summary>
	/// Tip row height, and the pull distance that arms WaitRelease.
	/// </summary>
	float mLoadingTipItemHeight = 100;
	// 与第一页（PT_KanJiaAuthor 取 1, 10）同样每页 10 条，下一页才不与之重叠
	int mLoadMoreCount = 10;
	private enum LoadingTipStatus : int
	{
		None ,
		WaitRelease ,
		WaitLoad ,
		Loaded ,
	}

	private LoadingTipStatus mLoadingTipStatus = LoadingTipStatus.None;
	private float mDataLoadedTipShowLeftTime = 0;
	bool isInit=true;
	/// <summary>
	/// Selects which case list OnGetItemByIndex reads and which NetMgr request OnEndDrag sends.
	/// </summary>
	bool ispersonal = true;
	public Item_KJAuthor item_KJAuthor;
	public Item_KJAuthorMes item_KJAuthorMes;
	authorCcaseL mauthorCcaseL;
	authorPcaseL mauthorPcaseL;
	/// <summary>
	/// True while only the header and "Item1" rows are shown.
	/// </summary>
	bool isShowAorB = false;
	authorpersonal mauthorpersonal;
	authorcompany mauthorcompany;
	/// <summary>
	/// Index of the tip row, equal to case count + 1 once an Init with a list has run.
	/// </summary>
	int mCount = 4;

	kanjiacase mkanjiacase;
	/// <summary>
	/// Last page already shown; the next request asks for page + 1.
	/// </summary>
	int page = 1;
	bool isLoaded=true;
	// Use this for initialization
	void Start()
	{
		
	}
	public void InitPC(bool pc)
    {
		ispersonal = pc;
		// 页面重开（同一个界面）时从第一页重新开始
		page = 1;
		mLoadingTipStatus = LoadingTipStatus.None;
	}
	/// <summary>
	/// Fills the header components only; the list itself is set up by the case-list Init.
	/// </summary>
	public void Init(authorpersonal _authorpersonal)
    {
		mauthorpersonal = _authorpersonal;

		item_KJAuthor.Init(mauthorpersonal);
		item_KJAuthorMes.Init(mauthorpersonal, null);

	}
	public void Init(authorcompany _authorcompany)
	{
		mauthorcompany = _authorcompany;
		item_KJAuthor.Init(mauthorcompany);
		item_KJAuthorMes.Init(mauthorcompany, null);
	}
	/// <summary>
	/// mkanjiacase is stored even when the list is null; a null list skips setup and action.
	/// </summary>
	public void Init(kanjiacase _kanjiacase , authorPcaseL _kanjia,Action action = null)
	{
		mkanjiacase = _kanjiacase;

		if (_kanjia == null)
		{
			return;
		}
		mauthorPcaseL = _kanjia;

		// The +1 counts the header row: 10 cases give mCount 11, 12 rows, cases at 1..10 and the
		// tip at 11.
		mCount = mauthorPcaseL.list.Count +1;

		if (isInit)
		{

			mLoopListView.InitListView(mCount + 1, OnGetItemByIndex);
			mLoopListView.mOnBeginDragAction = OnBeginDrag;
			mLoopListView.mOnDragingAction = OnDraging;
			mLoopListView.mOnEndDragAction = OnEndDrag;
		}
		else
		{

			mLoopListView.SetListItemCount(mCount + 1, false);
			mLoopListView.RefreshAllShownItem();

			// Redraws the shown rows with row 0 as the first one.
			mLoopListView.RefreshAllShownItemWithFirstIndex(0);
		}

		isInit = false;
		action?.Invoke();
	}

	public void Init(kanjiacase _kanjiacase, authorCcaseL _kanjia, Action action = null)
	{
		mkanjiacase = _kanjiacase;

		if (_kanjia == null)
		{
			return;
		}
		mauthorCcaseL = _kanjia;

		mCount = mauthorCcaseL.list.Count + 1;

		if (isInit)
		{

			mLoopListView.InitListView(mCount + 1, OnGetItemByIndex);
			mLoopListView.mOnBeginDragAction = OnBeginDrag;
			mLoopListView.mOnDragingAction = OnDraging;
			mLoopListView.mOnEndDragAction = OnEndDrag;
		}
		else
		{

			mLoopListView.SetListItemCount(mCount + 1, false);
			mLoopListView.RefreshAllShownItemWithFirstIndex(0);
		}

		isInit = false;
		action?.Invoke();
	}
	/// <summary>
	/// Appends to the stored list and moves the tip down: mCount 11 plus 10 new cases gives 21, so
	/// there are 22 rows.
	/// </summary>
	public void UpdateGoods(authorPcaseL _kanjia)
	{
		if (mLoopListView == null)
		{
			return;
		}
		mauthorPcaseL.list.AddRange(_kanjia.list);
		mCount += _kanjia.list.Count;
		mLoopListView.SetListItemCount(mCount + 1, false);
		mLoopListView.RefreshAllShownItem();
	}
	public void UpdateGoods(authorCcaseL _kanjia)
	{
		if (mLoopListView == null)
		{
			return;
		}
		mauthorCcaseL.list.AddRange(_kanjia.list);
		mCount += _kanjia.list.Count;
		mLoopListView.SetListItemCount(mCount + 1, false);
		mLoopListView.RefreshAllShownItem();
	}
	/// <summary>
	/// Does nothing when the mode is unchanged. Returning to the full list restores mCount + 1 rows
	/// and hides item_KJAuthorMes.
	/// </summary>
	public void ShowAB(bool b)
    {
        if (isShowAorB==b)
        {
			return;
        }
		isShowAorB = b;
        if (isShowAorB)
        {
			mLoopListView.SetListItemCount(2, false);
			item_KJAuthorMes.gameObject.SetActive(true);
		}
		else
        {
			mLoopListView.SetListItemCount(mCount + 1, false);
			item_KJAuthorMes.gameObject.SetActive(false);
		}
		mLoopListView.RefreshAllShownItem();
		mLoopListView.RefreshAllShownItemWithFirstIndex(0);
    }
	/// <summary>
	/// The order of checks matters: row 0 is always the header; the tip row exists only outside
	/// two-row mode; in two-row mode any index other than 1 gets null.
	/// </summary>
	LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
	{
		if (index < 0)
		{
			return null;
		}
		LoopListViewItem2 item = null;
        if (index == 0)
        {
			item = listView.NewListViewItem("Item0");

			return item;

		}
        if (!isShowAorB && index == mCount )
		{
			item = listView.NewListViewItem("ItemUd");
			UpdateLoadingTip(item);
			return item;
		}

        if (isShowAorB)
        {
            if (index!=1)
            {
				return null;
            }
            else
            {
				item = listView.NewListViewItem("Item1");
				return item;
			}
        }
		item = listView.NewListViewItem("Item3");
		Item_KJAuthorCase itemScript = item.GetComponent<Item_KJAuthorCase>();
		if (ispersonal)
		{
			// index - 1 skips the header row, so row 1 shows list[0].
			itemScript.Init(mauthorPcaseL.list[index - 1]);
		}
		else {
			itemScript.Init(mauthorCcaseL.list[index - 1]);
		}
		return item;
	}

	/// <summary>
	/// Acts only while the status is Loaded: counts down, resets to None and relayouts row 0.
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
	/// None hides the tip and sets its height to 0; WaitRelease shows the arrow; WaitLoad shows the
	/// spinner.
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
	/// Same threshold test as the product list, using row mCount-1 as the last case row; skipped in
	/// two-row mode.
	/// </summary>
	void OnDraging()
	{
		if (isShowAorB)
		{
			return;
		}
		if (mLoopListView.ShownItemCount == 0)
		{
			return;
		}
		if (mLoadingTipStatus != LoadingTipStatus.None && mLoadingTipStatus != LoadingTipStatus.WaitRelease)
		{
			return;
		}
		LoopListViewItem2 item = mLoopListView.GetShownItemByItemIndex(mCount);
		if (item == null)
		{
			return;
		}
		LoopListViewItem2 curLastItem = mLoopListView.GetShownItemByItemIndex(mCount-1);
		if (curLastItem == null)
		{
			return;
		}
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
	/// <summary>
	/// The status moves to WaitLoad and the tip is redrawn before the request is sent, so repeated
	/// drags stop at the status check while the request is waiting.
	/// </summary>
	void OnEndDrag()
	{
		if (isShowAorB)
		{
			return;
		}
		if (mLoopListView.ShownItemCount == 0)
		{
			return;
		}
		if (mLoadingTipStatus != LoadingTipStatus.None && mLoadingTipStatus != LoadingTipStatus.WaitRelease)
		{
			return;
		}
		LoopListViewItem2 item = mLoopListView.GetShownItemByItemIndex(mCount);
		if (item == null)
		{
			return;
		}
		mLoopListView.OnItemSizeChanged(item.ItemIndex);
		if (mLoadingTipStatus != LoadingTipStatus.WaitRelease)
		{
			return;
		}
		mLoadingTipStatus = LoadingTipStatus.WaitLoad;
		UpdateLoadingTip(item);
		//更新处理
		isLoaded = false;
		// The request fetches the page after page, with mLoadMoreCount (10) items per page.
		if (!isLoaded)
		{
			// 个人与公司的作品各自请求，取到的追加到列表（UpdateGoods）
			Action<int, Action> loaded = (count, append) => {
				// 等待中页面重开（InitPC 把提示行复位）：这是上一次的回答，丢掉
				if (mLoadingTipStatus != LoadingTipStatus.WaitLoad)
				{
					return;
				}
				// No items leaves the status at WaitLoad with the "no more data" text, so later
				// drags do nothing until InitPC resets it.
				if (count == 0)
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
				else
				{
					append();
					OnDataSourceLoadMoreFinished();
				}
				// page advances whether or not items came back.
				page++;
				isLoaded = true;
			};
			if (ispersonal)
			{
				// A null response counts as 0 items, so the append closure is never run with it.
				SingletonMonoBehaviour<NetMgr>.Instance.LoadKanjiaAuthorCases_p(shj => loaded(shj == null ? 0 : shj.list.Count, () => UpdateGoods(shj)), mkanjiacase, page + 1, mLoadMoreCount);
			}
			else
			{
				SingletonMonoBehaviour<NetMgr>.Instance.LoadKanjiaAuthorCases_c(shj => loaded(shj == null ? 0 : shj.list.Count, () => UpdateGoods(shj)), mkanjiacase, page + 1, mLoadMoreCount);
			}
		}

	}
	/// <summary>
	/// UpdateGoods has already set the new row count; this clears WaitLoad so the tip row collapses
	/// on refresh.
	/// </summary>
	void OnDataSourceLoadMoreFinished()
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
		mLoopListView.SetListItemCount(mCount + 1, false);
		mLoopListView.RefreshAllShownItem();
	}
}
