/*
 * Tests the AR placement screen end to end through the booted app. Each test enters pt_ar from the
 * bottom bar, with or without stubbed AR support chosen by the UNITY_STUB_AR variable. It then
 * clicks UI by label, runs the engine loop and checks scene objects, visible texts and files.
 * Helpers open the goods picker, scroll the list to collect ids, and place goods, counting the
 * ARGoods under ar/GoodsPool. Dispose restores the variable, touches, screen size and device pose
 * that some tests change.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using HighlightingSystem;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SpatialTracking;
using UnityEngine.UI;
using Xunit;

// AR 摆放：底栏 AR 进 pt_ar，AR 或 3D 模式、商品筛选、下载并摆放模型、选中移动旋转删除重置、截图与分享
[Collection("app")]
public class ArTests : IDisposable
{
    const string Panel = "uiroot/panel/pt_ar/Panel/";
    const string Goods = Panel + "GoodsArea/Panel/";

    // 从启动点底栏的 AR 进入（首次安装时先跳过偏好向导），等到进场时的“重新定位”提示出现
    static void OpenAr(bool arSupported, bool fresh = true)
    {
        // Assigning null deletes the variable, so only a true arSupported leaves it set. It has to
        // be in place before App.Boot starts the app.
        Environment.SetEnvironmentVariable("UNITY_STUB_AR", arSupported ? "1" : null);
        App.Boot(fresh);
        // A fresh install may first show the preference wizard pt_ps_a, while a reboot may go
        // straight to pt_kanjia. The wait therefore accepts either, and the wizard is skipped only
        // if it appeared.
        App.Until(() => GameObject.Find("uiroot/panel/pt_ps_a") != null || GameObject.Find("uiroot/panel/pt_kanjia") != null);
        if (GameObject.Find("uiroot/panel/pt_ps_a") != null)
        {
            Host.Click("跳过");
        }
        App.Until(() => GameObject.Find("uiroot/panel/pt_kanjia") != null && GameObject.Find("uiroot/popup/pt_rootbottom") != null);
        Host.Click("AR");
        App.Until(() => GameObject.Find(Panel + "Position_Panel") != null);
        App.Wait(0.5f);
    }

    // 设备设置不留给别的测试
    public void Dispose()
    {
        Environment.SetEnvironmentVariable("UNITY_STUB_AR", null);
        Input.touches = new Touch[0];
        Screen.width = 1080;
        Screen.height = 1920;
        // In the default pose the phone is 1.4 m up and pitched 30° down. A ray from the screen
        // centre meets the floor 1.4 / tan 30° ≈ 1.4 × 1.732 ≈ 2.42 m ahead, which is the z these
        // tests expect.
        TrackedPoseDriver.DevicePose = new Pose(new Vector3(0f, 1.4f, 0f), Quaternion.Euler(30f, 0f, 0f));
    }

    static void Drag(GameObject go, Vector2 to, Vector2 delta)
    {
        var data = new PointerEventData(EventSystem.current) { position = to, delta = delta };
        // All three drag events carry the same data with no frames between them. A drag is
        // therefore one jump to the given position with the given delta.
        ExecuteEvents.Execute(go, data, ExecuteEvents.beginDragHandler);
        ExecuteEvents.Execute(go, data, ExecuteEvents.dragHandler);
        ExecuteEvents.Execute(go, data, ExecuteEvents.endDragHandler);
    }

    // 列表里显示着的商品格（按商品 id）
    static List<Item_ARGoods_one> Tiles()
    {
        return GameObject.Find(Goods + "Goods/Scroller/Content").GetComponentsInChildren<Item_ARGoods_one>().ToList();
    }

    // 从头滚到尾，收集列出的商品 id（列表只为视口里的格子建物体）
    static int[] Shown()
    {
        var content = GameObject.Find(Goods + "Goods/Scroller/Content").GetComponent<RectTransform>();
        var ids = new HashSet<int>();
        // Scrolls in 300-unit steps so each position builds the tiles in view. The set drops ids
        // seen twice, and the content is put back at the top afterwards.
        for (float y = 0; y <= content.rect.height; y += 300)
        {
            content.anchoredPosition = new Vector2(0, y);
            App.Wait(0.05f);
            ids.UnionWith(Tiles().Select(t => t.id));
        }
        content.anchoredPosition = Vector2.zero;
        App.Wait(0.05f);
        return ids.OrderBy(i => i).ToArray();
    }

    static void OpenPicker()
    {
        Host.Click("知道了");
        Host.Click("商品");
        App.Until(() => Tiles().Count > 0);
    }

    static void Put(int goodsId)
    {
        // Counts the pieces before the click and waits for exactly one more, so a click that
        // places nothing fails in Until.
        int n = Placed().Length;
        Host.Click(Tiles().First(t => t.id == goodsId).gameObject);
        App.Until(() => Placed().Length == n + 1);
        // 摆放一秒一次
        App.Wait(1.1f);
    }

    static ARGoods[] Placed() { return GameObject.Find("ar/GoodsPool").GetComponentsInChildren<ARGoods>(); }

    static string ModelCache(int goodsId) { return Application.persistentDataPath + "/Goods/" + goodsId + "/model_" + goodsId; }

    [Fact]
    public void WithoutArSupportTheTabOpensThe3DView()
    {
        OpenAr(false);
        var texts = App.Texts();
        Assert.Contains("当前设备不支持AR，已切换为3D模式", texts);
        Assert.DoesNotContain("操作提示", texts);
        Assert.DoesNotContain("实景", texts);
        Assert.NotNull(GameObject.Find("ar/CamView"));
        var cam = GameObject.Find("ar/ARCamP/AR Camera").transform;
        Assert.Equal(1.268967f, cam.localPosition.y, 3);

        // 陀螺仪：相机架转到设备坐标，关掉后相机回到原来的位姿
        Host.Click("陀螺仪");
        Assert.Equal(90f, GameObject.Find("ar/ARCamP").transform.localEulerAngles.x, 1);
        Host.Click("陀螺仪");
        Assert.Equal(Vector3.zero, GameObject.Find("ar/ARCamP").transform.localEulerAngles);
        Assert.Equal(1.268967f, cam.localPosition.y, 3);

        // 返回：AR 与相机画面关掉
        Host.Click("返回");
        App.Wait(0.5f);
        Assert.Null(GameObject.Find("ar/ARObj"));
        Assert.Null(GameObject.Find("ar/CamView"));
    }

    [Fact]
    public void WithArSupportTheLiveViewTracksAndTheSwitchGoesTo3DAndBack()
    {
        OpenAr(true);
        var texts = App.Texts();
        Assert.DoesNotContain("当前设备不支持AR，已切换为3D模式", texts);
        // 第一次进 AR 时出现操作提示
        Assert.Contains("操作提示", texts);
        Host.Click("关闭");
        Assert.True(GameObject.Find(Panel + "Side/RealshamT").GetComponent<Toggle>().isOn);
        Assert.True(GameObject.Find(Panel + "Side/SelectT").GetComponent<Toggle>().isOn);
        // 定位平面跟着屏幕中心在地面上的落点（手机 1.4 米高、向下 30 度：前方约 2.42 米）
        var plane = GameObject.Find("ar/ARObj/AR Session Origin/Trackables/ar_planex(Clone)").transform;
        App.Wait(2f);
        Assert.Equal(2.42f, plane.position.z, 1);
        Assert.NotNull(GameObject.Find("ar/ARObj/AR Session Origin/Trackables/ar_planex_e(Clone)"));
        Host.Click("知道了");
        Assert.Null(GameObject.Find("ar/ARObj/AR Session Origin/Trackables/ar_planex_e(Clone)"));
        Host.Click("重新定位");
        App.Wait(0.2f);
        Assert.NotNull(GameObject.Find("ar/ARObj/AR Session Origin/Trackables/ar_planex_e(Clone)"));
        Host.Click("知道了");

        // 关掉“实景”：3D 模式（固定相机位姿、不跟踪）；再打开回到 AR
        var cam = GameObject.Find("ar/ARCamP/AR Camera").transform;
        Host.Click("实景");
        App.Wait(0.2f);
        Assert.Contains("当前设备不支持AR，已切换为3D模式", App.Texts());
        Assert.Equal(-1.622812f, cam.localPosition.z, 3);
        Assert.False(ARMgr.Instance.isArTrue);
        Host.Click("实景");
        App.Wait(0.2f);
        Assert.DoesNotContain("当前设备不支持AR，已切换为3D模式", App.Texts());
        // Back in AR, the camera height equals the 1.4 m height of the device pose.
        Assert.Equal(1.4f, cam.localPosition.y, 3);
        Assert.True(ARMgr.Instance.isArTrue);

        // 提示只在第一次进 AR 时出现
        Host.Click("返回");
        // With fresh false, the saved data survives the reboot, so the app remembers that the tip
        // was already shown.
        OpenAr(true, false);
        Assert.DoesNotContain("操作提示", App.Texts());
    }

    [Fact]
    public void AfterTurningThePhoneThePlaneAndPlacementFollowTheNewScreenCentre()
    {
        OpenAr(true);
        // 横屏：屏幕中心的射线仍在前方约 2.42 米处落地
        Screen.width = 1920;
        Screen.height = 1080;
        App.Wait(2f);
        var plane = GameObject.Find("ar/ARObj/AR Session Origin/Trackables/ar_planex(Clone)").transform;
        Assert.Equal(0f, plane.position.x, 1);
        Assert.Equal(2.42f, plane.position.z, 1);
        OpenPicker();
        Put(1001);
        Assert.Equal(2.42f, Placed().Single().transform.position.z, 1);
    }

    [Fact]
    public void PickerNarrowsByStyleThenSpaceThenTypeAndTheBreadcrumbJumpsBack()
    {
        OpenAr(false);
        OpenPicker();
        var all = Shown();
        Assert.Equal(10, all.Length);
        Host.Click("现代");
        App.Wait(0.2f);
        Assert.Equal(new[] { 1001, 1006, 1008 }, Shown());
        Assert.Contains("客厅", App.Texts());
        Host.Click("客厅");
        App.Wait(0.2f);
        Assert.Equal(new[] { 1001, 1008 }, Shown());
        // 类型按父类选：沙发含单人、多人沙发
        Host.Click("沙发");
        App.Wait(0.2f);
        Assert.Equal(new[] { 1001 }, Shown());
        // Each level is followed by two spaces. The four levels 全部, 现代, 客厅 and 沙发 give four
        // children under Marks, and child 1 is 现代.
        Assert.Equal("全部  现代  客厅  沙发  ", GameObject.Find(Goods + "Head/Label/MainText").GetComponent<Text>().text);

        // 面包屑点“现代”：回到只按风格筛，重新列出空间
        var marks = GameObject.Find(Goods + "Head/Label/Scroll/Marks").transform;
        Assert.Equal(4, marks.childCount);
        Host.Click(marks.GetChild(1).gameObject);
        App.Wait(0.2f);
        Assert.Equal(new[] { 1001, 1006, 1008 }, Shown());
        Assert.Equal("全部  现代  ", GameObject.Find(Goods + "Head/Label/MainText").GetComponent<Text>().text);
        Assert.Contains("客厅", App.Texts());
        Host.Click("餐厅");
        App.Wait(0.2f);
        Assert.Equal(new[] { 1006 }, Shown());

        // 上一级两次回到全部
        Host.Click("上一级");
        App.Wait(0.2f);
        Assert.Equal(new[] { 1001, 1006, 1008 }, Shown());
        Host.Click("上一级");
        App.Wait(0.2f);
        Assert.Equal(all, Shown());
        Assert.Contains("现代", App.Texts());

        // 没有图的商品落到还在下别的商品图的格上（1006 的图正在下时格子换成 1002）：格上不留那张图
        var sql = SingletonMonoBehaviour<SqlMgr>.Instance;
        // Emptying images gives 1002 no picture, and 1006's cached png is deleted. Toggling 现代 and
        // 上一级 then rebuilds the list, and the tile that held 1006 must not keep its image for
        // 1002.
        var g = sql.GetGoodsById(1002);
        g.images = "";
        sql.InsertOrReplace(g);
        Application.RaiseLowMemory();
        File.Delete(Directory.GetFiles(Util.GetDirectory(Util.Directory_Goods, "1006"), "*.png").Single());
        Host.Click("现代");
        Host.Click("上一级");
        App.Wait(1f);
        Assert.Null(Tiles().First(t => t.id == 1002).rawImage.texture);
    }

    [Fact]
    public void ModelIsDownloadedOnceCachedAndPlacedAtTheCentreHit()
    {
        OpenAr(true);
        OpenPicker();
        Assert.False(File.Exists(ModelCache(1001)));
        var tile = Tiles().First(t => t.id == 1002);
        // 格上的“下载”：下载并缓存，按钮随后隐去
        Host.Click(tile.jingdu.gameObject);
        // The download button hides when it finishes, so its inactive state marks the end of the
        // download.
        App.Until(() => !tile.jingdu.gameObject.activeSelf);
        Assert.True(File.Exists(ModelCache(1002)));

        Put(1001);
        Assert.True(File.Exists(ModelCache(1001)));
        var first = Placed().Single();
        Assert.Equal(1001, first.data.goods_id);
        Assert.Equal(0f, first.transform.position.y, 1);
        Assert.Equal(2.42f, first.transform.position.z, 1);

        // 重置后再摆：先读缓存（缓存里的模型换成带记号的一个）
        Host.Click("重置");
        Host.Click("确定");
        App.Wait(0.2f);
        Assert.Empty(Placed());
        // A minimal model whose only child is named FromCache. Finding that child on a placed
        // piece proves the model was read from the cache file.
        const string marked = "{\"assets\":{\"m\":{\"name\":\"m\",\"components\":[{\"type\":\"BoxCollider\"}],\"children\":[{\"name\":\"FromCache\"}]}}}";
        File.WriteAllText(ModelCache(1001), marked);
        Put(1001);
        Assert.NotNull(Placed().Single().transform.Find("FromCache"));
        // 同一商品再摆一个：从场景里已有的那个复制，不再读取
        File.Delete(ModelCache(1001));
        Put(1001);
        Assert.Equal(2, Placed().Count(p => p.transform.Find("FromCache") != null));
        Assert.Equal(2, Placed().Select(p => p.id).Distinct().Count());

        // 回到上一级后格子换了商品（下好 1006 的那格现在是 1002）：摆的是 1002 的模型，不是这格先前下好的那个
        Host.Click("重置");
        Host.Click("确定");
        Host.Click("现代");
        App.Wait(0.2f);
        var tile2 = Tiles().First(t => t.id == 1006);
        Host.Click(tile2.jingdu.gameObject);
        App.Until(() => !tile2.jingdu.gameObject.activeSelf);
        File.WriteAllText(ModelCache(1002), marked);
        Host.Click("上一级");
        App.Wait(0.2f);
        // The same tile object now carries 1002, and 1002's cache holds the marked model. The
        // placed piece must therefore be the marked one, not the model this tile downloaded for
        // 1006.
        Assert.Equal(1002, tile2.id);
        Put(1002);
        Assert.NotNull(Placed().Single().transform.Find("FromCache"));
    }

    [Fact]
    public void InArFoundationModeGoodsArePlacedOnTheTrackedFloor()
    {
        OpenAr(true);
        OpenPicker();
        // 射线打 AR 跟踪到的地面：手机走到定位平面以外，照样摆在屏幕中心的落点
        ARHit.Instance.rayState = ARHit.RayState.arFoundation;
        TrackedPoseDriver.DevicePose = new Pose(new Vector3(50f, 1.4f, 0f), Quaternion.Euler(30f, 0f, 0f));
        App.Wait(0.1f);
        // (540, 960) is the centre of the 1080×1920 screen. The device moved only in x to 50, so
        // the hit is at x 50 and still 2.42 m ahead.
        Assert.Equal(50f, ARMgr.Instance.SetPos(new Vector2(540, 960)).pos.x, 1);
        Put(1001);
        Assert.Equal(50f, Placed().Single().transform.position.x, 1);
        Assert.Equal(2.42f, Placed().Single().transform.position.z, 1);
    }

    [Fact]
    public void LeavingWhileTheModelLoadsOrABrokenModelPlacesNothingAndRaisesNothing()
    {
        var logs = App.Logs(() =>
        {
            OpenAr(false);
            OpenPicker();
            // 缓存的模型文件坏了（只下载了一段）：摆不出来
            File.WriteAllText(ModelCache(1002), "{\"assets\":{\"m\":{\"name\":\"m\",\"components\":[{\"type\":\"BoxCol");
            Host.Click(Tiles().First(t => t.id == 1002).gameObject);
            App.Wait(1.1f);
            Assert.Empty(Placed());
            // 模型还在下载时就返回
            Host.Click(Tiles().First(t => t.id == 1001).gameObject);
            Host.Click("返回");
            // Waits for the download to finish, then one more second, longer than the
            // once-per-second placement, before checking that nothing appeared.
            App.Until(() => File.Exists(ModelCache(1001)));
            App.Wait(1f);
            Assert.Empty(Placed());
        });
        // Only log entries of type Exception fail the test; errors and warnings do not.
        Assert.Empty(logs.Where(l => l.type == LogType.Exception));
    }

    [Fact]
    public void AFloorQuadIsHitAcrossItsWholeArea()
    {
        new GameObject("CutRoot");
        var quad = new Quad().QuadGameobj;
        quad.transform.position = new Vector3(100, 0, 100);
        // The ray starts 0.9 from the quad's position in both x and z, so a hit shows the collider
        // covers points away from its centre. The mask ~0 allows every layer.
        Assert.True(Physics.Raycast(new Vector3(100.9f, 1, 100.9f), Vector3.down, out RaycastHit hit, 5, ~0));
        Assert.Same(quad, hit.collider.gameObject);
    }

    [Fact]
    public void LayerMaskOfANameHasJustThatLayersBit()
    {
        // Default is layer 0, so its mask is 1 << 0 = 1. An unknown name gives an empty mask.
        Assert.Equal(1, (int)CGTools.NameToLayerMask("Default"));
        Assert.Equal(0, (int)CGTools.NameToLayerMask("NoSuchLayer"));
    }

    [Fact]
    public void PlacedGoodsAreSelectedWithGlowMovedRotatedAndDeleted()
    {
        OpenAr(true);
        OpenPicker();
        Put(1001);
        Put(1002);
        var a = Placed().Single(p => p.data.goods_id == 1001);
        var b = Placed().Single(p => p.data.goods_id == 1002);
        // 新摆的那个被选中并高亮
        Assert.True(b.isSelect);
        Assert.NotNull(b.GetComponent<Highlighter>());
        Assert.Null(a.GetComponent<Highlighter>());
        Host.Click(a.gameObject);
        App.Wait(0.1f);
        Assert.NotNull(a.GetComponent<Highlighter>());
        Assert.Null(b.GetComponent<Highlighter>());

        // 拖动：移到手指下的地面上（屏幕下方一点 → 更近）
        Drag(a.gameObject, new Vector2(540, 600), Vector2.zero);
        Assert.Equal(0f, a.transform.position.y, 1);
        Assert.InRange(a.transform.position.z, 0.5f, 2f);
        // 旋转模式：横向拖动每像素转半度
        Host.Click("旋转");
        Drag(a.gameObject, new Vector2(540, 600), new Vector2(-40, 0));
        // The drag is 40 px × 0.5° = 20° about y, and a leftward drag gives a positive angle.
        Assert.Equal(20f, a.transform.eulerAngles.y, 1);
        // 按住转动键再横移：超出 60 像素的部分每像素 0.4 度
        var ctrl = GameObject.Find(Panel + "Side/RotateCtrl");
        var data = new PointerEventData(EventSystem.current);
        Input.touches = new[] { new Touch() };
        Input.mousePosition = new Vector3(500, 900, 0);
        ExecuteEvents.Execute(ctrl, data, ExecuteEvents.pointerDownHandler);
        ExecuteEvents.Execute(ctrl, data, ExecuteEvents.pointerEnterHandler);
        App.Wait(0.5f);
        // The pointer moves from x 500 to 660, which is 160 px. The first 60 px add nothing and
        // the remaining 100 × 0.4° add 40° to the earlier 20°, giving 60°. A fake touch is present
        // only during the hold.
        Input.mousePosition = new Vector3(660, 900, 0);
        App.Wait(0.2f);
        ExecuteEvents.Execute(ctrl, data, ExecuteEvents.pointerUpHandler);
        Input.touches = new Touch[0];
        Assert.Equal(60f, a.transform.eulerAngles.y, 1);
        // 归零：回到摆放区的原点
        Host.Click("归零");
        App.Wait(0.5f);
        Assert.Equal(Vector3.zero, a.transform.localPosition);

        // 关掉“选择”：高亮去掉；再打开又亮
        Host.Click("选择");
        App.Wait(0.1f);
        Assert.Null(a.GetComponent<Highlighter>());
        Host.Click("选择");
        Assert.NotNull(a.GetComponent<Highlighter>());

        // 删除只删选中的那个
        Host.Click("删除");
        App.Wait(0.1f);
        // Deleting the selected piece a leaves only b, both in the scene and in ARMgr's goodsPool.
        Assert.Equal(new[] { b }, Placed());
        Assert.Single(ARMgr.Instance.goodsPool);
        // 重置先问：取消不动，确定清空
        Host.Click("重置");
        Host.Click("取消");
        Assert.Single(Placed());
        Host.Click("重置");
        Host.Click("确定");
        App.Wait(0.1f);
        Assert.Empty(Placed());
        Assert.Empty(ARMgr.Instance.goodsPool);
        Assert.DoesNotContain("确定清空场景中的商品？", App.Texts());
    }

    [Fact]
    public void ScreenshotGoesToTheGalleryAndShareCarriesTheGoodsLink()
    {
        OpenAr(false);
        OpenPicker();
        Put(1001);
        Host.Click("收起");
        Host.Click("拍照");
        App.Until(() => App.Texts().Contains("保存图片成功"));
        // The success popup shows the saved path as a text ending in .jpg, and that file must
        // exist on disk.
        string shot = App.Texts().First(t => t.EndsWith(".jpg"));
        Assert.Contains("/DCIM/Screenshots/ARJT_", shot);
        Assert.True(File.Exists(shot));
        Host.Click("完成");
        Assert.DoesNotContain("保存图片成功", App.Texts());

        var log = new List<string>();
        Application.LogCallback onLog = (m, s, t) => log.Add(m);
        Application.logMessageReceived += onLog;
        try
        {
            Host.Click("分享");
            // Sharing is checked through the log. The first message starting with [ShareSDK] must
            // carry goods 1001's name, its goods link and an ARJT image path under
            // persistentDataPath.
            App.Until(() => log.Any(m => m.StartsWith("[ShareSDK]")));
        }
        finally
        {
            Application.logMessageReceived -= onLog;
        }
        string share = log.First(m => m.StartsWith("[ShareSDK]"));
        Assert.Contains("布艺三人沙发 /多人沙发", share);
        Assert.Contains("https://www.shop.example/goods/index?id=1001", share);
        Assert.Contains(Application.persistentDataPath + "/ARJT/ARJT_", share);
    }

    [Fact]
    public void ScreenshotThatCannotBeSavedShowsTheFailureAndAllowsAnotherTry()
    {
        OpenAr(false);
        Host.Click("知道了");
        // 相册目录写不进去（指向 /proc 的链接，root 也写不了）
        string dir = Application.persistentDataPath + "/DCIM/Screenshots";
        Directory.CreateDirectory(Path.GetDirectoryName(dir));
        Directory.CreateSymbolicLink(dir, "/proc/self");
        Host.Click("拍照");
        App.Until(() => App.Texts().Contains("保存图片失败"));
        // 截图时藏起的界面已经回来
        Assert.Equal(1f, GameObject.Find("uiroot").GetComponent<CanvasGroup>().alpha);
        Host.Click("完成");
        // With the link removed, the same action is expected to save.
        Directory.Delete(dir);
        Host.Click("拍照");
        App.Until(() => App.Texts().Contains("保存图片成功"));
    }
}
