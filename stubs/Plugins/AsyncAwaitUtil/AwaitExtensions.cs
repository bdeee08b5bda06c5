// 替身：Unity 的 async/await 辅助库中 GetAwaiter 部分（非原作者源码，按本应用的调用写成）
// 同库的 TaskExtensions、WaitForBackgroundThread、WaitForUpdate 已在应用里（TaskExtensions.cs），此处不重复。
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using UnityEngine;

/// <summary>
/// 让 WaitForSeconds、IEnumerator（协程）和 AsyncOperation 可以 await：
/// 在隐藏的 runner 上跑一个协程，等待结束后在主线程上继续。
/// </summary>
public static class AwaitExtensions
{
    public static CoroutineAwaiter GetAwaiter(this WaitForSeconds instruction)
    {
        return CoroutineAwaiter.Run(Wait(instruction));
    }

    /// <summary>
    /// Awaiting an AsyncOperation gives no result here. The library's awaiter returns the operation
    /// itself.
    /// </summary>
    public static CoroutineAwaiter GetAwaiter(this AsyncOperation operation)
    {
        return CoroutineAwaiter.Run(Wait(operation));
    }

    /// <summary>
    /// GetResult is void here, so awaiting a coroutine yields nothing. The library's awaiter for an
    /// IEnumerator returns an object result.
    /// </summary>
    public static CoroutineAwaiter GetAwaiter(this IEnumerator coroutine)
    {
        return CoroutineAwaiter.Run(coroutine);
    }

    static IEnumerator Wait(object instruction)
    {
        yield return instruction;
    }
}

/// <summary>
/// 协程结束（或抛出异常）时完成；续体由协程在主线程上调用。
/// </summary>
public class CoroutineAwaiter : INotifyCompletion
{
    readonly object gate = new object();
    bool isDone;
    Exception error;
    Action continuation;

    public bool IsCompleted
    {
        get { lock (gate) { return isDone; } }
    }

    public void GetResult()
    {
        if (error != null)
        {
            ExceptionDispatchInfo.Capture(error).Throw();
        }
    }

    public void OnCompleted(Action action)
    {
        lock (gate)
        {
            if (!isDone)
            {
                continuation += action;
                return;
            }
        }
        action();
    }

    void Finish(Exception e)
    {
        Action c;
        lock (gate)
        {
            isDone = true;
            error = e;
            c = continuation;
            continuation = null;
        }
        c?.Invoke();
    }

    internal static CoroutineAwaiter Run(IEnumerator routine)
    {
        var awaiter = new CoroutineAwaiter();
        // 在主线程上立即开始，否则交给下一帧
        if (EngineLoop.IsMainThread)
        {
            AwaitRunner.Get().StartCoroutine(awaiter.Drive(routine));
        }
        else
        {
            EngineLoop.Post(() => AwaitRunner.Get().StartCoroutine(awaiter.Drive(routine)));
        }
        return awaiter;
    }

    // 逐步推进 routine，嵌套的协程自己展开（其中的异常也交给 await）；
    // 其余 yield 的东西（WaitForSeconds、AsyncOperation 等）交给引擎的协程处理
    IEnumerator Drive(IEnumerator routine)
    {
        var stack = new Stack<IEnumerator>();
        stack.Push(routine);
        while (stack.Count > 0)
        {
            var top = stack.Peek();
            object current;
            try
            {
                if (!top.MoveNext())
                {
                    stack.Pop();
                    continue;
                }
                current = top.Current;
            }
            catch (Exception e)
            {
                Finish(e);
                yield break;
            }
            if (current is IEnumerator nested && !(current is CustomYieldInstruction))
            {
                stack.Push(nested);
                continue;
            }
            yield return current;
        }
        Finish(null);
    }
}

/// <summary>
/// 隐藏的协程宿主：按需创建，跨场景保留。
/// </summary>
public class AwaitRunner : MonoBehaviour
{
    static AwaitRunner instance;

    internal static AwaitRunner Get()
    {
        if (instance == null)
        {
            var go = new GameObject("AwaitRunner");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<AwaitRunner>();
        }
        return instance;
    }
}
