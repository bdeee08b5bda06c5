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
}
