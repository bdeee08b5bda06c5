using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// 给调用者用的部件：目录查询、协程队列、计时器、图片缓存、语言与皮肤、加密、界面组件
[Collection("app")]
public class PartsTests
{
    static void BootHome()
    {
        App.Boot(true);
        App.Until(() => GameObject.Find("uiroot/panel/pt_ps_a") != null || GameObject.Find("uiroot/panel/pt_homepage") != null);
    }

    // 不启动应用，只要帧循环：组件挂在物体上按帧运行
    static GameObject Scene(string name)
    {
        EngineLoop.Reset();
        EngineLoop.FrameTime = 1f / 30f;
        EngineLoop.Attach();
        return new GameObject(name);
    }

    static int[] Ids(IEnumerable<model_goods> list) { return list.Select(g => g.goods_id).OrderBy(i => i).ToArray(); }

    static IEnumerator Job(List<string> log, string name, float s)
    {
        log.Add("+" + name);
        yield return new WaitForSeconds(s);
        log.Add("-" + name);
    }

    [Fact]
    public void CatalogueQueriesReadTheSyncedTables()
    {
        BootHome();
        var sql = SingletonMonoBehaviour<SqlMgr>.Instance;
        var x = X_SingletonMonoBehaviour<X_SqlMgr>.Instance;
        Assert.True(x.CheckData());
        Assert.Equal("实木双人床", sql.GetGoodsById(1003).name);
        Assert.Equal(1003, sql.GetGoodsByCode("HA1003").goods_id);
        Assert.Equal(new[] { 1001, 1002 }, Ids(sql.GetGoodsBySelect(1)));
        Assert.Equal(new[] { 1001, 1002 }, Ids(sql.GetGoodsListBySearch("沙发")));
        // 风格 104 且为沙发类（含子类）
        var mode = new GoodsMode(new Dictionary<FurnitureMode.GoodsType, List<int>>
        {
            { FurnitureMode.GoodsType.Style, new List<int> { 104 } },
            { FurnitureMode.GoodsType.GoodsType, new List<int> { 301 } },
        });
        Assert.Equal(new[] { 1002 }, Ids(sql.GetGoodsListByType(mode)));
        Assert.Equal(new[] { 1002 }, Ids(x.GetGoodsListByType(mode)));
        Assert.Equal(new[] { 301, 302, 303 }, sql.GetCategoryByParentId(301).OrderBy(i => i).ToArray());
        Assert.Equal("欧式", sql.GetCategoryById(104).category_name);
        Assert.Equal(new[] { 301, 311, 321, 331, 341 }, x.GetGoodsCategoryType("goodsJJCategory"));
        Assert.Equal(Enumerable.Range(201, 10), x.GetAllCategoryToInt((int)FurnitureMode.GoodsType.Space).OrderBy(i => i));
        Assert.Equal("1801", sql.GetActivityWebsite("floorMaterialId"));
        Assert.Equal(new[] { "家具", "灯具" }, sql.GetOrderGoodsCategory().Select(c => c.name));
    }

    [Fact]
    public void TaskQueuesRunInOrderAndInBatchesAndASeriesStops()
    {
        BootHome();
        var tm = X_SingletonMonoBehaviour<TaskMgr>.Instance;
        var log = new List<string>();
        tm.AddIE(Job(log, "a", 0.2f), 7);
        tm.AddIE(Job(log, "b", 0.2f), 7);
        App.Until(() => log.Count == 4);
        Assert.Equal(new[] { "+a", "-a", "+b", "-b" }, log);
        // 停下一个系列：排着的不再开始
        log.Clear();
        tm.AddIE(Job(log, "c", 0.2f), 7);
        tm.AddIE(Job(log, "d", 0.2f), 7);
        App.Until(() => log.Contains("+c"));
        tm.StopIE(7);
        App.Wait(1f);
        Assert.DoesNotContain("+d", log);
        // 批量：第一个加入时即开一批；之后排着的每批最多 2 个同时跑，下一批等这一批跑完
        log.Clear();
        foreach (var n in new[] { "1", "2", "3", "4" })
        {
            tm.AddIEX(new TaskMgr.IEX(Job(log, n, 0.3f)), 9, 2);
        }
        App.Until(() => log.Count == 8);
        Assert.Equal(new[] { "+1", "-1", "+2", "+3", "-2", "-3", "+4", "-4" }, log);
    }

    [Fact]
    public void TimersFireOnTimeRepeatAndCountDown()
    {
        BootHome();
        var label = new GameObject("t").AddComponent<Text>();
        int once = 0, repeat = 0, simple = 0, cancelled = 0;
        new TimerItem(1f, () => once++);
        new TimerItem(label, 1f, () => repeat++, TimeCoutMode.Repeat);
        SimpleTimer.Creat(1f, l => simple++);
        SimpleTimer.Creat(1f, l => cancelled++).CancleSele = true;
        App.Wait(0.5f);
        Assert.Matches("^[0-9]+$", label.text);
        App.Wait(3f);
        Assert.Equal(new[] { 1, 3, 1, 0 }, new[] { once, repeat, simple, cancelled });
        Assert.Null(GameObject.Find("timers_1"));
    }

