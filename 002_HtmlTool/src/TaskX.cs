/*
 * Runs coroutines on one shared runner object, created on first use and kept across scene loads,
 * so tasks do not depend on the lifetime of whoever started them. The running flag blocks a double
 * start and makes Stop do nothing once the task has ended.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 协程任务：new 出来就开始跑（挂在常驻的 TaskX 物体上，不随界面销毁），Stop 中途停掉
/// </summary>
public class TaskX
{
    /// <summary>
    /// 跑协程用的常驻组件
    /// </summary>
    public class TaskXRunner : MonoBehaviour
    {
    }

    static TaskXRunner runner;

    IEnumerator routine;
    Coroutine coroutine;
    bool running;

    public TaskX(IEnumerator ie, bool autoStart = true)
    {
        routine = ie;
        if (autoStart)
        {
            Start();
        }
    }

    void Start()
    {
        if (routine == null || running)
        {
            return;
        }
        // Unity's null check also catches a destroyed runner, which is then created again.
        if (runner == null)
        {
            var go = new GameObject("TaskX");
            Object.DontDestroyOnLoad(go);
            runner = go.AddComponent<TaskXRunner>();
        }
        running = true;
        coroutine = runner.StartCoroutine(Run());
    }

    IEnumerator Run()
    {
        // Yielding the IEnumerator runs it to the end as a nested coroutine before running is
        // cleared.
        yield return routine;
        running = false;
    }

    public void Stop()
    {
        if (!running)
        {
            return;
        }
        running = false;
        if (runner != null && coroutine != null)
        {
            runner.StopCoroutine(coroutine);
        }
        coroutine = null;
    }
}
