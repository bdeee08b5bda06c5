/*
 * Lays out the home list as two header rows, then the recommended articles, then the newest
 * articles, then the base class's load tip. The first Init takes the home data and asks the caller
 * for page one. The second Init replaces the newest list with that page. Each later pull asks
 * PT_DrabeVan for the next page.
 */
using System;
using System.Collections.Generic;
using SuperScrollView;

// 生活家首页的列表：横幅 "Item0"、分类 "Item1" 两个表头行，精选文章 "Item2"（Item_JXText），
// 最新文章 "Item4"（Item_NewText，上滑加载更多），最后是加载提示
public class Scroll_LoadMoreDownS : Scroll_LoadMoreTip
{
    List<ralviliomes> recommends = new List<ralviliomes>();
    List<ralviliomes> mshjnt = new List<ralviliomes>();
    /// <summary>每页条数，同首页第一页（PT_DrabeVan 取 1, 10）</summary>
    const int pageCount = 10;
    /// <summary>
    /// Highest page already appended. It is raised only when a non-empty page arrives, and
    /// Init(list) resets it to 1.
    /// </summary>
    int page = 1;

    /// <summary>
    /// Example: 3 recommended and 10 newest articles give tip row 15, and 16 rows in all.
    /// </summary>
    protected override int TipIndex => 2 + recommends.Count + mshjnt.Count;

    /// <summary>
    /// 首页数据（表头与精选）；needFirstPage 去取第一页最新文章，取到后调用 Init(list)
    /// </summary>
    public void Init(ralvilio shj, Action needFirstPage)
    {
        if (shj == null)
        {
            return;
        }
        // A null recommend list becomes empty, so TipIndex and GetItem can count it.
        recommends = shj.recommend_list ?? new List<ralviliomes>();
        UpdateList();
        // Invoked after the list is built, so the headers and recommended rows show before the
        // newest articles arrive.
        needFirstPage?.Invoke();
    }

    /// <summary>
    /// 第一页最新文章（替换原有的）
    /// </summary>
    public void Init(List<ralviliomes> list)
    {
        if (list == null)
        {
            return;
        }
        // The list is copied so that later AddRange calls do not change the caller's list.
        mshjnt = new List<ralviliomes>(list);
        page = 1;
        // Clears a finished load tip so paging can start again on the new data.
        ResetTip();
        UpdateList();
    }

    protected override LoopListViewItem2 GetItem(LoopListView2 listView, int index)
    {
        if (index < 2)
        {
            return listView.NewListViewItem("Item" + index);
        }
        // With 3 recommended rows, index 4 maps to recommends[2] and index 5 to mshjnt[0].
        index -= 2;
        if (index < recommends.Count)
        {
            var jx = listView.NewListViewItem("Item2");
            jx.GetComponent<Item_JXText>().Init(recommends[index], OnText);
            return jx;
        }
        index -= recommends.Count;
        // Out-of-range or null entries give no row.
        if (index >= mshjnt.Count || mshjnt[index] == null)
        {
            return null;
        }
        var item = listView.NewListViewItem("Item4");
        item.GetComponent<Item_NewText>().Init(mshjnt[index], OnText);
        return item;
    }

    protected override void LoadMore(Action<bool> onLoaded)
    {
        // Asks for page + 1 with 10 per page. A null or empty reply reports no more data, and the
        // base class keeps that state until ResetTip.
        GetComponentInParent<PT_DrabeVan>().LoadNewtext((ralviliomesL shj) =>
        {
            if (shj == null || shj.list == null || shj.list.Count == 0)
            {
                onLoaded(false);
                return;
            }
            page++;
            mshjnt.AddRange(shj.list);
            onLoaded(true);
        }, page + 1, pageCount);
    }

    void OnText(string id)
    {
        GetComponentInParent<PT_DrabeVan>().OnText(id);
    }
}
