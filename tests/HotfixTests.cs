/*
 * Checks the hot-update path two ways. The first test does a full boot that loads the hot assembly
 * and sets its __Hotfix_ static fields, then calls HotPT_Loading.Load through reflection and
 * watches AppConst and UserDataMgr. The second test builds a bare ILRuntime domain, registers the
 * generated RefType bindings, and calls them on an interpreter stack, with Recorder as the object
 * RefType dispatches to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ILRuntime.Runtime.Intepreter;
using UnityEngine;
using Xunit;

// 热更：启动时 wxb.hotMgr 载入 hot.dll 并接入 [ReplaceType] 类；ILRuntime 绑定把解释器栈上的实参交给 RefType
[Collection("app")]
public class HotfixTests
{
    [Fact]
    public void StartLoadsHotDllWhoseHotfixFieldCallsTheOriginal()
    {
        var logs = App.Logs(() =>
        {
            App.Boot(true);
            App.Until(() => GameObject.Find("uiroot/panel/pt_ps_a") != null);
        });
        // Booting must log no exception and no line starting with hotMgr.
        Assert.Empty(logs.Where(l => l.type == LogType.Exception || l.text.StartsWith("hotMgr")));

        // 载入的 hot 程序集（每次启动都新载入一份，取最后一份）
        Assembly hot = AppDomain.CurrentDomain.GetAssemblies().Last(a => a.GetName().Name == "hot");
        // The hot types are reached by reflection through their namespace-qualified names.
        Type hotLoading = hot.GetType("hot.HotPT_Loading");
        // A non-null static field shows that the hot method was wired during boot.
        Assert.NotNull(hotLoading.GetField("__Hotfix_Load", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null));
        Assert.NotNull(hot.GetType("hot.HotPT_AR").GetField("__Hotfix_Start", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null));

        // 热更的 Load 经 Hotfix 字段调到原来的 PT_Loading.Load：它把“第一次打开”记进 AppConst 并清掉
        var memory = UserDataMgr.PlayerMemory;
        // Sets the stored first-open flag, writes the memory back through the setter, and clears
        // AppConst.IsFirstOpen so the call's effect can be seen.
        memory.IsFirstOpenApp = true;
        UserDataMgr.PlayerMemory = memory;
        AppConst.IsFirstOpen = false;
        // Load is static and takes the PT_Loading component found on X_Main.
        hotLoading.GetMethod("Load").Invoke(null, new object[] { GameObject.Find("X_Main").GetComponent<PT_Loading>() });
        Assert.True(AppConst.IsFirstOpen);
        Assert.False(UserDataMgr.PlayerMemory.IsFirstOpenApp);
    }

    /// <summary>
    /// Target object for RefType. The private Take overloads for 3 to 10 arguments store them in
    /// got, and Echo returns "none" or its argument. The overload is picked by argument count.
    /// </summary>
    class Recorder
    {
        public object[] got;
        void Take(object a, object b, object c) { got = new[] { a, b, c }; }
        void Take(object a, object b, object c, object d) { got = new[] { a, b, c, d }; }
        void Take(object a, object b, object c, object d, object e) { got = new[] { a, b, c, d, e }; }
        void Take(object a, object b, object c, object d, object e, object f) { got = new[] { a, b, c, d, e, f }; }
        void Take(object a, object b, object c, object d, object e, object f, object g) { got = new[] { a, b, c, d, e, f, g }; }
        void Take(object a, object b, object c, object d, object e, object f, object g, object h) { got = new[] { a, b, c, d, e, f, g, h }; }
        void Take(object a, object b, object c, object d, object e, object f, object g, object h, object i) { got = new[] { a, b, c, d, e, f, g, h, i }; }
        void Take(object a, object b, object c, object d, object e, object f, object g, object h, object i, object j) { got = new[] { a, b, c, d, e, f, g, h, i, j }; }
        object Echo() { return "none"; }
        object Echo(object a) { return a; }
    }

    // 每个绑定（3..10 个实参的 TryInvokeMethod，0..1 个的 TryInvokeMethodReturn）按序把实参交给 RefType，栈收回原样
    [Fact]
    public void BindingPassesStackArgumentsToRefTypeInOrder()
    {
        // A fresh domain with only the RefType bindings. The Register method is found by
        // reflection in the app assembly.
        var domain = new ILRuntime.Runtime.Enviorment.AppDomain();
        typeof(PT_Loading).Assembly.GetType("ILRuntime.Runtime.Generated.wxb_RefType_Binding").GetMethod("Register").Invoke(null, new object[] { domain });
        var intp = new ILIntepreter(domain);
        var recorder = new Recorder();
        var refType = new wxb.RefType(recorder);
        // The sentinel pushed first must be the last thing popped, which shows that each call pops
        // exactly its target, name and arguments.
        intp.Push("below");
        for (int n = 3; n <= 10; n++)
        {
            object[] args = Enumerable.Range(0, n).Select(i => (object)("a" + i)).ToArray();
            intp.Push(refType);
            intp.Push("Take");
            foreach (var a in args) intp.Push(a);
            // GetMethod picks the overload taking a string plus n objects. For n = 3 that is
            // (string, object, object, object).
            intp.Call(typeof(wxb.RefType).GetMethod("TryInvokeMethod", new[] { typeof(string) }.Concat(Enumerable.Repeat(typeof(object), n)).ToArray()));
            Assert.Equal(args, recorder.got);
        }
        intp.Push(refType);
        intp.Push("Echo");
        intp.Call(typeof(wxb.RefType).GetMethod("TryInvokeMethodReturn", new[] { typeof(string) }));
        // TryInvokeMethodReturn leaves the result on the stack: "none" with no argument, the
        // argument itself with one.
        Assert.Equal("none", intp.Pop());
        intp.Push(refType);
        intp.Push("Echo");
        intp.Push(7);
        intp.Call(typeof(wxb.RefType).GetMethod("TryInvokeMethodReturn", new[] { typeof(string), typeof(object) }));
        Assert.Equal(7, intp.Pop());
        Assert.Equal("below", intp.Pop());
    }
}
