/*
 * Exercises reusable parts one at a time. BootHome starts the app for tests that need the synced
 * tables, singletons or caches. Scene resets EngineLoop to 1/30-second frames and attaches it
 * without booting, for components that only need frames. Job is the shared coroutine that logs
 * +name at its start and -name when it finishes, so a log shows start and end order across TaskMgr
 * series and batches. Most tests end by checking files under Util's cache and goods directories.
 */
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
        // Either the first-run preference screen or the homepage counts as booted.
        App.Until(() => GameObject.Find("uiroot/panel/pt_ps_a") != null || GameObject.Find("uiroot/panel/pt_homepage") != null);
    }

    // 不启动应用，只要帧循环：组件挂在物体上按帧运行
    static GameObject Scene(string name)
    {
        // Clears earlier frame state, sets the time per step, then attaches the loop.
        EngineLoop.Reset();
        EngineLoop.FrameTime = 1f / 30f;
        EngineLoop.Attach();
        return new GameObject(name);
    }

    /// <summary>
    /// Sorts the ids so the assertions ignore query order.
    /// </summary>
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
        // CheckData must succeed before the queries below are trusted.
        Assert.True(x.CheckData());
        Assert.Equal("实木双人床", sql.GetGoodsById(1003).name);
        Assert.Equal(1003, sql.GetGoodsByCode("HA1003").goods_id);
        // Select value 1 and the search text both yield goods 1001 and 1002.
        Assert.Equal(new[] { 1001, 1002 }, Ids(sql.GetGoodsBySelect(1)));
        Assert.Equal(new[] { 1001, 1002 }, Ids(sql.GetGoodsListBySearch("沙发")));
        // 风格 25（欧式）且为沙发类（含子类）
        var mode = new GoodsMode(new Dictionary<FurnitureMode.GoodsType, List<int>>
        {
            { FurnitureMode.GoodsType.Style, new List<int> { 25 } },
            { FurnitureMode.GoodsType.GoodsType, new List<int> { 301 } },
        });
        // Only 1002 matches both the style and the category filter, through both managers.
        Assert.Equal(new[] { 1002 }, Ids(sql.GetGoodsListByType(mode)));
        Assert.Equal(new[] { 1002 }, Ids(x.GetGoodsListByType(mode)));
        // The result for parent 301 includes 301 itself alongside 302 and 303.
        Assert.Equal(new[] { 301, 302, 303 }, sql.GetCategoryByParentId(301).OrderBy(i => i).ToArray());
        Assert.Equal("欧式", sql.GetCategoryById(25).category_name);
        // A named category config and a filter type each map to fixed id lists.
        Assert.Equal(new[] { 301, 311, 321, 331, 341 }, x.GetGoodsCategoryType("goodsJJCategory"));
        Assert.Equal(new[] { 3, 4, 5, 6, 7, 11, 12, 15, 16, 338 }, x.GetAllCategoryToInt((int)FurnitureMode.GoodsType.Space).OrderBy(i => i));
        Assert.Equal("1801", sql.GetActivityWebsite("floorMaterialId"));
        // 默认材质：按配置名取商品；没有这个配置时没有材质
        Assert.Equal("浅色橡木地板", sql.GetDefaultMat("floorMaterialId").name);
        // There is no wallMaterialId config, so the result is null.
        Assert.Null(sql.GetDefaultMat("wallMaterialId"));
        // 筛选项转成商品的字段名
        Assert.Equal(new[] { "style", "space" }, new[] { Escape.EscStr(FurnitureMode.GoodsType.Style), Escape.EscStr(FurnitureMode.GoodsType.Space) });
        Assert.Equal(new[] { "家具", "灯具" }, sql.GetOrderGoodsCategory().Select(c => c.name));
        // 写回一行后按 id 读到新值
        var g = sql.GetGoodsById(1008);
        g.name = "岩板圆茶几";
        // InsertOrReplace writes the renamed row, and GetGoodsById_S reads it back.
        sql.InsertOrReplace(g);
        Assert.Equal("岩板圆茶几", sql.GetGoodsById_S(1008).name);
        // 家具类型筛选：没填空间、风格的商品不挑空间、风格
        g.space = null;
        g.style = null;
        sql.InsertOrReplace(g);
        // Filters by Space "4" only. 1008, with its space and style now null, still matches along
        // with four other goods.
        var fm = new GameObject("fm").AddComponent<FurnitureGoodsMode>();
        fm.Space = "4";
        Assert.Equal(new[] { 1004, 1006, 1008, 1801, 1802 }, Ids(sql.GetGoodsListByType(fm)));
        // The catalogue holds 10 goods rows in all.
        Assert.Equal(10, sql.GetGoodsList().Count);
    }

    [Fact]
    public void QueuesRunInOrderAndInBatchesSeriesStopAndTimersFire()
    {
        BootHome();
        var tm = X_SingletonMonoBehaviour<TaskMgr>.Instance;
        var log = new List<string>();
        // Both jobs share series 7, so b starts only after a has ended.
        tm.AddIE(Job(log, "a", 0.2f), 7);
        tm.AddIE(Job(log, "b", 0.2f), 7);
        App.Until(() => log.Count == 4);
        Assert.Equal(new[] { "+a", "-a", "+b", "-b" }, log);
        // 停下一个系列：排着的不再开始
        log.Clear();
        tm.AddIE(Job(log, "c", 0.2f), 7);
        tm.AddIE(Job(log, "d", 0.2f), 7);
        App.Until(() => log.Contains("+c"));
        // StopIE is called while c runs. After a second, d has not started.
        tm.StopIE(7);
        App.Wait(1f);
        Assert.DoesNotContain("+d", log);
        // 停下后再加入：系列接着跑排着的
        tm.AddIE(Job(log, "e", 0.1f), 7);
        App.Until(() => log.Contains("-e"));
        // d did run after e was added, and before e. Stopping kept d queued, and the next AddIE
        // resumed the series in order.
        Assert.Equal(new[] { "+c", "-c", "+d", "-d", "+e", "-e" }, log);
        // 批量：第一个加入时即开一批；之后排着的每批最多 2 个同时跑，下一批等这一批跑完
        log.Clear();
        foreach (var n in new[] { "1", "2", "3", "4" })
        {
            // Batch size 2 on series 9. Job 1 starts alone as the first added, then 2 and 3 run
            // together, and 4 starts only after both end.
            tm.AddIEX(new TaskMgr.IEX(Job(log, n, 0.3f)), 9, 2);
        }
        App.Until(() => log.Count == 8);
        Assert.Equal(new[] { "+1", "-1", "+2", "+3", "-2", "-3", "+4", "-4" }, log);
        // 停下一个批量系列：下一批不再开始
        log.Clear();
        // Series 8 with batch size 1: y waits behind x.
        tm.AddIEX(new TaskMgr.IEX(Job(log, "x", 0.2f)), 8, 1);
        tm.AddIEX(new TaskMgr.IEX(Job(log, "y", 0.2f)), 8, 1);
        App.Until(() => log.Contains("+x"));
        tm.StopIEX(8);
        App.Wait(1f);
        // x finishes, but y never starts once the series is stopped.
        Assert.Equal(new[] { "+x", "-x" }, log);
        // 计时器：一次的、重复的（带倒计时文字）、简单计时器与取消的
        var label = new GameObject("t").AddComponent<Text>();
        int once = 0, repeat = 0, simple = 0, cancelled = 0;
        // One-shot after 1 s, a repeating timer showing a countdown on label, a SimpleTimer, and a
        // SimpleTimer with CancleSele set.
        new TimerItem(1f, () => once++);
        new TimerItem(label, 1f, () => repeat++, TimeCoutMode.Repeat);
        SimpleTimer.Creat(1f, l => simple++);
        SimpleTimer.Creat(1f, l => cancelled++).CancleSele = true;
        App.Wait(0.5f);
        // Half a second in, the label shows only digits.
        Assert.Matches("^[0-9]+$", label.text);
        App.Wait(3f);
        // After 3.5 s in total, the repeat timer fired 3 times, the one-shots once, and the
        // cancelled one never.
        Assert.Equal(new[] { 1, 3, 1, 0 }, new[] { once, repeat, simple, cancelled });
        // No object named timers_1 remains afterwards.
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
        // The first load delivers one texture and writes exactly one file into the parts folder.
        App.Until(() => got.Count == 1 && Directory.GetFiles(Util.GetDirectory(Util.Directory_Cache, "parts")).Length == 1);
        Assert.Equal(300, got[0].width);
        tm.AddIEX(new TaskMgr.IEX(new ImageLoad().LoadImageIE(Util.Directory_Cache, "parts", url, got.Add)), 5, 3);
        App.Until(() => got.Count == 2);
        // The second load returns the very same texture object from memory.
        Assert.Same(got[0], got[1]);
        // 内存不足时清掉内存缓存，再取时从磁盘读
        Application.RaiseLowMemory();
        // RaiseLowMemory empties ResourceMgr.DicTexs.
        Assert.Empty(ResourceMgr.DicTexs);
        tm.AddIEX(new TaskMgr.IEX(new ImageLoad().LoadImageIE(Util.Directory_Cache, "parts", url, got.Add)), 5, 3);
        App.Until(() => got.Count == 3);
        // The third load still returns a 300-wide texture, now from the disk file.
        Assert.Equal(300, got[2].width);
        // 其余加载器：下载、回调、存入缓存目录
        var tex = new List<Texture2D>();
        // These loaders run as plain coroutines on TaskMgr, outside its queues.
        X_SingletonMonoBehaviour<TaskMgr>.Instance.StartCoroutine(new LoadTool().LoadImageIE(url, tex.Add));
        X_SingletonMonoBehaviour<TaskMgr>.Instance.StartCoroutine(TextureUtils.LoadImage(url.Replace("1001", "1002"), tex.Add));
        var sprites = new List<Sprite>();
        X_SingletonMonoBehaviour<TaskMgr>.Instance.StartCoroutine(new ImageLoad().loadthumb(Util.Directory_Cache, "thumb", url, sprites.Add));
        App.Until(() => tex.Count == 2 && sprites.Count == 1);
        Assert.All(tex, t => Assert.Equal(300, t.width));
        Assert.Equal(300, sprites[0].rect.width);
        // The 1002 image is stored under common without an extension.
        Assert.True(File.Exists(Util.GetDirectory(Util.Directory_Cache, "common") + "1002_300x300"));
        new GameObject("ld").AddComponent<LoadIE>().LoadRawImage(Util.Directory_Cache, "raw", url, tex.Add);
        App.Until(() => tex.Count == 3);
        // LoadIE stores its copy under raw with the .png kept.
        Assert.True(File.Exists(Util.GetDirectory(Util.Directory_Cache, "raw") + "1001_300x300.png"));
        // 旋转 90 度宽高互换；缩放到给定大小
        var t = new Texture2D(4, 2);
        // A 4x2 texture turned either way becomes 2 wide and 4 high.
        Assert.Equal(new[] { 2, 4 }, new[] { TextureUtils.PictureProcessFuntion(t, TextureProcessType.ClockWiseRotation90).width, TextureUtils.PictureProcessFuntion(t, TextureProcessType.AntiClockWiseRotation90).height });
        // The texture is replaced through ref with an 8x6 one.
        TextureScale.BilinearScaleTexture(ref t, 8, 6);
        Assert.Equal(new[] { 8, 6 }, new[] { t.width, t.height });
    }

    static void Touches(params Vector2[] at)
    {
        // One touch per point, with finger ids 0, 1, … in order, then one frame. With no points,
        // all fingers are lifted.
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
            // Pointer enter for ids 0 and 1 marks both fingers as over this object.
            ExecuteEvents.Execute(go, new PointerEventData(es) { pointerId = id }, ExecuteEvents.pointerEnterHandler);
        }
        // The fingers move from 100 apart to 200 apart, doubling the distance, so the scale
        // becomes 2.
        Touches(new Vector2(100, 100), new Vector2(200, 100));
        Touches(new Vector2(50, 100), new Vector2(250, 100));
        Touches();
        App.Wait(1f);
        Assert.Equal(2f, go.transform.localScale.x, 2);
        // 单击复位到原大小，之后保持
        Touches(new Vector2(150, 100));
        // A single touch, lifted, counts as a tap.
        Touches();
        App.Wait(0.6f);
        // The scale is back at 1 and stays there.
        Assert.Equal(1f, go.transform.localScale.x, 3);
    }

    [Fact]
    public void CarouselAdvancesByItselfAndFollowsTogglesAndSwipes()
    {
        var root = Scene("banner");
        root.AddComponent<ScrollRect>();
        var grid = new GameObject("grid", typeof(RectTransform));
        grid.transform.SetParent(root.transform);
        var layout = grid.AddComponent<GridLayoutGroup>();
        // One column of 600x300 cells, so the pages lie side by side 600 apart.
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
        // One toggle per page serves as the page dots.
        spring.toggleContainer = dots;
        var toggles = dots.GetComponentsInChildren<Toggle>();
        // 三秒无操作自动翻到下一页，页点跟着变
        App.Wait(4f);
        // After 4 s idle the carousel has advanced once, from page 0 to page 1.
        Assert.Equal(1, UGUICenterOnClick.currentPage);
        Assert.True(toggles[1].isOn);
        // Expected x is -600 + 204 = -396 at this moment.
        Assert.Equal(-600f + 600 * 0.34f, grid.transform.localPosition.x, 1);
        // 点页点翻到那一页
        toggles[2].isOn = true;
        // Turning on the third dot moves to page 2.
        App.Wait(0.5f);
        Assert.Equal(2, UGUICenterOnClick.currentPage);
        // 向右滑过三分之一格回到上一页
        var drag = new PointerEventData(null) { position = new Vector2(100, 0) };
        // The drag goes from x 100 to 400. The 300 units exceed a third of the 600 cell (200), so
        // the carousel moves back from page 2 to 1.
        pages[2].OnBeginDrag(drag);
        drag.position = new Vector2(400, 0);
        pages[2].OnEndDrag(drag);
        App.Wait(0.5f);
        Assert.Equal(1, UGUICenterOnClick.currentPage);
    }

    class Taps : DoubleClickMonoBehaviour
    {
        public List<string> log = new List<string>();
        /// <summary>
        /// Records "1" per single click and "2" per double click.
        /// </summary>
        public override void SingleClick() { log.Add("1"); }
        public override void DoubleClick() { log.Add("2"); }
    }

    static void Tap(GameObject go, int n = 1)
    {
        for (int i = 0; i < n; i++)
        {
            // The n clicks are sent back-to-back within one frame.
            ExecuteEvents.Execute(go, new PointerEventData(null), ExecuteEvents.pointerClickHandler);
        }
    }

    [Fact]
    public void WidgetsAnswerTapsAndToggles()
    {
        var root = Scene("ui");
        // 单击与双击
        var dbl = root.AddComponent<DoubleClickEvent>();
        // The handlers are added through listeners on freshly created ClickEvent fields.
        var clicks = new List<string>();
        dbl.singleClicked = new ClickEvent();
        dbl.singleClicked.AddListener(e => clicks.Add("1"));
        dbl.doubleClicked = new ClickEvent();
        dbl.doubleClicked.AddListener(e => clicks.Add("2"));
        var taps = new GameObject("taps").AddComponent<Taps>();
        // One tap then a wait gives "1". Two quick taps give "2" for both components, and a later
        // single tap on Taps gives "1".
        Tap(root);
        App.Wait(0.5f);
        Tap(root, 2);
        Tap(taps.gameObject, 2);
        App.Wait(0.5f);
        Tap(taps.gameObject);
        App.Wait(0.5f);
        // 点击后面板在判定时间内关掉，再打开时单击照样有效
        Tap(root);
        // The tap before deactivation and the tap after reactivation add only one more "1", not a
        // double click.
        root.SetActive(false);
        root.SetActive(true);
        Tap(root);
        App.Wait(0.5f);
        Assert.Equal(new[] { "1", "2", "1" }, clicks);
        Assert.Equal(new[] { "2", "1" }, taps.log);
        // 关闭按钮、选中态按钮、滑出菜单
        var panel = new GameObject("panel");
        var close = new GameObject("close", typeof(Image), typeof(Button));
        // Tapping the button deactivates the object assigned to obj.
        close.AddComponent<Button_Close>().obj = panel;
        Tap(close);
        Assert.False(panel.activeSelf);
        var bx = close.AddComponent<ButtonX>();
        bx.label = new GameObject("l").AddComponent<Text>();
        bx.changedSprite = Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), Vector2.zero);
        bx.changedColor = Color.red;
        // The selected state swaps in changedSprite and colours the label.
        bx.OnChanged(true);
        Assert.Same(bx.changedSprite, close.GetComponent<Image>().sprite);
        Assert.Equal(Color.red, bx.label.color);
        var menu = new GameObject("menu");
        menu.transform.localPosition = new Vector3(100, 0, 0);
        var slide = new GameObject("slide", typeof(Button)).AddComponent<ButtonX_Move_A>();
        slide.moveT = menu.transform;
        // The short wait lets the component start before the first tap.
        App.Wait(0.1f);
        Tap(slide.gameObject);
        App.Wait(0.5f);
        // The first tap slides the menu left by Screen.width; the second returns it to 100.
        Assert.Equal(100f - Screen.width, menu.transform.localPosition.x, 1);
        Tap(slide.gameObject);
        App.Wait(0.5f);
        Assert.Equal(100f, menu.transform.localPosition.x, 1);
        // 页签文字随选中变色；轮换文字
        var tab = new GameObject("tab", typeof(Toggle));
        new GameObject("t", typeof(Text)).transform.SetParent(tab.transform);
        new GameObject("Image").transform.SetParent(tab.transform);
        var tc = tab.AddComponent<ToggleChangeTextColor>();
        App.Wait(0.1f);
        tab.GetComponent<Toggle>().isOn = true;
        // Turning the toggle on colours the text with djColor and hides the child named Image.
        Assert.Equal((Color)tc.djColor, tab.GetComponentInChildren<Text>().color);
        Assert.False(tab.transform.Find("Image").gameObject.activeSelf);
        var lab = new GameObject("lab");
        // The label starts inactive so its fields are set before it first runs.
        lab.SetActive(false);
        var lu = lab.AddComponent<LabelUpdate>();
        lu.text = lab.AddComponent<Text>();
        lu.strs = new List<string> { "加载中.", "加载中..", "加载中..." };
        lu.spacingTime = 0.2f;
        lab.SetActive(true);
        var seen = new HashSet<string>();
        // 20 steps of 1/30 s cover about 0.67 s, enough at 0.2 s spacing to show all three
        // strings.
        for (int i = 0; i < 20; i++)
        {
            EngineLoop.Step();
            seen.Add(lu.text.text);
        }
        // 一轮没走完时关掉再打开：只有一个循环，文字按次序轮换
        while (lu.text.text != lu.strs[1]) EngineLoop.Step();
        App.Wait(0.1f);
        lab.SetActive(false);
        lab.SetActive(true);
        var shown = new List<string> { lu.text.text };
        for (int i = 0; i < 40; i++)
        {
            EngineLoop.Step();
            if (lu.text.text != shown.Last()) shown.Add(lu.text.text);
        }
        for (int i = 1; i < shown.Count; i++)
        {
            // Each change must be the next string in the cycle. For example, after index 2 comes
            // (2 + 1) % 3 = 0.
            Assert.Equal(lu.strs[(lu.strs.IndexOf(shown[i - 1]) + 1) % 3], shown[i]);
        }
        Assert.Equal(3, seen.Count);
        // 地面贴片：建在 CutRoot 下，换贴图后平铺并可移动纹理
        new GameObject("CutRoot");
        // The Quad is created under the CutRoot object made just before.
        var quad = new Quad().QuadGameobj;
        Assert.Equal("CutRoot", quad.transform.parent.name);
        var op = new MaterialOperationabstract(Vector3.one);
        var floor = new Texture2D(512, 256);
        op.ChangeMateralMainTexutre(quad, floor);
        var mat = quad.GetComponent<MeshRenderer>().material;
        Assert.Same(floor, mat.mainTexture);
        // ChangeMateralMainTexutre sets the new texture to repeat.
        Assert.Equal(TextureWrapMode.Repeat, floor.wrapMode);
        op.MoveUv(mat, new Vector2(0.5f, 0));
        var wall = new Texture2D(256, 256);
        op.ChangeMateralMainTexutre(null, wall, new Quad().QuadGameobj);
        Assert.Equal(TextureWrapMode.Repeat, wall.wrapMode);
        // After MoveUv by 0.5, the texture offset x minus the collider's x size is 0.5.
        Assert.Equal(0.5f, mat.GetTextureOffset("_MainTex").x - quad.GetComponent<BoxCollider>().size.x, 3);
    }

    [Fact]
    public void LanguageSkinAndSoundComeFromTheirResources()
    {
        var go = Scene("sound");
        // A known word translates to English, the default language returns the key itself, and an
        // unknown word comes back unchanged.
        Assert.Equal("Home", LuanguageManger.Instance.GetNameByChineseJson("首页", LangEnum.English));
        Assert.Equal("首页", LuanguageManger.Instance.GetNameByChineseJson("首页", AppConst.DefaultLangEnum));
        Assert.Equal("没有的词", LuanguageManger.Instance.GetNameByChineseJson("没有的词", LangEnum.English));
        // 语言表里没有的词：原样返回
        var lang = new SqlLanguage("Language.db");
        // Builds the Language table directly on SqlLanguage's connection with one row; the column
        // names are the ones the lookup reads.
        lang._connection.Execute("create table if not exists Language (Id integer, Chinense varchar, English varchar)");
        lang._connection.Execute("insert into Language values (1, ?, ?)", "首页", "Home");
        Assert.Equal("Home", lang.GetNameByChineseSQL("首页", LangEnum.English));
        Assert.Equal("没有的词", lang.GetNameByChineseSQL("没有的词", LangEnum.English));
        var skin = SkinManger.Instance.ChangeColor(AppConst.DefaltSkin);
        // The default skin's main colour has a green channel of 0.733.
        Assert.Equal(0.733f, skin.MainClolor.g, 3);
        // 放一个声音文件：载入后播放；再放另一个时换掉前一个
        var sm = go.AddComponent<SoundManager>();
        var file = Path.Combine(Application.temporaryCachePath, "tip.wav");
        // A 16-byte zero file is enough for the clip to load and play.
        File.WriteAllBytes(file, new byte[16]);
        sm.PlaySound(file);
        App.Until(() => go.GetComponent<AudioSource>().isPlaying);
        // The clip is named after the file without its extension.
        Assert.Equal("tip", go.GetComponent<AudioSource>().clip.name);
        // 前一个还在载入时放下一个：放的是后一个，结束时只回调后一个
        var ends = new List<string>();
        var next = Path.Combine(Application.temporaryCachePath, "next.wav");
        File.WriteAllBytes(next, new byte[16]);
        // Only the second call's callback is expected to run.
        sm.PlaySound(file, () => ends.Add("tip"));
        sm.PlaySound(next, () => ends.Add("next"));
        App.Wait(1f);
        Assert.Equal("next", go.GetComponent<AudioSource>().clip.name);
        go.GetComponent<AudioSource>().Stop();
        App.Wait(1f);
        // After the stop, only the callback for the second clip ran.
        Assert.Equal(new[] { "next" }, ends);
    }

    [Fact]
    public void ModelsPreDownloadByGroupWithEvents()
    {
        BootHome();
        // Takes goods 1001 and 1002.
        var goods = SingletonMonoBehaviour<SqlMgr>.Instance.GetGoodsList().Where(g => g.goods_id < 1003).ToList();
        var dm = new GameObject("dm").AddComponent<DownLoadMgr>();
        var log = new List<string>();
        dm.OnDownloadStart_G.AddListener((ids, name) => log.Add(ids + ":" + name));
        dm.OnDownloadEnd_G.AddListener((ids, id) => log.Add(ids + ":" + id));
        dm.OnDownloadEnd_Gs.AddListener(ids => log.Add(ids));
        // Group b is stopped while a is still downloading, so b produces no events.
        dm.AddDownLoad_goods("a", goods);
        dm.AddDownLoad_goods("b", goods);
        dm.StopDownLoad_goods("b");
        App.Until(() => log.Contains("a"));
        App.Wait(0.5f);
        Assert.Equal(new[] { "a:布艺三人沙发", "a:1001", "a:皮质单人沙发", "a:1002", "a" }, log);
        // The model is stored under the goods directory for 1002 as model_1002.
        Assert.True(File.Exists(Util.GetDirectory(Util.Directory_Goods, "1002") + "model_1002"));
        // 停下正在下的一组后再加另一组：停下的那组下完手上这个就结束
        log.Clear();
        dm.AddDownLoad_goods("c", goods);
        dm.StopDownLoad_goods("c");
        dm.AddDownLoad_goods("d", goods.Take(1).ToList());
        App.Until(() => log.Contains("d"));
        // c finishes its first item and ends, then d runs its single item.
        Assert.Equal(new[] { "c:布艺三人沙发", "c:1001", "c", "d:布艺三人沙发", "d:1001", "d" }, log);
        // 样板间的队列同样
        var rooms = goods.Select(x => new model_sample_room { sample_room_id = x.goods_id, sample_id = x.goods_id, name = x.name, source_url_android = x.source_url_android }).ToList();
        // Sample rooms reuse the goods' ids, names and download URLs.
        dm.OnDownloadEnd_S.AddListener((ids, id) => log.Add(ids + ":" + id));
        log.Clear();
        dm.AddDownLoad_sample_Rooms("e", rooms);
        dm.StopDownLoad_sample_Rooms("e");
        dm.AddDownLoad_sample_Rooms("f", rooms.Take(1).ToList());
        App.Until(() => log.Contains("f:1001"));
        App.Wait(0.5f);
        // e stops after its first room, then f runs.
        Assert.Equal(new[] { "e:1001", "f:1001" }, log);
        // 下好的模型按 HttPItemX 的读法（先解密）装成物体
        GameObject model = null;
        // The model is loaded from the file downloaded above.
        dm.StartCoroutine(new HttPItemX().LoadGoodsModel(goods[0], null, m => model = m));
        App.Until(() => model != null);
        // NetMgr 经 HttPItemX 的其余请求：文本、存文件、读本地文件
        var net = SingletonMonoBehaviour<NetMgr>.Instance;
        // Results of the three requests are collected into one list in arrival order.
        var got = new List<object>();
        net.LoadTxt("https://www.homeapp.example/api/app.json.php?act=kanjia_index", got.Add);
        var save = Path.Combine(Application.temporaryCachePath, "g.png");
        net.DownloadData(goods[0].images, save, null, ok => got.Add(ok));
        App.Until(() => got.Count == 2);
        net.LoadLocalData("file://" + save, null, null, got.Add);
        App.Until(() => got.Count == 3);
        // The text reply contains a "code" field, the save reports true, and the local read
        // returns the saved bytes.
        Assert.Contains("\"code\"", got.OfType<string>().Single());
        Assert.Contains(true, got);
        Assert.Equal(File.ReadAllBytes(save), got.OfType<byte[]>().Single());
        // 存成文件的下载也把内容交给回调
        net.DownDataFile(goods[0].images, got.Add, null, true, save + "2");
        // With true and a target path, the file is saved and its bytes still reach the callback.
        App.Until(() => got.Count == 4);
        Assert.Equal(File.ReadAllBytes(save), got[3]);
    }

    [Fact]
    public void ArHelpersFollowFingersGyroAndCamera()
    {
        BootHome();
        var ar = X_SingletonMonoBehaviour<ARMgr>.Instance;
        // 两指以上为缩放模式
        Touches(Vector2.zero, Vector2.one);
        // Two touches switch on scale mode, and no touches switch it off.
        Assert.True(ar.isTouchScale);
        Touches();
        Assert.False(ar.isTouchScale);
        var light = SingletonMonoBehaviour<ModelLight>.Instance;
        // SetLight(false) deactivates the light content.
        light.SetLight(false);
        Assert.False(light.content.activeSelf);
        // 陀螺仪：开时相机跟着转，关时相机回到原来的姿态
        var gyro = ar.ARObj.GetComponentInChildren<GyroDemo>(true);
        // The AR object must be active for the gyro component to run.
        ar.ARObj.SetActive(true);
        var cam = gyro.arCam.transform;
        var before = cam.localRotation;
        // The fake gyro reads a 90-degree roll.
        Input.gyro.attitude = Quaternion.Euler(0, 0, 90);
        gyro.OpenClose(true);
        App.Wait(0.5f);
        Assert.NotEqual(before, cam.localRotation);
        gyro.OpenClose(false);
        // Turning the gyro off restores the camera's earlier rotation exactly.
        Assert.Equal(before, cam.localRotation);
        Input.gyro.attitude = Quaternion.identity;
        // 真 AR 时灯随相机转
        ar.isSupportAr = true;
        // With AR supported and real AR on, the light follows the camera.
        ar.isArTrue = true;
        light.SetLight(true);
        var rot = light.content.AddComponent<LightRot>();
        cam.localRotation = Quaternion.Euler(0, 40, 0);
        rot.cam = cam;
        // Disabling and re-enabling runs the component's enable handling again with cam now set.
        rot.enabled = false;
        rot.enabled = true;
        App.Wait(0.1f);
        // The light's yaw matches the camera's 40 degrees.
        Assert.Equal(40f, light.content.transform.localEulerAngles.y, 1);
    }

    [Fact]
    public void MissingRowsImagesAndModelsGiveNullAndCacheNothing()
    {
        BootHome();
        var sql = SingletonMonoBehaviour<SqlMgr>.Instance;
        // A missing id or code gives null, an empty code gives an empty list, and a missing config
        // gives an empty string.
        Assert.Null(sql.GetGoodsById(9999));
        Assert.Null(sql.GetGoodsByCode("HA9999"));
        Assert.Empty(sql.GetGoodsListByCode(""));
        Assert.Equal("", sql.GetActivityWebsite("noSuchConf"));
        const string bad = "http://img.homeapp.example/goods/none_300x300.png";
        var got = new List<object>();
        var tm = X_SingletonMonoBehaviour<TaskMgr>.Instance;
        tm.AddIEX(new TaskMgr.IEX(new ImageLoad().LoadImageIE(Util.Directory_Cache, "bad", bad, t => got.Add(t))), 6, 1);
        // 空任务也算做完，不卡住后面的批
        tm.AddIEX(new TaskMgr.IEX(null), 6, 1);
        // Direct coroutine loaders fail the same way as queued ones.
        tm.StartCoroutine(new LoadTool().LoadImageIE(bad, t => got.Add(t)));
        var goods = sql.GetGoodsById(1001);
        goods.source_url_android = goods.source_url_ios = "http://model.homeapp.example/goods/none/model_none.assetbundle";
        // LoadGoodsModelA reports failure with false, and LoadGoodsModel with a null model.
        tm.StartCoroutine(new HttPItemX().LoadGoodsModelA(goods, null, ok => got.Add(ok)));
        tm.StartCoroutine(new HttPItemX().LoadGoodsModel(goods, null, m => got.Add(m)));
        var after = new List<string>();
        // A job queued behind the failed and null tasks on series 6 proves the batch keeps moving.
        tm.AddIEX(new TaskMgr.IEX(Job(after, "after", 0f)), 6, 1);
        App.Until(() => got.Count == 4 && after.Count == 2);
        App.Wait(0.5f);
        // Ordering by "is bool" puts the three nulls first and the single false last.
        Assert.Equal(new object[] { null, null, null, false }, got.OrderBy(o => o is bool));
        // None of the failed loads leaves a file behind.
        Assert.False(File.Exists(Util.GetDirectory(Util.Directory_Cache, "common") + "none_300x300"));
        Assert.Empty(Directory.GetFiles(Util.GetDirectory(Util.Directory_Cache, "bad")));
        Assert.False(File.Exists(Util.GetDirectory(Util.Directory_Goods, "1001") + "model_none"));
    }
}
