/*
 * Drives a two-part list on the bargain case page. Row 0 is a fixed detail row, the rows after it
 * come from DataCuoluoMgr, and the base class adds the pull-to-load tip and paging. Init hands the
 * case to the data manager, and UpdateObj loads another case by id and refreshes from the top.
 */
using System;
using SuperScrollView;

// 砍价案例页的列表：第 0 行是案例详情（页面的 Item_KJCase），下面是上滑加载更多的砍价瀑布流
public class Scroll_LoadMoreDownCase : Scroll_LoadMoreTip
{
    /// <summary>
    /// Must be assigned before Init or any list build, because TipIndex and GetItem both read it.
    /// </summary>
    public DataCuoluoMgr mDataMgr = null;
    /// <summary>
    /// 瀑布流还没加载过（页面据此只在第一次取数据）
    /// </summary>
    public bool isInit = true;

    /// <summary>
    /// 行：0 为详情行 "Item0"，1..ItemCount 为瀑布流 "Item1"（Item_KJ_V），最后是加载提示
    /// </summary>
    protected override int TipIndex => mDataMgr.ItemCount + 1;

    public void Init(kanjia _kanjia)
    {
        if (_kanjia == null)
        {
            return;
        }
        // Cleared before the data request so the page does not ask again; a null case leaves it
        // true.
        isInit = false;
        // UpdateList is passed over as the data manager's callback.
        mDataMgr.Init(_kanjia, UpdateList);
    }

    /// <summary>
    /// 回到第一行并刷新详情行（换了案例时调用）；列表还没建时先建出详情行
    /// </summary>
    public void UpdateFisrt()
    {
        UpdateList();
        // Runs after UpdateList so the item count is current before the view scrolls back to row
        // 0.
        mLoopListView.RefreshAllShownItemWithFirstIndex(0);
    }

    /// <summary>
    /// 在本页打开瀑布流里点中的案例
    /// </summary>
    public void UpdateObj(string id)
    {
        // The page and its detail row are looked up inside the callback, once the case has
        // arrived.
        SingletonMonoBehaviour<NetMgr>.Instance.LoadKanjiaCase((kanjiacase m) =>
        {
            var page = GetComponentInParent<PT_KanJiaCase>();
            if (page != null && page.item_KJCase != null)
            {
                page.item_KJCase.Init(m);
            }
            UpdateFisrt();
        }, id);
    }

    protected override LoopListViewItem2 GetItem(LoopListView2 listView, int index)
    {
        if (index == 0)
        {
            return listView.NewListViewItem("Item0");
        }
        // Rows are shifted by one for the detail row, so row 1 shows data item 0; a missing item
        // yields no row.
        ItemDataLF itemData = mDataMgr.GetItemDatasByIndex(index - 1);
        if (itemData == null)
        {
            return null;
        }
        var item = listView.NewListViewItem("Item1");
        item.GetComponent<Item_KJ_V>().Init(itemData);
        return item;
    }

    protected override void LoadMore(Action<bool> onLoaded)
    {
        // 同 Scroll_LoadMoreDown：每次要 5 条
        mDataMgr.RequestLoadMoreDataList(5, onLoaded);
    }
}
