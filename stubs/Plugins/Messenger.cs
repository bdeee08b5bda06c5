// 替身：社区脚本 Messenger（CSharpMessenger）与 Callback 委托（非原作者源码，按本应用的调用写成）
using System;
using System.Collections.Generic;

public delegate void Callback();
public delegate void Callback<T>(T arg1);
public delegate void Callback<T, U>(T arg1, U arg2);

/// <summary>
/// 按消息名登记监听；Broadcast 依次调用该名下的监听。
/// </summary>
public static class Messenger<T, U>
{
    static readonly Dictionary<string, Callback<T, U>> eventTable = new Dictionary<string, Callback<T, U>>();

    public static void AddListener(string eventType, Callback<T, U> handler)
    {
        eventTable.TryGetValue(eventType, out var d);
        eventTable[eventType] = d + handler;
    }

    public static void RemoveListener(string eventType, Callback<T, U> handler)
    {
        if (eventTable.TryGetValue(eventType, out var d))
        {
            d -= handler;
            if (d == null)
            {
                eventTable.Remove(eventType);
            }
            else
            {
                eventTable[eventType] = d;
            }
        }
    }

    /// <summary>
    /// A name with no listeners is skipped silently here. The messenger script throws in its
    /// default mode when nothing listens.
    /// </summary>
    public static void Broadcast(string eventType, T arg1, U arg2)
    {
        if (eventTable.TryGetValue(eventType, out var d))
        {
            d(arg1, arg2);
        }
    }
}
