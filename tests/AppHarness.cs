/*
 * Provides the shared test host. ServerFixture runs an in-process stub server on a free loopback
 * port, exports that port through environment variables, and points Application.DataRoot at a
 * per-process temp folder. xUnit shares one fixture across the "app" collection, with parallel
 * runs turned off. App.Boot resets static state and restarts the host for each test. The other
 * helpers step the engine loop and read logs and visible texts.
 */
extern alias server;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// 测试的宿主：一个本地服务器替身（空闲端口），一个数据目录；每个测试从 X_Main 起重新启动应用
public sealed class ServerFixture : IDisposable
{
    public static string Port;
    readonly Microsoft.AspNetCore.Builder.WebApplication server;

    public ServerFixture()
    {
        // Both variables are set before StubServer.Create runs. DataRoot includes the process id,
        // so separate runs of the suite use separate folders.
        Port = App.FreePort().ToString();
        Environment.SetEnvironmentVariable("STUB_SERVER_PORT", Port);
        Environment.SetEnvironmentVariable("UNITY_STUB_SERVER", "http://127.0.0.1:" + Port);
        Application.DataRoot = Path.Combine(Path.GetTempPath(), "htmltool-tests-" + Environment.ProcessId);
        server = server::StubServer.Create(new string[0]);
        server.StartAsync().Wait();
    }

    public void Dispose()
    {
        server.StopAsync().Wait();
        // An IOException while deleting the data folder is swallowed, so disposal still finishes
        // after the server has stopped.
        try { Directory.Delete(Application.DataRoot, true); } catch (IOException) { }
    }
}

[CollectionDefinition("app")]
public class AppCollection : ICollectionFixture<ServerFixture>
{
}

public static class App
{
    // 重新启动：清掉上一个测试的场景；fresh 时连同上次运行留下的文件一起清掉（第一次安装）
    public static void Boot(bool fresh = true)
    {
        // 进程重启时才会清掉的静态状态
        EngineLoop.Reset();
        X_Singleton<X_UIEnterMgr>.Instance.x_ICommands.Clear();
        ResourceMgr.DicTexs.Clear();
        Application.ResetQuit();
        Application.SetInternetReachability(null);
        if (fresh)
        {
            // A fresh boot deletes both folders and all prefs, which is the state of a first
            // install. A boot with fresh false keeps them, as ArTests does to check the
            // first-entry tip.
            foreach (var d in new[] { Application.persistentDataPath, Application.temporaryCachePath })
            {
                Directory.Delete(d, true);
            }
            PlayerPrefs.DeleteAll();
        }
        Host.Prepare();
        EngineLoop.FrameTime = 1f / 30f;
        EngineLoop.Attach();
        Host.Boot();
    }

    // 一个此刻没人监听的本机端口
    public static int FreePort()
    {
        // Binding to port 0 lets the OS pick an unused loopback port. The listener is stopped at
        // once, so only the number is kept.
        var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        probe.Start();
        int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    public static void Until(Func<bool> done, float seconds = 30f)
    {
        Assert.True(EngineLoop.RunUntil(done, seconds), "timed out");
    }

    /// <summary>
    /// Runs frames until Time.time reaches the end time. The result of RunUntil is ignored, and the
    /// 60-second cap bounds the loop.
    /// </summary>
    public static void Wait(float seconds) { float end = Time.time + seconds; EngineLoop.RunUntil(() => Time.time >= end, 60f); }

    public static GameObject Find(string target) { return Host.Find(target); }

    // run 期间记下的日志：文字与类型
    public static List<(string text, LogType type)> Logs(Action run)
    {
        var logs = new List<(string text, LogType type)>();
        Application.LogCallback log = (text, stack, type) => logs.Add((text, type));
        Application.logMessageReceived += log;
        try
        {
            run();
        }
        finally
        {
            // Removing the handler in finally keeps it from collecting later logs, even when run
            // throws.
            Application.logMessageReceived -= log;
        }
        return logs;
    }

    // 激活的界面上显示的全部文字
    public static string[] Texts(GameObject root = null)
    {
        var roots = root != null ? new[] { root } : EngineLoop.SceneRoots();
        return roots.SelectMany(r => r.GetComponentsInChildren<Text>()).Select(t => t.text).Where(t => !string.IsNullOrEmpty(t)).ToArray();
    }
}
