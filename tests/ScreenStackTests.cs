/*
 * Drives the running app through its screen stack, the back key and dialogs, then checks which
 * screen paths exist. Each test boots to the home screen with BootHome, acts through Host, Input
 * or the singletons, and waits with App.Until or App.Wait. Only and PathOf turn scene objects into
 * the path strings that GameObject.Find and Host.Click take.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// 界面栈（X_UIDo → X_UIEnterMgr → X_UIManager → X_WindowManager）、返回键与连按退出（UndoMgr）、对话框（MesMgr）
[Collection("app")]
public class ScreenStackTests
{
    const string Home = "uiroot/panel/pt_kanjia";
    const string Search = "uiroot/panel/pt_search";
    const string Web = "uiroot/panel/pt_defaultweb";

    // 已选过偏好的用户启动到首页（栈与退出标记是进程里的静态量，真机上随进程重来）
    static void BootHome()
    {
        // PlayerMemory is read, changed and assigned back as a whole; with IsFirstSelectLike
        // cleared, Boot(false) lands on the home screen, and the wait also requires the bottom
        // bar.
        var memory = UserDataMgr.PlayerMemory;
        memory.IsFirstSelectLike = false;
        UserDataMgr.PlayerMemory = memory;
        App.Boot(false);
        App.Until(() => GameObject.Find(Home) != null && GameObject.Find("uiroot/popup/pt_rootbottom") != null);
    }

    static string PathOf(Transform t)
    {
        // Recursing to the root yields a full slash-joined path, so a dialog button found by
        // component can still be clicked by path.
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }

    static bool Only(string shown, params string[] hidden)
    {
        return GameObject.Find(shown) != null && hidden.All(h => GameObject.Find(h) == null);
    }

    [Fact]
    public void TwoScreensOpenedThenUndoReturnsToEachInTurn()
    {
        BootHome();
        Host.Click(Home + "/Panel/Top/SearchB");
        App.Until(() => Only(Search, Home));
        // 从右滑入：滑完后主面板回到原点
        Assert.Equal(Vector3.zero, GameObject.Find(Search).transform.localPosition);
        Host.Type(Search + "/Panel/Top/Input", "沙发");
        Host.Click(Search + "/Panel/Top/Sure");
        App.Until(() => Only(Web, Search, Home));
        // Home, search and web each add one command: 3 in all.
        Assert.Equal(3, X_Singleton<X_UIEnterMgr>.Instance.x_ICommands.Count);

        Assert.True(X_Singleton<X_UIEnterMgr>.Instance.Undo());
        App.Until(() => Only(Search, Web, Home));
        Assert.True(X_Singleton<X_UIEnterMgr>.Instance.Undo());
        App.Until(() => Only(Home, Search, Web));
        // 到了根上再退不动
        Assert.False(X_Singleton<X_UIEnterMgr>.Instance.Undo());
        // Undo at the root fails and leaves the root command, so one entry remains.
        Assert.Single(X_Singleton<X_UIEnterMgr>.Instance.x_ICommands);
    }

    [Fact]
    public void BackKeyGoesBackThenTwiceAtTheRootQuits()
    {
        BootHome();
        Host.Click(Home + "/Panel/Top/SearchB");
        App.Until(() => Only(Search, Home));
        Input.PressKey(KeyCode.Escape);
        App.Until(() => Only(Home, Search));
        // The pause separates the press that left the search screen from the presses counted at
        // the root.
        App.Wait(0.6f);

        // 根上第一次：只提示，不退出
        Input.PressKey(KeyCode.Escape);
        App.Wait(0.2f);
        Assert.Contains("再按一次返回键退出和家居", App.Texts());
        Assert.False(Application.QuitRequested);
        // A second press while the hint is still up requests quit; ResetQuit clears the flag for
        // later tests.
        Input.PressKey(KeyCode.Escape);
        App.Wait(0.1f);
        Assert.True(Application.QuitRequested);
        Application.ResetQuit();
    }

    [Fact]
    public void BackKeyAtTheRootOnceThenLateDoesNotQuit()
    {
        BootHome();
        Input.PressKey(KeyCode.Escape);
        // 提示约 1.2 + 0.3 秒后消失，过后再按又只是提示
        App.Wait(2f);
        // After 2 seconds the first hint is gone, so the next press is again only a first press
        // and does not quit.
        Assert.DoesNotContain("再按一次返回键退出和家居", App.Texts());
        Input.PressKey(KeyCode.Escape);
        App.Wait(0.1f);
        Assert.False(Application.QuitRequested);
    }

    [Fact]
    public void ConfirmCallsBackOnOkAndCancelOnCancel()
    {
        BootHome();
        var mesout = GameObject.Find("uiroot/mesout").transform;
        int sure = 0, cancel = 0;
        // With A_onlySure false the dialog has both SureB and CancelB; each click must run only
        // its own callback and destroy the dialog.
        Assert.True(MesMgr.Instance.CreateBt(new MesSet("提示", "确定删除吗?") { A_onlySure = false }, () => sure++, () => cancel++));
        App.Wait(0.1f);
        Assert.Contains("确定删除吗?", App.Texts());
        Host.Click(PathOf(mesout.GetComponentInChildren<MessageA>().transform.Find("Panel/SureCanObj/SureB")));
        App.Wait(0.1f);
        Assert.Equal((1, 0), (sure, cancel));
        Assert.Null(mesout.GetComponentInChildren<MessageA>());

        MesMgr.Instance.CreateBt(new MesSet("提示", "确定删除吗?") { A_onlySure = false }, () => sure++, () => cancel++);
        App.Wait(0.1f);
        Host.Click(PathOf(mesout.GetComponentInChildren<MessageA>().transform.Find("Panel/SureCanObj/CancelB")));
        App.Wait(0.1f);
        Assert.Equal((1, 1), (sure, cancel));
        Assert.Null(mesout.GetComponentInChildren<MessageA>());
    }

    [Fact]
    public void ProgressDialogShowsPercentAndClosesWhenFull()
    {
        BootHome();
        var mb = MesMgr.Instance.CreateSb(new MesSet("", "正在下载"));
        App.Wait(0.1f);
        mb.SetScrollFloat(0.5f);
        Assert.Contains("50%", App.Texts());
        mb.SetScrollFloat(1f);
        App.Wait(0.1f);
        // Unity's == treats a destroyed object as null although mb still holds a reference, so
        // Assert.Null would miss the closed dialog.
        Assert.True(mb == null);
    }
}