    [Fact]
    public void ImagesDownloadOnceThenComeFromTheCaches()
    {
        BootHome();
        const string url = "http://img.homeapp.example/goods/1001_300x300.png";
        var tm = X_SingletonMonoBehaviour<TaskMgr>.Instance;
        var got = new List<Texture2D>();
        // 同 Item_KJ：经 TaskMgr 分批加载，下载后进内存缓存并写入磁盘缓存
        tm.AddIEX(new TaskMgr.IEX(new ImageLoad().LoadImageIE(Util.Directory_Cache, "parts", url, got.Add)), 5, 3);
        App.Until(() => got.Count == 1 && Directory.GetFiles(Util.GetDirectory(Util.Directory_Cache, "parts")).Length == 1);
        Assert.Equal(300, got[0].width);
        tm.AddIEX(new TaskMgr.IEX(new ImageLoad().LoadImageIE(Util.Directory_Cache, "parts", url, got.Add)), 5, 3);
        App.Until(() => got.Count == 2);
        Assert.Same(got[0], got[1]);
        // 内存不足时清掉内存缓存，再取时从磁盘读
        Application.RaiseLowMemory();
        Assert.Empty(ResourceMgr.DicTexs);
        tm.AddIEX(new TaskMgr.IEX(new ImageLoad().LoadImageIE(Util.Directory_Cache, "parts", url, got.Add)), 5, 3);
        App.Until(() => got.Count == 3);
        Assert.Equal(300, got[2].width);
        // 其余加载器：下载、回调、存入缓存目录
        var tex = new List<Texture2D>();
        X_SingletonMonoBehaviour<TaskMgr>.Instance.StartCoroutine(new LoadTool().LoadImageIE(url, tex.Add));
        X_SingletonMonoBehaviour<TaskMgr>.Instance.StartCoroutine(TextureUtils.LoadImage(url.Replace("1001", "1002"), tex.Add));
        var sprites = new List<Sprite>();
        X_SingletonMonoBehaviour<TaskMgr>.Instance.StartCoroutine(new ImageLoad().loadthumb(Util.Directory_Cache, "thumb", url, sprites.Add));
        App.Until(() => tex.Count == 2 && sprites.Count == 1);
        Assert.All(tex, t => Assert.Equal(300, t.width));
        Assert.Equal(300, sprites[0].rect.width);
        Assert.True(File.Exists(Util.GetDirectory(Util.Directory_Cache, "common") + "1002_300x300"));
    }

    static void Touches(params Vector2[] at)
    {
        Input.touches = at.Select((p, i) => new Touch { fingerId = i, position = p }).ToArray();
        EngineLoop.Step();
    }

    [Fact]
    public void PinchZoomsAndATapResetsTheScale()
    {
        var go = Scene("photo");
        var es = new GameObject("es").AddComponent<EventSystem>();
        go.AddComponent<FingerTouch>();
        // 两指按在图片上（界面上）张开一倍
        foreach (var id in new[] { 0, 1 })
        {
            ExecuteEvents.Execute(go, new PointerEventData(es) { pointerId = id }, ExecuteEvents.pointerEnterHandler);
        }
        Touches(new Vector2(100, 100), new Vector2(200, 100));
        Touches(new Vector2(50, 100), new Vector2(250, 100));
        Touches();
        App.Wait(1f);
        Assert.Equal(2f, go.transform.localScale.x, 2);
        // 单击复位到原大小，之后保持
        Touches(new Vector2(150, 100));
        Touches();
        App.Wait(0.6f);
        Assert.Equal(1f, go.transform.localScale.x, 3);
    }

    [Fact]
    public void CarouselAdvancesByItselfAndFollowsTogglesAndSwipes()
    {
        var root = Scene("banner");
        var scroll = root.AddComponent<ScrollRect>();
        var grid = new GameObject("grid", typeof(RectTransform));
        grid.transform.SetParent(root.transform);
        var layout = grid.AddComponent<GridLayoutGroup>();
        layout.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
        layout.constraintCount = 1;
        layout.cellSize = new Vector2(600, 300);
        var dots = new GameObject("dots");
        var pages = new List<UGUICenterOnClick>();
        for (int i = 0; i < 3; i++)
        {
            var page = new GameObject("p" + i, typeof(RectTransform));
            page.transform.SetParent(grid.transform);
            pages.Add(page.AddComponent<UGUICenterOnClick>());
            var dot = new GameObject("d" + i).AddComponent<Toggle>();
            dot.transform.SetParent(dots.transform);
        }
        var spring = grid.AddComponent<UGUISpringPanel>();
        spring.toggleContainer = dots;
        var toggles = dots.GetComponentsInChildren<Toggle>();
        // 三秒无操作自动翻到下一页，页点跟着变
        App.Wait(4f);
        Assert.Equal(1, UGUICenterOnClick.currentPage);
        Assert.True(toggles[1].isOn);
        Assert.Equal(-600f + 600 * 0.34f, grid.transform.localPosition.x, 1);
        // 点页点翻到那一页
        toggles[2].isOn = true;
        App.Wait(0.5f);
        Assert.Equal(2, UGUICenterOnClick.currentPage);
        // 向右滑过三分之一格回到上一页
        var drag = new PointerEventData(null) { position = new Vector2(100, 0) };
        pages[2].OnBeginDrag(drag);
        drag.position = new Vector2(400, 0);
        pages[2].OnEndDrag(drag);
        App.Wait(0.5f);
        Assert.Equal(1, UGUICenterOnClick.currentPage);
    }
}
