/*
 * Drives the running app through its content screens and checks what they show. Home boots twice
 * to reach the pt_kanjia feed, and each test then moves to the case, author, lifestyle, category
 * and article screens by clicking visible text or object names. Screen, Rows, Texts and FeedIds
 * return empty results when a screen is absent, so the polling conditions passed to App.Until can
 * be evaluated before a screen opens. PullUp sends a synthetic drag to the list to request the
 * next page. AllRows and ScrollTo move the ScrollRect content in 400-unit steps so that recycled
 * rows get laid out and read. The offline test repeats the online path after setting
 * UNITY_STUB_OFFLINE, reusing every helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SuperScrollView;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// 内容：砍价瀑布流、案例详情、设计师/公司页、生活家首页、分类文章、文章阅读，以及断网时读本地缓存
[Collection("app")]
public class ContentTests
{
    /// <summary>
    /// Looks a screen up by its object name under uiroot/panel. GameObject.Find returns null for a
    /// missing or inactive object, and every helper below checks for that null.
    /// </summary>
    static GameObject Screen(string name)
    {
        return GameObject.Find("uiroot/panel/" + name);
    }

    // 列表里显示着的行，按行号排
    static LoopListViewItem2[] Rows(string screen)
    {
        var s = Screen(screen);
        if (s == null)
        {
            // An empty array instead of an exception lets conditions such as Rows(...).Length > 0
            // simply read false until the screen exists.
            return new LoopListViewItem2[0];
        }
        // Rows whose ItemIndex is negative are left out. Sorting by ItemIndex gives list order
        // whatever the rows' order in the hierarchy.
        return s.GetComponentsInChildren<LoopListViewItem2>().Where(r => r.ItemIndex >= 0).OrderBy(r => r.ItemIndex).ToArray();
    }

    static string[] Texts(string screen)
    {
        var s = Screen(screen);
        // Has the same null tolerance as Rows and otherwise delegates to App.Texts for the
        // screen's subtree.
        return s == null ? new string[0] : App.Texts(s);
    }

    // 首页：第一次安装，跳过偏好向导后重启（同一进程里再次启动时静态状态留着，重启让首页与底栏从头来），停在砍价首页，底栏可用
    static void Home()
    {
        // The first boot passes true and lands on the pt_ps_a screen, which is skipped by its
        // button. The second boot passes false.
        App.Boot(true);
        App.Until(() => Screen("pt_ps_a") != null);
        Host.Click("跳过");
        // Gives the skip action half a second before the restart.
        App.Wait(0.5f);
        App.Boot(false);
        // Ready means the feed has at least one laid-out row and the bottom bar exists. The bottom
        // bar is looked up under uiroot/popup, not under uiroot/panel.
        App.Until(() => Rows("pt_kanjia").Length > 0 && GameObject.Find("uiroot/popup/pt_rootbottom") != null);
    }

    // 上拉：把列表拖到底再往上拉过提示行，松手
    static void PullUp(string screen)
    {
        // Events go to the object of the first LoopListView2 under the screen.
        var scroll = Screen(screen).GetComponentInChildren<LoopListView2>().gameObject;
        // The pointer starts at zero with pointerId -1. Each of the 10 drag steps places it at
        // 2000 times the step number, so the drag ends at (0, 20000) before endDrag releases it.
        var data = new PointerEventData(EventSystem.current) { pointerId = -1, position = Vector2.zero };
        ExecuteEvents.Execute(scroll, data, ExecuteEvents.beginDragHandler);
        for (int i = 1; i <= 10; i++)
        {
            data.position = new Vector2(0, 2000 * i);
            ExecuteEvents.Execute(scroll, data, ExecuteEvents.dragHandler);
            // A short wait between steps lets frames run while the drag is in progress.
            App.Wait(0.05f);
        }
        ExecuteEvents.Execute(scroll, data, ExecuteEvents.endDragHandler);
    }

    static List<ItemData> FeedItems(DataCuoluoMgr mgr)
    {
        // Walks every band index of the DataCuoluoMgr and concatenates each band's left items,
        // then its right items, treating a null column as empty. The result keeps band order with
        // left before right.
        return Enumerable.Range(0, mgr.ItemCount).Select(mgr.GetItemDatasByIndex).SelectMany(b => (b.leftD ?? new List<ItemData>()).Concat(b.rightD ?? new List<ItemData>())).ToList();
    }

    static IEnumerable<string> FeedIds(string screen)
    {
        // The ?. and the loop guard make the sequence empty when the screen or its manager is
        // missing, so Count() reads 0 instead of throwing.
        var mgr = Screen(screen)?.GetComponentInChildren<DataCuoluoMgr>();
        for (int i = 0; mgr != null && i < mgr.ItemCount; i++)
        {
            var band = mgr.GetItemDatasByIndex(i);
            foreach (var d in (band.leftD ?? new List<ItemData>()).Concat(band.rightD ?? new List<ItemData>()))
            {
                // Items are identified by the id on mKanjiames, and the paging checks compare
                // these ids.
                yield return d.mKanjiames.id;
            }
        }
    }

    // 砍价瀑布流：两列错落，上拉加载下一页（不重复），最后一页后提示没有更多；点一张卡片打开它的案例
    [Fact]
    public void BargainFeedPagesWithoutRepeatsAndACardOpensItsCase()
    {
        Home();
        var texts = Texts("pt_kanjia");
        // The first page shows a sample author name, a description and a floor area.
        Assert.Contains("林思远", texts);
        Assert.Contains("客厅与餐厅打通，白墙配原木色，收纳藏进墙里。", texts);
        Assert.Contains("89㎡", texts);
        var mgr = Screen("pt_kanjia").GetComponentInChildren<DataCuoluoMgr>();
        var first = mgr.GetItemDatasByIndex(0);
        // Both columns of the first band hold items, which is the staggered two-column layout.
        Assert.True(first.leftD.Count > 0 && first.rightD.Count > 0);
        // One page holds 10 ids.
        Assert.Equal(10, FeedIds("pt_kanjia").Count());

        PullUp("pt_kanjia");
        // Polls until the second page has arrived.
        App.Until(() => FeedIds("pt_kanjia").Count() > 10);
        var ids = FeedIds("pt_kanjia").ToList();
        // The second page adds 9 ids for 19 in total. Distinct() having the same count means no id
        // from page one came back.
        Assert.Equal(19, ids.Count);
        Assert.Equal(ids.Count, ids.Distinct().Count());
        PullUp("pt_kanjia");
        // The next pull finds no more pages and shows the end-of-data text.
        App.Until(() => Texts("pt_kanjia").Contains("~ 暂无更多数据 ~"));
        // One more pull after the end must not fetch or append anything: the count is still 19
        // after a second.
        PullUp("pt_kanjia");
        App.Wait(1f);
        Assert.Equal(19, FeedIds("pt_kanjia").Count());

        // 下一页排好时上一页最后的头像还在加载：它仍归上一页的那张卡片
        var before = FeedItems(mgr);
        // Reuses the first three existing mKanjiames. The second Add, with one item, is started
        // from the first Add's callback, so a new page is laid out while the previous page's head
        // images are still loading.
        var three = before.Take(3).Select(d => d.mKanjiames).ToList();
        mgr.Add(new kanjia { list = three }, () => mgr.Add(new kanjia { list = three.Take(1).ToList() }, null));
        // 3 + 1 = 4 new ItemData objects are expected beyond the earlier list.
        App.Until(() => FeedItems(mgr).Count == before.Count + 4);
        App.Wait(1f);
        // Each newly added item must end up with its own head texture.
        Assert.All(FeedItems(mgr).Except(before), d => Assert.NotNull(d.mImgHead));

        // 回收的卡片换了数据：上一份数据的图片晚到，也不盖过这一份的
        var card = Screen("pt_kanjia").GetComponentsInChildren<Item_KJ>().First();
        // Picks the last item whose cover and head textures have both loaded, so the card can be
        // checked against finished textures.
        var shown = FeedItems(mgr).Last(d => d.mImg != null && d.mImgHead != null);
        card.Init(new ItemData(new kanjiames { name = "x", hot_number = "1", cover_img = "http://img.homeapp.example/design/1201_2_600x450.png", img = "http://img.homeapp.example/designer/2001_photo_400x400.png" }));
        // Binds a throwaway item and then rebinds the same card at once, so the throwaway's image
        // downloads complete after the rebind.
        card.Init(shown);
        App.Wait(1f);
        // Assert.Same requires the exact texture objects held by the current data, not textures
        // from the earlier Init.
        Assert.Same(shown.mImg, card.rawImage.texture);
        Assert.Same(shown.mImgHead, card.headImg.texture);

        // Clicking a card by its description opens that card's case screen, which shows the case
        // title.
        Host.Click("防腐木地板，花箱与户外灯串。");
        App.Until(() => Texts("pt_kanjiacase").Contains("观景露台花园"));
    }

    // 案例详情：抬头、轮播、下方的案例列表；列表里点一个案例就在本页换成它；作者按钮打开设计师页
    [Fact]
    public void CaseShowsHeaderCarouselAndListAndOpensTheAuthor()
    {
        Home();
        // 案例还没到就点作者：作者页打开而不抛异常，返回仍回到案例
        var logs = App.Logs(() =>
        {
            // Clicks the card and then the author button as soon as the case screen exists, before
            // its data has arrived.
            Host.Click("客厅与餐厅打通，白墙配原木色，收纳藏进墙里。");
            App.Until(() => Screen("pt_kanjiacase") != null);
            Host.Click("AuthorB");
            App.Until(() => Screen("pt_kanjiaauthor") != null);
            App.Wait(1f);
        });
        // None of the captured log entries may be an exception.
        Assert.Empty(logs.Where(l => l.type == LogType.Exception));
        Host.Click("返回");
        App.Until(() => Screen("pt_kanjiaauthor") == null);
        // After returning, waits for the case title and more than one row before reading texts.
        App.Until(() => Texts("pt_kanjiacase").Contains("89㎡现代简约两居") && Rows("pt_kanjiacase").Length > 1);
        var texts = Texts("pt_kanjiacase");
        Assert.Contains("杭州 | 资深设计师", texts);
        Assert.Contains("小户型也能住出大空间", texts);
        Assert.Contains("林思远", texts);
        var header = Screen("pt_kanjiacase").GetComponentInChildren<Item_KJCase>();
        // The carousel has two pages and the related-case list below the header holds 10 ids, read
        // through the same FeedIds as the feed.
        App.Until(() => header.pageScrollDisplay.pagerect.Pages.Count == 2 && FeedIds("pt_kanjiacase").Count() == 10);

        // Clicking a case in the related list replaces this page's content with that case instead
        // of opening a new screen.
        Host.Click("动静分区清楚，公共区域宽敞明亮。");
        App.Until(() => Texts("pt_kanjiacase").Contains("三代同堂的温馨四居"));
        Assert.Contains("杭州 | 装饰公司", Texts("pt_kanjiacase"));

        // The author button is clicked by its object name.
        Host.Click(header.authorB.gameObject.name);
        App.Until(() => Texts("pt_kanjiaauthor").Contains("杭州栖居装饰"));
        Assert.Contains("公司详情", Texts("pt_kanjiaauthor"));
    }

    // 从头到尾滚一遍列表，按行号收集每行的文字（如案例名、文章标题），再滚回顶部
    static List<string> AllRows<T>(string screen, Func<T, string> text) where T : Component
    {
        // Keyed by ItemIndex, so a row seen at several scroll offsets is stored once and the
        // values come out in list order.
        var found = new SortedDictionary<int, string>();
        if (Screen(screen) == null)
        {
            return new List<string>();
        }
        var rect = Screen(screen).GetComponentInChildren<ScrollRect>();
        // The content height is re-read on each pass. For example, a height of 1000 visits offsets
        // 0, 400 and 800, reading the rows laid out at each.
        for (float y = 0; y <= rect.content.rect.height; y += 400)
        {
            rect.content.anchoredPosition = new Vector2(0, y);
            App.Wait(0.05f);
            foreach (var r in Rows(screen).Where(r => r.GetComponent<T>() != null))
            {
                found[r.ItemIndex] = text(r.GetComponent<T>());
            }
        }
        // Puts the list back at the top so later clicks and pulls start from the same position.
        rect.content.anchoredPosition = Vector2.zero;
        App.Wait(0.05f);
        return found.Values.ToList();
    }

    // 滚动列表直到显示出这段文字
    static void ScrollTo(string screen, string text)
    {
        var rect = Screen(screen).GetComponentInChildren<ScrollRect>();
        // Stops as soon as Host.Find sees the text, or once the offset passes the content height,
        // leaving the list scrolled where the text appeared.
        for (float y = 0; Host.Find(text) == null && y <= rect.content.rect.height; y += 400)
        {
            rect.content.anchoredPosition = new Vector2(0, y);
            App.Wait(0.05f);
        }
    }

    // 设计师 / 公司页：抬头、案例（上拉加载下一页，不重复，到底提示），切到详情，点案例打开它
    [Fact]
    public void CompanyPageLoadsMoreCasesShowsDetailsAndOpensACase()
    {
        Home();
        Host.Click("动静分区清楚，公共区域宽敞明亮。");
        App.Until(() => Texts("pt_kanjiacase").Contains("三代同堂的温馨四居"));
        Host.Click(Screen("pt_kanjiacase").GetComponentInChildren<Item_KJCase>().authorB.gameObject.name);
        // 抬头（公司）与案例是两个请求，各自先后到达
        App.Until(() => Rows("pt_kanjiaauthor").Length > 2 && Texts("pt_kanjiaauthor").Contains("杭州栖居装饰"));
        var texts = Texts("pt_kanjiaauthor");
        Assert.Contains("公司详情", texts);
        Assert.Contains("杭州栖居装饰", texts);
        // The header texts include 11, the case total reached after paging to the end.
        Assert.Contains("11", texts);
        Func<Item_KJAuthorCase, string> name = c => c.objNameT.text;
        // The first page lists 10 cases.
        Assert.Equal(10, AllRows("pt_kanjiaauthor", name).Count);

        // 上拉的回答未到时页面重开（InitPC）：这个回答不再追加，页数也不前进
        var list = Screen("pt_kanjiaauthor").GetComponentInChildren<Scroll_LoadMoreDownAuthor>();
        PullUp("pt_kanjiaauthor");
        // InitPC(false) reopens the list while the pull started above still waits for its reply.
        list.InitPC(false);
        App.Wait(1f);
        // The late reply neither appends rows nor advances the page, so the list still has 10
        // cases after a second.
        Assert.Equal(10, AllRows("pt_kanjiaauthor", name).Count);

        PullUp("pt_kanjiaauthor");
        App.Until(() => Texts("pt_kanjiaauthor").Contains("观景露台花园"));
        var cases = AllRows("pt_kanjiaauthor", name);
        // The second page adds one case, for 11 distinct names.
        Assert.Equal(11, cases.Count);
        Assert.Equal(11, cases.Distinct().Count());
        PullUp("pt_kanjiaauthor");
        App.Until(() => Texts("pt_kanjiaauthor").Contains("~ 暂无更多数据 ~"));
        // Reaching the end leaves the count at 11.
        Assert.Equal(11, AllRows("pt_kanjiaauthor", name).Count);

        // The details tab shows contact information, and the cases tab brings the list back.
        Host.Click("公司介绍");
        App.Until(() => Texts("pt_kanjiaauthor").Contains("0571-88886666"));
        Assert.Contains("杭州市西湖区文三路 88 号", Texts("pt_kanjiaauthor"));
        Host.Click("案例");
        App.Until(() => Texts("pt_kanjiaauthor").Contains("奶油风三居改造"));
        Host.Click("奶油风三居改造");
        App.Until(() => Texts("pt_kanjiacase").Contains("柔和的奶油色，治愈系的家"));

        // 再打开作者页（同一个界面重新初始化）：从第一页起，上拉仍能加载
        Host.Click(Screen("pt_kanjiacase").GetComponentInChildren<Item_KJCase>().authorB.gameObject.name);
        // 上次的行还在，直到两个请求的回答重建列表
        App.Until(() => AllRows("pt_kanjiaauthor", name).Count == 10);
        // Paging still works after the screen was re-initialised: 10 then 11.
        PullUp("pt_kanjiaauthor");
        App.Until(() => AllRows("pt_kanjiaauthor", name).Count == 11);

        // 列表建好后调用者给的回调被调用
        bool ready = false;
        // Init gets the screen's command body cast to kanjiacase and an empty authorCcaseL. The
        // assert follows with no wait, so the callback must run before Init returns.
        list.Init(Screen("pt_kanjiaauthor").GetComponent<PT_KanJiaAuthor>().mCommand.MsgBody() as kanjiacase, new authorCcaseL { list = new List<authorCcase>() }, () => ready = true);
        Assert.True(ready);
    }

    static void Lifestyle()
    {
        // Opens the lifestyle home from the bottom bar and waits for more than two rows and a
        // category label.
        Home();
        Host.Click("生活");
        App.Until(() => Rows("pt_drabevan").Length > 2 && Texts("pt_drabevan").Contains("装修攻略"));
    }

    // 生活家首页：轮播、栏目菜单、推荐与最新文章；点轮播打开它的文章，点栏目打开栏目页
    [Fact]
    public void LifestyleHomeShowsBannersMenuAndArticlesAndOpensTheirTargets()
    {
        Lifestyle();
        var texts = Texts("pt_drabevan");
        Assert.Contains("收纳整理", texts);
        Assert.Contains("软装搭配", texts);
        Assert.Contains("小户型收纳的五个技巧", texts);
        var pages = Screen("pt_drabevan").GetComponentInChildren<PageScrollDisplay>().pagerect.Pages;
        // The carousel fills to three pages.
        App.Until(() => pages.Count == 3);

        // 轮播页换了图片：先前那张晚到，也不盖过新的
        var web = pages[2].GetComponent<Item_PageScrollWeb>();
        // Waits until every page has its first texture, so only the two Init calls below are in
        // flight.
        App.Until(() => pages.All(p => p.GetComponent<Item_PageScrollWeb>().rawImage.texture != null));
        // Init is called twice in a row. The texture must belong to the second URL, which is
        // checked through its width of 750, even if the first download finishes later.
        web.Init("http://img.homeapp.example/article/1102_2_640x860.png");
        web.Init("http://img.homeapp.example/banner/b1_750x360.png");
        App.Wait(1f);
        Assert.Equal(750, web.rawImage.texture.width);
        Func<Item_NewText, string> title = t => t.objIntroA.text;
        // 10 articles on the first page, 12 after one pull, all distinct; a further pull reaches
        // the end text.
        App.Until(() => AllRows("pt_drabevan", title).Count == 10);
        PullUp("pt_drabevan");
        App.Until(() => AllRows("pt_drabevan", title).Count == 12);
        Assert.Equal(12, AllRows("pt_drabevan", title).Distinct().Count());
        PullUp("pt_drabevan");
        App.Until(() => Texts("pt_drabevan").Contains("~ 暂无更多数据 ~"));

        // The first carousel page opens its article, and the back button returns to the lifestyle
        // home.
        Host.Click(pages[0].gameObject.name);
        App.Until(() => Texts("pt_drabevancase").Contains("小户型收纳的五个技巧"));
        Host.Click("返回");
        App.Until(() => Screen("pt_drabevancase") == null && Screen("pt_drabevan") != null);
        // A menu entry opens the category screen for that category.
        Host.Click("软装搭配");
        App.Until(() => Texts("pt_drabevanclassify").Contains("软装搭配") && Rows("pt_drabevanclassify").Length > 2);
    }

    // 栏目文章：最新（按日期）与最热（按阅读数），上拉到底提示没有更多；返回后换一个栏目显示该栏目的文章；点文章打开阅读页
    [Fact]
    public void CategoryListsNewestAndHottestAndReopensForAnotherCategory()
    {
        Lifestyle();
        Host.Click("装修攻略");
        Func<Item_NewText, string> title = t => t.objIntroA.text;
        App.Until(() => Texts("pt_drabevanclassify").Contains("装修攻略") && Rows("pt_drabevanclassify").Length > 2);
        var newest = AllRows("pt_drabevanclassify", title);
        // The default tab orders by newest, and the whole category holds these six titles in this
        // order.
        Assert.Equal(new[] { "装修预算怎么分才不超支", "水电改造的验收要点", "瓷砖还是木地板", "吊顶要不要做", "开放式厨房的油烟问题", "装修合同里的七个细节" }, newest);

        // 上拉的回答未到时列表换了（如切到最热）：旧列表的回答不再改动新列表；换好后回调被调用
        var list = Screen("pt_drabevanclassify").GetComponentInChildren<Scroll_LoadMoreDownSA>();
        bool ready = false;
        PullUp("pt_drabevanclassify");
        // Init with a copy of the current mshjnt list swaps the list while the pull is pending.
        list.Init(new List<ralviliomes>(list.mshjnt), () => ready = true);
        App.Wait(1f);
        Assert.True(ready);
        // The callback ran, and the stale reply did not mark the new list as finished.
        Assert.DoesNotContain("~ 暂无更多数据 ~", Texts("pt_drabevanclassify"));

        PullUp("pt_drabevanclassify");
        App.Until(() => Texts("pt_drabevanclassify").Contains("~ 暂无更多数据 ~"));
        // Paging to the end adds nothing, so the titles still equal the first six.
        Assert.Equal(newest, AllRows("pt_drabevanclassify", title));

        Host.Click("最热");
        // The hottest tab keeps the same first title but a different second one. Only the first
        // two positions are compared.
        App.Until(() => AllRows("pt_drabevanclassify", title).First() == "装修预算怎么分才不超支" && AllRows("pt_drabevanclassify", title)[1] == "装修合同里的七个细节");

        PullUp("pt_drabevanclassify");
        App.Until(() => Texts("pt_drabevanclassify").Contains("~ 暂无更多数据 ~"));
        Host.Click("返回");
        App.Until(() => Screen("pt_drabevanclassify") == null);
        // After going back, picking another category re-opens the screen.
        Host.Click("收纳整理");
        App.Until(() => Texts("pt_drabevanclassify").Contains("收纳整理") && Rows("pt_drabevanclassify").Length > 2);
        App.Wait(1f);
        // After a second only that category's three titles are listed, none from the previous
        // category.
        Assert.Equal(new[] { "小户型收纳的五个技巧", "衣柜内部格局设计", "玄关收纳这样做" }, AllRows("pt_drabevanclassify", title));

        Host.Click("衣柜内部格局设计");
        App.Until(() => Texts("pt_drabevancase").Contains("衣柜内部格局设计"));
        Host.Click("返回");
        App.Until(() => Screen("pt_drabevancase") == null);
        // The category screen has its own three-page carousel, and its first page opens its
        // article.
        var pages = Screen("pt_drabevanclassify").GetComponentInChildren<PageScrollDisplay>().pagerect.Pages;
        App.Until(() => pages.Count == 3);
        Host.Click(pages[0].gameObject.name);
        App.Until(() => Texts("pt_drabevancase").Contains("小户型收纳的五个技巧"));
    }

    // 文章阅读：标题、栏目、日期，正文按段落与图片的顺序；相关文章在本页打开；返回
    [Fact]
    public void ArticleReaderShowsTheBodyInOrderAndOpensRelatedArticlesInPlace()
    {
        Lifestyle();
        Host.Click("装修预算怎么分才不超支");
        App.Until(() => Texts("pt_drabevancase").Contains("装修预算怎么分才不超支"));
        var reader = Screen("pt_drabevancase");
        Assert.Contains("装修攻略", Texts("pt_drabevancase"));
        Assert.Contains("2026-11-28", Texts("pt_drabevancase"));
        // The article body is built as children of the first child of the GText object.
        var body = reader.GetComponentInChildren<GText>().transform.GetChild(0);
        // Expects four blocks in body order: text, image, text, text. The condition waits until
        // the image's texture has arrived.
        App.Until(() => body.childCount == 4 && body.GetChild(1).GetComponent<RawImage>().texture != null);
        Assert.EndsWith("装修前先把预算分成三块：硬装、软装和备用金。", body.GetChild(0).GetComponent<Text>().text);
        Assert.EndsWith("硬装约占六成，水电改造一定不能省。", body.GetChild(2).GetComponent<Text>().text);
        Assert.EndsWith("备用金留一成，应对施工中的增项。", body.GetChild(3).GetComponent<Text>().text);
        // The picture block holds a 640-wide texture.
        Assert.Equal(640, body.GetChild(1).GetComponent<RawImage>().texture.width);

        // Clicking a related article reloads the reader in place, and the new publication date
        // shows it loaded.
        Host.Click("装修合同里的七个细节");
        App.Until(() => Texts("pt_drabevancase").Contains("2026-10-26"));
        // The screen object is the same one as before, not a new screen.
        Assert.Same(reader, Screen("pt_drabevancase"));
        Assert.Contains("装修合同里的七个细节", Texts("pt_drabevancase"));
        // The body is rebuilt with the second article's two blocks.
        App.Until(() => body.childCount == 2 && body.GetChild(0).GetComponent<Text>().text.EndsWith("付款节点与增项约定。"));

        Host.Click("返回");
        App.Until(() => Screen("pt_drabevancase") == null && Screen("pt_drabevan") != null);
    }

    // 正文以图片开头：它和后面的图片都不丢
    [Fact]
    public void ArticleBodyStartingWithAPictureKeepsEveryPicture()
    {
        // The HTML begins with an image paragraph. Entries with GorT true are pictures whose
        // content is the src, and both must appear in document order.
        var gt = HtmlTool.HtmlToGT.ConvertGT("<p><img src=\"a.png\"/></p><p>装修前先把预算分成三块。</p><p><img src=\"b.png\"/></p><p>备用金留一成。</p>", new List<string>() { "&nbsp;" });
        Assert.Equal(new[] { "a.png", "b.png" }, gt.Where(g => g.GorT).Select(g => g.content));
    }

    static void OpenCaseAndAuthor()
    {
        // Scrolls until the card is visible, since after a pull it can lie outside the viewport.
        ScrollTo("pt_kanjia", "客厅与餐厅打通，白墙配原木色，收纳藏进墙里。");
        Host.Click("客厅与餐厅打通，白墙配原木色，收纳藏进墙里。");
        // Waits for the designer subtitle and for the related list's 10 ids before clicking the
        // author.
        App.Until(() => Texts("pt_kanjiacase").Contains("杭州 | 资深设计师") && FeedIds("pt_kanjiacase").Count() == 10);
        Host.Click(Screen("pt_kanjiacase").GetComponentInChildren<Item_KJCase>().authorB.gameObject.name);
        // The author page needs both its bio and a case title, since these come from separate
        // requests.
        App.Until(() => Texts("pt_kanjiaauthor").Contains("专注小户型空间规划，让每一平米都好用") && Texts("pt_kanjiaauthor").Contains("89㎡现代简约两居"));
    }

    static void OpenLifestyleCategoryAndArticle()
    {
        // Repeats the lifestyle paging checks so that every lifestyle request answers once online
        // and once offline.
        Host.Click("生活");
        App.Until(() => Texts("pt_drabevan").Contains("装修攻略") && Texts("pt_drabevan").Contains("小户型收纳的五个技巧"));
        Func<Item_NewText, string> title = t => t.objIntroA.text;
        App.Until(() => AllRows("pt_drabevan", title).Count == 10);
        PullUp("pt_drabevan");
        App.Until(() => AllRows("pt_drabevan", title).Count == 12);
        Assert.Equal(12, AllRows("pt_drabevan", title).Distinct().Count());
        Host.Click("装修攻略");
        App.Until(() => AllRows("pt_drabevanclassify", title).Count == 6);
        Host.Click("装修预算怎么分才不超支");
        App.Until(() => Texts("pt_drabevancase").Contains("2026-11-28") && Texts("pt_drabevancase").Contains("装修合同里的七个细节"));
    }

    // 断网（UNITY_STUB_OFFLINE=1，请求一律失败）：每个加载都从上次联网时写下的 SQLite 缓存回答，封面从磁盘缓存读出
    [Fact]
    public void OfflineEveryLoaderAnswersFromTheCacheTheOnlineRunWrote()
    {
        // The online pass touches every loader once, so each answer is cached before going
        // offline.
        Home();
        PullUp("pt_kanjia");
        App.Until(() => FeedIds("pt_kanjia").Count() == 19);
        OpenCaseAndAuthor();
        Host.Click("返回");
        App.Until(() => Screen("pt_kanjiaauthor") == null);
        OpenLifestyleCategoryAndArticle();
        App.Wait(1f);
        // 缓存文件名每次运行都相同，重启后的新进程才找得回
        Assert.True(System.IO.File.Exists(Application.persistentDataPath + "/Cache/kanjia_A/-1627531469_1201_1_600x800.png"));

        // Set before the reboot so the relaunched app sees failing requests. The finally block
        // clears it even if an assertion fails, so later tests in the collection run online.
        Environment.SetEnvironmentVariable("UNITY_STUB_OFFLINE", "1");
        try
        {
            App.Boot(false);
            // The failed update shows an error dialog, and the cached feed loads after it is
            // confirmed.
            App.Until(() => App.Texts().Contains("数据更新失败!"));
            Host.Click("确定");
            // The cached first page gives 10 ids, and a pull gives 19, as online.
            App.Until(() => FeedIds("pt_kanjia").Count() == 10);
            // At least one card gets its cover, which can only come from the disk cache here.
            App.Until(() => Screen("pt_kanjia").GetComponentsInChildren<Item_KJ>().Any(i => i.rawImage.texture != null));
            PullUp("pt_kanjia");
            App.Until(() => FeedIds("pt_kanjia").Count() == 19);
            Assert.Equal(19, FeedIds("pt_kanjia").Distinct().Count());
            OpenCaseAndAuthor();
            Host.Click("返回");
            App.Until(() => Screen("pt_kanjiaauthor") == null);
            OpenLifestyleCategoryAndArticle();
        }
        finally
        {
            Environment.SetEnvironmentVariable("UNITY_STUB_OFFLINE", null);
        }
    }
}
