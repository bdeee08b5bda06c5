// 宿主程序：代替 Unity 播放器。命令（每行一条，来自标准输入）：
//   click <路径或文字>    drag <路径或文字> <dx> <dy>    type <路径或文字> <文字>    key <KeyCode>    wait <秒>    dump    quit
//   几个物体同名或同文字时，目标写作 <路径或文字>#<n> 取第 n 个
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;

static class Program
{
    // 进行中的拖动：每帧走一步，走完前不取下一条命令
    static IEnumerator drag;

    static int Main()
    {
        Host.Prepare();
        EngineLoop.FrameTime = 0f;
        EngineLoop.Attach();
        Host.Boot();

        var commands = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                commands.Add(line);
            }
            commands.CompleteAdding();
        }) { IsBackground = true }.Start();

        var clock = Stopwatch.StartNew();
        double waitUntil = 0;
        while (!Application.QuitRequested)
        {
            if (drag != null)
            {
                if (!drag.MoveNext())
                {
                    drag = null;
                }
            }
            else if (clock.Elapsed.TotalSeconds >= waitUntil && commands.TryTake(out var cmd))
            {
                waitUntil = Run(cmd.Trim(), clock.Elapsed.TotalSeconds);
            }
            else if (commands.IsCompleted && clock.Elapsed.TotalSeconds >= waitUntil)
            {
                break;
            }
            double start = clock.Elapsed.TotalMilliseconds;
            EngineLoop.Step();
            // A Unity player paces frames by vSync or Application.targetFrameRate; here each pass
            // sleeps toward 1000/60 ≈ 16.7 ms. For example, a 5 ms step leaves 11.67 ms, which is
            // truncated to 11 ms of sleep.
            int rest = (int)(1000.0 / 60 - (clock.Elapsed.TotalMilliseconds - start));
            if (rest > 0)
            {
                Thread.Sleep(rest);
            }
        }
        return 0;
    }

    static double Run(string cmd, double now)
    {
        string[] parts = cmd.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0)
        {
            return now;
        }
        string arg = parts.Length > 1 ? parts[1] : "";
        switch (parts[0])
        {
            case "click":
                Host.Click(arg);
                break;
            case "drag":
                string[] move = arg.Split(' ');
                if (move.Length < 3)
                {
                    goto default;
                }
                var inv = System.Globalization.CultureInfo.InvariantCulture;
                drag = Host.Drag(string.Join(' ', move.Take(move.Length - 2)),
                    new Vector2(float.Parse(move[move.Length - 2], inv), float.Parse(move[move.Length - 1], inv)));
                break;
            case "type":
                int i = arg.LastIndexOf(' ');
                Host.Type(i < 0 ? arg : arg.Substring(0, i), i < 0 ? "" : arg.Substring(i + 1));
                break;
            case "key":
                var key = Enum.Parse<KeyCode>(arg, true);
                if (key == KeyCode.Escape)
                {
                    Host.Back();
                }
                else
                {
                    Input.PressKey(key);
                }
                break;
            case "wait":
                return now + double.Parse(arg, System.Globalization.CultureInfo.InvariantCulture);
            case "dump":
                Console.WriteLine("---- dump ----");
                Console.Write(Host.Dump());
                Console.WriteLine("--------------");
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                Console.WriteLine("commands: click <path|text>, drag <path|text> <dx> <dy>, type <path|text> <text>, key <KeyCode>, wait <s>, dump, quit");
                break;
        }
        return now;
    }
}
